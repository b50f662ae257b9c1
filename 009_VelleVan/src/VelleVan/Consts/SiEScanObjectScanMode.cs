/*
 * Enumeration whose one member, eSOSM_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEScanObjectScanMode
    {
        eSOSM_Unknown = 0,
    }
}
