/*
 * Enumeration whose one member, eRM_Unknown, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiERangeManipulation
    {
        eRM_Unknown = 0,
    }
}
