/*
 * Enumeration whose one member, eSPDS_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiESidePanelDockingState
    {
        eSPDS_Ignore = 0,
    }
}
