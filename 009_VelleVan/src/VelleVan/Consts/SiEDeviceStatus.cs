/*
 * Enumeration whose one member, eDS_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEDeviceStatus
    {
        eDS_Ignore = 0,
    }
}
