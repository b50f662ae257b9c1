/*
 * Enumeration whose one member, eJS_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEJobStatus
    {
        eJS_Ignore = 0,
    }
}
