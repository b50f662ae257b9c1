/*
 * Text box header item: editable text, search and watermark options, and a settable keyboard-focus
 * flag.
 */
using System.Windows;

namespace FenraNo.CustomControls
{
    public interface SiIMasterDetailControlHeaderItemTextBox : SiIMasterDetailControlHeaderItem
    {
		string Text { get; set; }
		bool IsSearch { get; }
		bool ShowWatermark { get; }
		string Watermark { get; }
		bool IsKeyboardFocused { get; set; }
    }
}
