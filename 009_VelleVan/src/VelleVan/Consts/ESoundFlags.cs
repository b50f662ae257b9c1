/*
 * Sound option bits, where Flush takes the lowest bit 0x01.
 */
namespace VelleVan.Consts
{
	public enum ESoundFlags
	{
		eSNDF_Flush = 0x01

	}
}
