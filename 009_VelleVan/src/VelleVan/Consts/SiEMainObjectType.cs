/*
 * Enumeration whose one member, eMOT_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEMainObjectType
    {
        eMOT_Unknown = 0,
    }
}
