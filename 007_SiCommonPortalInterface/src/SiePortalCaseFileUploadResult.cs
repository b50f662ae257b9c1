namespace SiCommonPortalInterface
{
    /// <summary>
    /// Result of a case file upload.
    /// </summary>
    public enum SiePortalCaseFileUploadResult
    {
        /// <summary>
        /// Upload has not been done yet.
        /// </summary>
        None,

        /// <summary>
        /// Upload done successful.
        /// </summary>
        UploadOk,

        /// <summary>
        /// Upload failed.
        /// </summary>
        UploadFailed
    }
}
