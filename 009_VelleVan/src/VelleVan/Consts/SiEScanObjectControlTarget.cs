/*
 * Enumeration whose one member, eSOCT_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEScanObjectControlTarget
    {
        eSOCT_Unknown = 0,
    }
}
