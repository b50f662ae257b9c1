/*
 * Implicitly numbered 0 to 5, so reordering members changes stored values.
 */
namespace VelleVan.Consts
{
	public enum EDetailLevel
	{
		eDL_Low,
		eDL_High,
		eDL_VeryHigh,
		eDL_3DPrinter_Low,
		eDL_3DPrinter_High,
		eDL_3DPrinter_VeryHigh
	}
}
