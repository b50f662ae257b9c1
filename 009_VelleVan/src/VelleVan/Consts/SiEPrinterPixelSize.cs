/*
 * Enumeration whose one member, e3DPR_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEPrinterPixelSize
    {
        e3DPR_Unknown = 0,
    }
}
