/*
 * Countdown targets have eCT_Default at 0, which makes it the default value, and eCT_Acq3DScene at
 * 1.
 */
namespace VelleVan.Consts
{
    public enum SiECountdownTarget
    {
        eCT_Default = 0,
        eCT_Acq3DScene,
    }
}
