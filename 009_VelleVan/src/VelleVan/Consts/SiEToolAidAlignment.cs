/*
 * Enumeration whose one member, eTAA_Vertical, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEToolAidAlignment
    {
        eTAA_Vertical = 0,
    }
}
