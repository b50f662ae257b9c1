/*
 * Enumeration whose one member, eTBS_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEToothBurStatus
    {
        eTBS_Ignore = 0,
    }
}
