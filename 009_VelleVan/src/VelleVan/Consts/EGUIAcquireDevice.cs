namespace VelleVan.Consts
{
	/// <summary>
	/// mapping of acquire device types used in GUI
	/// </summary>
	public enum EGUIAcquireDevice
	{
		eGUI_AD_Default	= -2,
		eGUI_AD_Undefined = -1,
		eGUI_AD_BlueCam = 0,
		eGUI_AD_InEosBlue = 1,
		eGUI_AD_ApolloDI = 2,
		eGUI_AD_CCTCam = 3,
		eGUI_AD_InEos2 = 4,
		eGUI_AD_InEos2M = 5,
		eGUI_AD_File = 6,
		eGUI_AD_ApolloDI2 = 7,
		eGUI_AD_QCC = 8
	}
}
