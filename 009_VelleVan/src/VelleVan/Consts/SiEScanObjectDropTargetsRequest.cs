/*
 * Enumeration whose one member, eSODTR_None, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEScanObjectDropTargetsRequest
    {
        eSODTR_None = 0,
    }
}
