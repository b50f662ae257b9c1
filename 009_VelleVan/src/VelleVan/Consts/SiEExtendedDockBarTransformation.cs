/*
 * Enumeration whose one member, eEDBT_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEExtendedDockBarTransformation
    {
        eEDBT_Ignore = 0,
    }
}
