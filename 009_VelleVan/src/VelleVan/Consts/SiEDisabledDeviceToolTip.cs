/*
 * Enumeration whose one member, eDIDTT_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEDisabledDeviceToolTip
    {
        eDIDTT_Ignore = 0,
    }
}
