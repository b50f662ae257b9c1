/*
 * Enumeration whose one member, eDT_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEDeviceType
    {
        eDT_Ignore = 0,
    }
}
