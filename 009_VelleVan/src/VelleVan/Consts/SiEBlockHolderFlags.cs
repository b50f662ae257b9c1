/*
 * Holder flags take separate bits 1, 2 and 4, so they combine by OR and are tested by AND.
 */
namespace VelleVan.Consts
{
    public enum SiEBlockHolderFlags
    {
        eBHF_ShowWaterTankHint = 1,
        eBHF_ShowSpindleMaintenanceWarning = 2,
        eBHF_ShowSpindleMaintenanceError = 4,
    }
}
