/*
 * Configuration areas are numbered 0 to 7, with eC_ConfigUnknown as the zero default.
 */
namespace VelleVan.Consts
{
    public enum SiEConfig
    {
        eC_ConfigUnknown = 0,
        eC_Parameters,
        eC_Devices,
        eC_Network,
        eC_Interface,
        eC_Options,
        eC_Plugins,
        eC_Settings,
    }
}
