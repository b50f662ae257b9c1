/*
 * Media kind, video or picture; Count (2) equals the number of real kinds.
 */
namespace VelleVan.Consts
{
	public enum ECAIVideoMediaType
	{
		eCAI_VMT_Undefined	= -1,
		eCAI_VMT_Video		= 0,
		eCAI_VMT_Picture	= 1,
		eCAI_VMT_Count		= 2
	}
}
