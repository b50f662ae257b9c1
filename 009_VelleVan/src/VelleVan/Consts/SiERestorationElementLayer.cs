/*
 * Enumeration whose one member, eREL_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiERestorationElementLayer
    {
        eREL_Ignore = 0,
    }
}
