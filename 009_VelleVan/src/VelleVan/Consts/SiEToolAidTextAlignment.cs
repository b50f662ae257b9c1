/*
 * Enumeration whose one member, eTATA_Left, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEToolAidTextAlignment
    {
        eTATA_Left = 0,
    }
}
