/*
 * Status icon values are explicit and sparse (-1, 2, 6), so default(SiEBlockStatusIcon) matches
 * none.
 */
namespace VelleVan.Consts
{
    public enum SiEBlockStatusIcon
    {
        eBSI_Ignore = -1,
        eBSI_Warning = 2,
        eBSI_Default = 6,
    }
}
