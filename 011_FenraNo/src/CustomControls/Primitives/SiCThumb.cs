/*
 * A Thumb for the slider that adds one boolean, IsMiniaturized, which defaults to false. It
 * redirects its default style key to its own type, so the theme style for SiCThumb applies. The
 * property drives no code here; any compact look has to come from a style or template that reads
 * it.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace FenraNo.CustomControls.Primitives
{
    /// <summary>
    /// Defines the <see cref="SiCThumb"/> class which is used by <see cref="SiCSlider"/>.
    /// </summary>
    public class SiCThumb : Thumb
    {
        #region dependency properties

        /// <summary>
        /// Identifies the <see cref="IsMiniaturized"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsMiniaturizedProperty = DependencyProperty.Register("IsMiniaturized",
                                                                                                       typeof(bool),
                                                                                                       typeof(SiCThumb),
                                                                                                       new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets whether the <see cref="SiCThumb"/> is drawn in miniaturized view.
        /// </summary>
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der angibt ob der Thumb in einer Miniaturansicht dargestellt werden soll oder nicht.")]
        [Category("Evvovik")]
        public bool IsMiniaturized
        {
            get { return (bool)GetValue(IsMiniaturizedProperty); }
            set { SetValue(IsMiniaturizedProperty, value); }
        }

        #endregion
        
        #region public methods

        static SiCThumb()
        {
            // Without this override the thumb would pick up the stock Thumb style, and a template
            // keyed to SiCThumb would never be applied.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCThumb), new FrameworkPropertyMetadata(typeof(SiCThumb)));        
        }
                       
        #endregion       
    }
}
