/*
 * Enumeration whose one member, eVOIT_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEViewOptionsItemType
    {
        eVOIT_Unknown = 0,
    }
}
