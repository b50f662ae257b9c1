/*
 * Registers this type as its own default style key, so WPF looks up a theme style for this scroll
 * bar instead of the base ScrollBar style.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace FenraNo.CustomControls.Primitives
{
    public class SiCScrollBar : System.Windows.Controls.Primitives.ScrollBar
    {
        static SiCScrollBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCScrollBar),
                                                     new FrameworkPropertyMetadata(typeof(SiCScrollBar)));
        }
    }
}
