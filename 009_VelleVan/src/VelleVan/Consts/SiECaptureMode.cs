/*
 * Capture modes are numbered 0 to 4, with Unknown as the zero default.
 */
namespace VelleVan.Consts
{
    public enum SiECaptureMode
    {
        eSOAM_Unknown = 0,
        eSOAM_AutoTemplate,
        eSOAM_AutoReduced,
        eSOAM_ManualScan,
        eSOAM_ManualAuto,
    }
}
