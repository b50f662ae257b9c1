/*
 * Selection message kind: a full message (0) or an update (1).
 */
namespace VelleVan.Consts
{
	public enum ERestorationElementSelectionMessageType
	{
		eTSMT_Full						= 0,
		eTSMT_Update					= 1	

	}
}
