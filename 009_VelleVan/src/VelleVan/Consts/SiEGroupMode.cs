/*
 * Enumeration whose one member, eGM_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEGroupMode
    {
        eGM_Ignore = 0,
    }
}
