/*
 * Serializable live-view scan message data that carries the last scanner status and optional
 * display flags.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SMessageScanLiveViewData : SiSItemInfoBase
    {
        public SiEScannerStatus m_eScannerStatus;   //<<! last known scanner status

        /// <summary>
        /// Each flag starts as null, so it has three states: not given, true or false.
        /// </summary>
        public Nullable<bool> m_tsHDRVisible = null;
        public Nullable<bool> m_tsHDRActive = null;
        public Nullable<bool> m_tsMultiDieActive = null;
        public Nullable<bool> m_tsSingleDieActive = null;
        public Nullable<bool> m_tsShowLiveModeAndObjectList = null;
    };
}
