/*
 * Enumeration whose one member, eSI_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEStatusIcon
    {
        eSI_Ignore = 0,
    }
}
