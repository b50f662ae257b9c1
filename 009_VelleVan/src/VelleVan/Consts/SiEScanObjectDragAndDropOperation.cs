/*
 * Enumeration whose one member, eSODDO_None, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEScanObjectDragAndDropOperation
    {
        eSODDO_None = 0,
    }
}
