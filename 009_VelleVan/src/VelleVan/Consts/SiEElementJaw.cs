/*
 * Enumeration whose one member, eEJ_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEElementJaw
    {
        eEJ_Unknown = 0,
    }
}
