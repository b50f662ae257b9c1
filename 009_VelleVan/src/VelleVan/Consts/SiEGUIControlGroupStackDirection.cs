/*
 * Enumeration whose one member, eCGSD_Ignore, is zero and thus its default.
 */
namespace VelleVan.Consts
{
    public enum SiEGUIControlGroupStackDirection
    {
        eCGSD_Ignore = 0,
    }
}
