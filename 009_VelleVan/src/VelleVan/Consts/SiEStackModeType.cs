/*
 * Enumeration whose one member, eSMT_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEStackModeType
    {
        eSMT_Ignore = 0,
    }
}
