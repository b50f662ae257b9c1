/*
 * Value data objects, with zero reserved for the undefined default.
 */
namespace VelleVan.Consts
{
	public enum ECAMValueDataObject
	{
		eCAMVDO_Undefined = 0,
		eCAMVDO_DisplayBlockPreview = 1

	}
}
