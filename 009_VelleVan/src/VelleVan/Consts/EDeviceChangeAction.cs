/*
 * Register (0) or unregister (1) request for a device.
 */
namespace VelleVan.Consts
{
	public enum EDeviceChangeAction
	{
		eDCA_Register		= 0,
		eDCA_Unregister		= 1
	}
}
