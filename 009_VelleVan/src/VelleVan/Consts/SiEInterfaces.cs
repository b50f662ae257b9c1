/*
 * Enumeration whose one member, eI_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEInterfaces
    {
        eI_Ignore = 0,
    }
}
