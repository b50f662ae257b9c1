/*
 * GUI element kinds numbered from 0, with -1 marking an undefined element.
 */
namespace VelleVan.Consts
{
	public enum EGUIElementType
	{
		eGET_Undefined = -1,
		eGET_SideMirrorBuccal = 0,
		eGET_SideMirrorMesial = 1,
		eGET_MarginTouchMagnifier = 2
	}
}
