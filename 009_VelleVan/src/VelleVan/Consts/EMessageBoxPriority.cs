/*
 * Message box priority levels numbered 0 to 2, from Normal up to Max.
 */
namespace VelleVan.Consts
{
	public enum EMessageBoxPriority
	{
		eMBP_Normal = 0,
		eMBP_High = 1,
		eMBP_Max = 2
	}
}
