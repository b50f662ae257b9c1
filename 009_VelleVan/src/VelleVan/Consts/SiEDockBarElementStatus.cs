/*
 * Enumeration whose one member, eDBES_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEDockBarElementStatus
    {
        eDBES_Ignore = 0,
    }
}
