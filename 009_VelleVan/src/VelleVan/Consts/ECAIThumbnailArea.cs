/*
 * Enumeration with no named members; its default value is zero.
 */
namespace VelleVan.Consts
{
    public enum ECAIThumbnailArea
    {
    }
}
