/*
 * Enumeration whose one member, eTAF_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEToolAidFunction
    {
        eTAF_Unknown = 0,
    }
}
