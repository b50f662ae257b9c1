/*
 * Lock flags: zero means lock, other members are single bits, and eLIF_Forced aliases eLIFF_Force.
 */
namespace VelleVan.Consts
{
	public enum ELockInterfaceFlags
	{
		eLIFF_Lock = 0x00,
		eLIFF_Unlock = 0x01,
		eLIFF_Force = 0x02,
		eLIF_Forced = eLIFF_Force,
		eLIFF_HideWaitCursor = 0x04,
		eLIFF_ShowAnimation = 0x08,
		eLIFF_ActivateUnlockOverride = 0x10,
		eLIFF_DeactivateUnlockOverride = 0x20
	}
}
