/*
 * Enumeration whose one member, eRT_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEResponseType
    {
        eRT_Ignore = 0,
    }
}
