/*
 * Enumeration whose one member, eVOT_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEViewOptionsType
    {
        eVOT_Unknown = 0,
    }
}
