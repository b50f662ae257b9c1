/*
 * Guide types are numbered 0 to 5 from Ignore, and eCGT_CerecMCX comes last at 5.
 */
namespace VelleVan.Consts
{
    public enum SiECerecGuideType
    {
        eCGT_Ignore = 0,
        eCGT_CerecGuide,
        eCGT_CerecMCXL,
        eCGT_inLabDMU,
        eCGT_SLAExport,
        eCGT_CerecMCX
    }
}
