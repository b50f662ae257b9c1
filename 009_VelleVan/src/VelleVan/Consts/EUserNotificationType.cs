/*
 * Icon codes for a user notification. Zero resets the notification, and several names share one
 * value.
 */
namespace VelleVan.Consts
{
    public enum EUserNotificationType
    {
        eUNT_ResetNotification    = 0,
        /// <summary>
        /// Exclamation and Warning are both 0x30, so a stored value cannot tell which of the two
        /// names was used.
        /// </summary>
        eUNT_IconExclamation		= 0x30,
        eUNT_IconWarning =			0x30,
        eUNT_IconInformation =		0x40,
        eUNT_IconAsterisk =			0x40,
        eUNT_IconQuestion =			0x20,
        eUNT_IconStop =				0x10,
        eUNT_IconError =			0x10,
        eUNT_IconOk =				0x50
    };
}
