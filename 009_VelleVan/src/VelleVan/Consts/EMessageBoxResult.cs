/*
 * Message box answers; the 0x7D00 timeout sits apart from button codes 1 to 15.
 */
namespace VelleVan.Consts
{
	public enum EMessageBoxResult
	{
		eMBR_Unkown = -1,
		eMBR_Ok = 1,
		eMBR_Cancel = 2,
		eMBR_Abort = 3,
		eMBR_Retry = 4,
		eMBR_Ignore = 5,
		eMBR_Yes = 6,
		eMBR_No = 7,
		eMBR_Close = 8,
		eMBR_Help = 9,
		eMBR_TryAgain = 10, // Try again.
		eMBR_Continue = 11, // Continue.
		eMBR_Timeout = 0x7D00,
		eMBR_CustBtnOne = 12,
		eMBR_CustBtnTwo = 13,
		eMBR_CustBtnThree = 14,
		eMBR_CustBtnFour = 15,
		/// <summary>
		/// The checked bit exceeds all other codes, so it can be ORed onto a result.
		/// </summary>
		eMBR_Checked = 0x010000
	}
}
