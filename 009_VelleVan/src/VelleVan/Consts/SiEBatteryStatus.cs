/*
 * Lists battery states; default(SiEBatteryStatus) is eBS_Ignore at 0, and the remaining members
 * run 1 to 5.
 */
namespace VelleVan.Consts
{
    public enum SiEBatteryStatus
    {
        eBS_Ignore = 0,
        eBS_NoBattery,
        eBS_FullyCharged,
        eBS_Discharging,
        eBS_Warning,
        eBS_Critical,
    }
}
