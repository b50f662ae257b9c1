using System.Windows;
using System.Windows.Controls;

namespace FenraNo.DragDrop
{
    /// <summary>
    /// Base of the element that follows the mouse during a drag with <see cref="SiCDragDropHelper"/>: the helper
    /// sets <see cref="AdornerDropState"/> as the mouse moves over targets that can or cannot take the data, and
    /// plays the storyboards "canDrop" and "cannotDrop" from its resources when the data is dropped.
    /// </summary>
    public class SiCDragDropAdornerBase : UserControl
    {
        public static readonly DependencyProperty AdornerDropStateProperty =
            DependencyProperty.Register("AdornerDropState", typeof(SiEDropState), typeof(SiCDragDropAdornerBase),
                                        new FrameworkPropertyMetadata(SiEDropState.CannotDrop));

        /// <summary>
        /// Whether the data can be dropped where the mouse is.
        /// </summary>
        public SiEDropState AdornerDropState
        {
            get { return (SiEDropState)GetValue(AdornerDropStateProperty); }
            set { SetValue(AdornerDropStateProperty, value); }
        }
    }
}
