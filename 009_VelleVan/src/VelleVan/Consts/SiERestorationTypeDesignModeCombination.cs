/*
 * Enumeration whose one member, eRTDM_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiERestorationTypeDesignModeCombination
    {
        eRTDM_Unknown = 0,
    }
}
