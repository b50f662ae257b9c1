/*
 * Enumeration whose one member, eSBOT_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEScanBodyObjectType
    {
        eSBOT_Unknown = 0,
    }
}
