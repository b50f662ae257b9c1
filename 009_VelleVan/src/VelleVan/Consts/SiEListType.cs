/*
 * Enumeration whose one member, eLT_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEListType
    {
        eLT_Ignore = 0,
    }
}
