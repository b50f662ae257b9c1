/*
 * Image acquisition targets, where the zero default stays undefined and Main is 1.
 */
namespace VelleVan.Consts
{
	public enum ED3DImageAcq
	{
		eD3DIA_Undefined = 0,
		eD3DIA_Main = 1
	}
}
