/*
 * Enumeration whose one member, eGCT_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEGUIControlType
    {
        eGCT_Unknown = 0,
    }
}
