/*
 * Info dialog kinds run from 0 to 4; Count is 5 and Undefined is -1.
 */
namespace VelleVan.Consts
{
	public enum EInfoDlg
	{
		eID_Undefined		= -1,
		eID_CameraLiftMagnet = 0,
		eID_CameraTimeOut = 1,
		eID_ImageError = 2,
		eID_RegistrationError = 3,
		eID_FocusError = 4,
		eID_Count = 5
	}
}
