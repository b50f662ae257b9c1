/*
 * Mode selection values run 0 to 2, with Ignore as the zero default.
 */
namespace VelleVan.Consts
{
    public enum SiEConfigurationModeSelection
    {
        eCMS_Ignore = 0,
        eCMS_PerFileAdded,
        eCMS_Manual,
    }
}
