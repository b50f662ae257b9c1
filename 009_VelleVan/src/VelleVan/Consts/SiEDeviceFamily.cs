/*
 * Enumeration whose one member, eDF_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEDeviceFamily
    {
        eDF_Ignore = 0,
    }
}
