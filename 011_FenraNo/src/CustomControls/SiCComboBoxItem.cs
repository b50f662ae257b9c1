/*
 * Combo box item container whose static constructor overrides the default style key, so the style
 * keyed by SiCComboBoxItem applies instead of ComboBoxItem's.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Description for SiCComboBoxItem.
    /// </summary>
    public class SiCComboBoxItem : ComboBoxItem
    {
        static SiCComboBoxItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCComboBoxItem), new FrameworkPropertyMetadata(typeof(SiCComboBoxItem)));
        }
    }
}
