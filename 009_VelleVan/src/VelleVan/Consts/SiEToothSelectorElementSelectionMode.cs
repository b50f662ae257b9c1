/*
 * Enumeration whose one member, eTSESM_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEToothSelectorElementSelectionMode
    {
        eTSESM_Ignore = 0,
    }
}
