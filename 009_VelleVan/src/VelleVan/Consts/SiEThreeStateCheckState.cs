/*
 * Enumeration whose one member, eTSCS_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEThreeStateCheckState
    {
        eTSCS_Ignore = 0,
    }
}
