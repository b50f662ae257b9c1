/*
 * Config services are numbered 0 to 6, with eCS_Unknown as the zero default and eCS_OpenChuck at
 * 6.
 */
namespace VelleVan.Consts
{
    public enum SiEConfigService
    {
        eCS_Unknown = 0,
        eCS_SpindleMaintenance,
        eCS_CleaningPosition,
        eCS_Waterpump,
        eCS_ExtractionUnit,
        eCS_CleaningProcess,
        eCS_OpenChuck
    }
}
