/*
 * Enumeration whose one member, ePG_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEParameterGroup
    {
        ePG_Unknown = 0,
    }
}
