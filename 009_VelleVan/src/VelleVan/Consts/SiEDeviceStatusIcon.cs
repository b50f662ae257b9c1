/*
 * Enumeration whose one member, eDSI_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEDeviceStatusIcon
    {
        eDSI_Ignore = 0,
    }
}
