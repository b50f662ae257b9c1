/*
 * Enumeration whose one member, eODT_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEObjectDieType
    {
        eODT_Unknown = 0,
    }
}
