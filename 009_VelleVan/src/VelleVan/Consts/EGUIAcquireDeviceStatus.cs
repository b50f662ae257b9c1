/*
 * Device status for the GUI; Ignore is -1 and Count (3) equals the number of real states.
 */
namespace VelleVan.Consts
{
	public enum EGUIAcquireDeviceStatus
	{
		eGUI_ADS_Ignore	 = -1,
		eGUI_ADS_OK = 0,
		eGUI_ADS_NoDevice = 1,
		eGUI_ADS_Sleeping = 2,
		eGUI_ADS_Count = 3
	}
}
