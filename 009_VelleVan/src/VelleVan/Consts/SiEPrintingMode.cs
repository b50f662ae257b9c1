/*
 * Enumeration whose one member, e3DPM_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEPrintingMode
    {
        e3DPM_Unknown = 0,
    }
}
