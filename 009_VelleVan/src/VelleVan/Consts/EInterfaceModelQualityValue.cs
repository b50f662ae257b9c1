/*
 * Model quality choice where zero, the enum default, selects default quality.
 */
namespace VelleVan.Consts
{
	public enum EInterfaceModelQualityValue
	{
		eIMQV_DefaultQuality = 0,
		eIMQV_HighQuality = 1,
	}
}
