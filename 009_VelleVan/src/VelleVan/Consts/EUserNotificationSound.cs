/*
 * Codes 0 to 3 for the sound of a user notification; 0 means no sound.
 */
namespace VelleVan.Consts
{
    public enum EUserNotificationSound
    {
        eUNS_NoSound = 0,
        eUNS_DefaultSound = 1,
        eUNS_MillingCompleted = 2,
        eUNS_MillingError = 3
    };
}
