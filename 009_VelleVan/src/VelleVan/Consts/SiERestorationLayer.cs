/*
 * Enumeration whose one member, eRL_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiERestorationLayer
    {
        eRL_Ignore = 0,
    }
}
