/*
 * Enumeration whose one member, eBLT_BlankUnknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum EBlankType
    {
        eBLT_BlankUnknown = 0,
    }
}
