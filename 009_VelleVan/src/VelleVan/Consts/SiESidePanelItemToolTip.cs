/*
 * Enumeration whose one member, eSPITT_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiESidePanelItemToolTip
    {
        eSPITT_Ignore = 0,
    }
}
