/*
 * Enumeration whose one member, eSOT_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiESubObjectType
    {
        eSOT_Unknown = 0,
    }
}
