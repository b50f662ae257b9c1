/*
 * Codes 0 to 2 naming the controller a user notification targets; 0 is unknown.
 */
namespace VelleVan.Consts
{
    public enum EUserNotificationTargetArea
    {
        eUNTA_Unknown                    = 0,
        eUNTA_AcquisitionDeviceController = 1,
        eUNTA_RestorationController      = 2
    };
}
