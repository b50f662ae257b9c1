/*
 * Four header item style patterns: default, button, toggle button, text box.
 */
namespace FenraNo.CustomControls
{
	public enum SiEMasterDetailControlHeaderItemStylePattern
	{
		Default,
		Button,
		ToggleButton,
		TextBox
	}
}
