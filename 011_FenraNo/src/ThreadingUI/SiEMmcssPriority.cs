namespace FenraNo.ThreadingUI
{
    /// <summary>
    /// Defines possible values for MMCSS priority levels
    /// </summary>
    public enum SiEMmcssPriority
    {
        /// <summary>
        /// Specifies a low priority thread characteristic
        /// </summary>
        Low = -1,
        /// <summary>
        /// Specifies a normal thread characteristic
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Specifies a high priority thread characteristic
        /// </summary>
        High = 1,
        /// <summary>
        /// Specifies a critical thread characteristic
        /// </summary>
        Critical = 2,
    }
}
