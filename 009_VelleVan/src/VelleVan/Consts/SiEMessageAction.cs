/*
 * Enumeration whose one member, eMA_Create, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEMessageAction
    {
        eMA_Create = 0,
    }
}
