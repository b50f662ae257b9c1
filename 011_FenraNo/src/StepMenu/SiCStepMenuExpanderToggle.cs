/*
 * Toggle button that keys its default style to its own type, so the theme style written for it
 * applies.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace  FenraNo.StepMenu
{
    public class SiCStepMenuExpanderToggle : ToggleButton
    {
        static SiCStepMenuExpanderToggle()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStepMenuExpanderToggle), new FrameworkPropertyMetadata(typeof(SiCStepMenuExpanderToggle)));
        }
    }
}
