/*
 * Enumeration whose one member, eVOM_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEViewOptionsMode
    {
        eVOM_Unknown = 0,
    }
}
