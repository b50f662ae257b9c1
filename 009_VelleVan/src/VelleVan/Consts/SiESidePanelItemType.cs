/*
 * Enumeration whose one member, eSPIT_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiESidePanelItemType
    {
        eSPIT_Unknown = 0,
    }
}
