/*
 * Supplies a WPF control with no behavior of its own; its look comes entirely from the default
 * style keyed to its type.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.Diagnostics
{
    public class SiCEventCountersItem : Control
    {
        static SiCEventCountersItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCEventCountersItem), 
                new FrameworkPropertyMetadata(typeof(SiCEventCountersItem)));
        }
    }
}
