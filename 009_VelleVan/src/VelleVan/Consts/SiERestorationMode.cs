/*
 * Enumeration whose one member, eRM_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiERestorationMode
    {
        eRM_Ignore = 0,
    }
}
