/*
 * Decrease, NoDeviation and Increase are -1, 0 and 1, matching the sign of the direction; Ignore
 * sits apart at -2.
 */
namespace VelleVan.Consts
{
    public enum SiEColorDeviation
    {
        eCD_Ignore = -2,
        eCD_Decrease = -1,
        eCD_NoDeviation = 0,
        eCD_Increase = 1,
    }
}
