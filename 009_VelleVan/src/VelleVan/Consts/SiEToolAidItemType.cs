/*
 * Enumeration whose one member, eTAIT_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEToolAidItemType
    {
        eTAIT_Unknown = 0,
    }
}
