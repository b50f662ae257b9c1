/*
 * Magazine change operations numbered from 0, with -1 marking an invalid mode.
 */
namespace VelleVan.Consts
{
	public enum EMagazineChangeMode
	{
		eMCM_Invalid = -1,
		eMCM_InsertMagazine = 0,
		eMCM_ExchangeMagazines = 1,
		eMCM_UpdateMagazine = 2,
		eMCM_RemoveMagazine = 3,
		eMCM_ConfirmMagazineAndBlank = 4
	}
}
