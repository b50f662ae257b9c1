/*
 * Content control for simple text display; its look comes from the style keyed to its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenraNo
{
    /// <summary>
    /// Klasse einer einfachen Texteinblendung
    /// </summary>
    public class SiCMarqueeControl : ContentControl
    {
        static SiCMarqueeControl()
        {
            // Redirecting the default style key makes WPF look up the theme style for this type
            // instead of the one for ContentControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMarqueeControl), new FrameworkPropertyMetadata(typeof(SiCMarqueeControl)));
        }

        public SiCMarqueeControl()
            : base()
        {

        }
    }
}
