/*
 * Product groups, where zero, the default value, is unknown.
 */
namespace VelleVan.Consts
{
    public enum EProductGroup
    {
        eProdGroup_Unknown = 0,
        eProdGroup_Chairside = 1,
        eProdGroup_InLab = 2,
    }
}
