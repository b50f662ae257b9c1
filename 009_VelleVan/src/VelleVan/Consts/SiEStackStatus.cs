/*
 * Enumeration whose one member, eSS_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEStackStatus
    {
        eSS_Ignore = 0,
    }
}
