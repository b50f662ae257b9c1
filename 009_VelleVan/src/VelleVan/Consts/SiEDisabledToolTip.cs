/*
 * Enumeration whose one member, eDTT_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEDisabledToolTip
    {
        eDTT_Ignore = 0,
    }
}
