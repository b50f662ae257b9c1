/*
 * Enumeration whose one member, eTTD_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiETooltipDetails
    {
        eTTD_Ignore = 0,
    }
}
