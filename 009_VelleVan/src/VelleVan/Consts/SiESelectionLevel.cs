/*
 * Enumeration whose one member, eSL_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiESelectionLevel
    {
        eSL_Ignore = 0,
    }
}
