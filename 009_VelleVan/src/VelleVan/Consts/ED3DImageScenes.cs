/*
 * Image scene identifiers; the zero default is undefined, leaving Main and 3DPreview as real
 * scenes.
 */
namespace VelleVan.Consts
{
	public enum ED3DImageScenes
	{
		eD3DIS_Undefined = 0,
		eD3DIS_Main = 1,
		eD3DIS_3DPreview = 2
	}
}
