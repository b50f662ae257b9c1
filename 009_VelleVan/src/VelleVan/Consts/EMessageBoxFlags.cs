/*
 * Message box option bits, one per member, so options combine by bitwise OR.
 */
namespace VelleVan.Consts
{
	public enum EMessageBoxFlags
	{
		eMBF_RememberAnswer = 0x01,
		eMBF_AutoClose = 0x02,
		eMBF_HideErrorCode = 0x04,
		eMBF_HideSendTo = 0x08,
		eMBF_HideButtons = 0x10,
		eMBF_Flush = 0x20,
		eMBF_HideErrorReportHint = 0x40

	}
}
