/*
 * Config file statuses are numbered 0 to 3, with Ignore as the zero default.
 */
namespace VelleVan.Consts
{
    public enum SiEConfigFileStatus
    {
        eCFS_Ignore = 0,
        eCFS_ConfigFileEmpty,
        eCFS_ConfigFileChosen,
        eCFS_ConfigFileConfirmed,
    }
}
