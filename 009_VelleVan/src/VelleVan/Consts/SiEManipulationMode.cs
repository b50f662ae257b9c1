/*
 * Enumeration whose one member, eMM_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEManipulationMode
    {
        eMM_Ignore = 0,
    }
}
