/*
 * Enumeration whose one member, eTSMM_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEToothSelectorMessageMode
    {
        eTSMM_Ignore = 0,
    }
}
