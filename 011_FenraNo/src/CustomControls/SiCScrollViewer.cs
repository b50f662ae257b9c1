using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    public class SiCScrollViewer : System.Windows.Controls.ScrollViewer
    {
        #region Dependency Properties

        /// <summary>
        /// Ein Wert, der angibt, ob auch in dieses Element hereingezeichnet wird oder nicht.
        /// </summary>
        public static readonly DependencyProperty IsScrollerOverContentProperty = DependencyProperty.Register
            ("IsScrollerOverContent", typeof (bool), typeof (SiCScrollViewer),
             new FrameworkPropertyMetadata(true));

        #endregion

        #region Properties

        /// <summary>
        /// Ein Wert, der angibt, ob auch in dieses Element hereingezeichnet wird oder nicht.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description(
            "Gibt zurück oder setzt einen Wert, der festlegt, ob die Scroller über den Content angezeigt werden Trueoder ob sie sich ihren eigenen Platz nehmen False. Default ist true."
            )]
        [System.ComponentModel.Browsable(true)]
        public bool IsScrollerOverContent
        {
            get { return (bool) GetValue(IsScrollerOverContentProperty); }
            set { SetValue(IsScrollerOverContentProperty, value); }
        }

        #endregion

        #region Constructors

        static SiCScrollViewer() 
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (SiCScrollViewer),
                                                     new FrameworkPropertyMetadata(typeof (SiCScrollViewer)));
        }

        #endregion
    }
}
