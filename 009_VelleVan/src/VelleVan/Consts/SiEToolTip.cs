/*
 * Enumeration whose one member, eTT_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEToolTip
    {
        eTT_Ignore = 0,
    }
}
