/*
 * Enumeration whose one member, eSOAI_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEScanObjectAddonIcon
    {
        eSOAI_Unknown = 0,
    }
}
