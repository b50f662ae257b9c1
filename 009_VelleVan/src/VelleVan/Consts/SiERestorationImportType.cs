/*
 * Enumeration whose one member, eRCT_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiERestorationImportType
    {
        eRCT_Ignore = 0,
    }
}
