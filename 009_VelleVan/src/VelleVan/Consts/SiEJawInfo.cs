/*
 * Enumeration whose one member, eJI_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEJawInfo
    {
        eJI_Ignore = 0,
    }
}
