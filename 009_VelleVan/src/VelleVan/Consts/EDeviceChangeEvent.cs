/*
 * Device notifications: registered, unregistered or changed, numbered 0 to 2.
 */
namespace VelleVan.Consts
{
	public enum EDeviceChangeEvent
	{
		eDCE_Registered		= 0,
		eDCE_Unregistered	= 1,
		eDCE_Changed		= 2
	}
}
