/*
 * Mill dialog button bits; each real button owns one bit, so a mask can hold several.
 */
namespace VelleVan.Consts
{
    public enum ENewMillButtonType
    {
        eNMBT_StartButton    = 0x0001,
        eNMBT_StopButton     = 0x0002,
        eNMBT_DownButton     = 0x0004, // alt: eNMBT_DownButton0
        eNMBT_FuncButton     = 0x0020,
        eNMBT_ConfirmButton  = 0x0040,
        eNMBT_OkButton       = 0x0080,
        eNMBT_DetailsButton  = 0x0100,
        eNMBT_ContinueButton = 0x0200,
        eNMBT_RetryButton    = 0x0400,
        eNMBT_OpenChuck      = 0x1000,
        eNMBT_YesButton      = 0x4000,
        eNMBT_NoButton       = 0x8000,
        eNMBT_Ignore         = 0x100000,

        /// <summary>
        /// DownButton0 aliases DownButton (0x0004), while DownButton1 uses 0x0010, the bit skipped
        /// before FuncButton.
        /// </summary>
        eNMBT_DownButton0    = eNMBT_DownButton, // 0x0004
        eNMBT_DownButton1    = 0x0010
    }
}
