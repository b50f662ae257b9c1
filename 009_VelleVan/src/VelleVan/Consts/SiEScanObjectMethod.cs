/*
 * Enumeration whose one member, eSOM_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEScanObjectMethod
    {
        eSOM_Unknown = 0,
    }
}
