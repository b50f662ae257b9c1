/*
 * Enumeration whose one member, eDIP_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEDockItemPosition
    {
        eDIP_Unknown = 0,
    }
}
