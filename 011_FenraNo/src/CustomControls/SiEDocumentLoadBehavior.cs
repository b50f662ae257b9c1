/*
 * Two document load modes: fit to width or fit to page.
 */
namespace FenraNo.CustomControls
{
	public enum SiEDocumentLoadBehavior
	{
		FitToWidth,
		FitToPage
	}
}
