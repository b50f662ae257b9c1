/*
 * Countdown actions are numbered 0 to 4, with Ignore as the zero default and eCA_Stop at 4.
 */
namespace VelleVan.Consts
{
    public enum SiECountdownAction
    {
        eCA_Ignore = 0,
        eCA_Show,
        eCA_Start,
        eCA_Restart,
        eCA_Stop,
    }
}
