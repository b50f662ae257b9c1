/*
 * Carries the data for a received order as plain serializable values: configuration (a list of
 * dongle GUIDs, camera and system details), product name and version, a file name and GUID, an
 * error code string and a SiEPortal3DModelStatus request. Its nested classes mirror those in
 * SiCPortalControlData but are distinct types, and the system info here lacks the four HW info
 * fields, so data moves between them field by field.
 */
using System;
using System.Collections.Generic;

namespace SiCommonPortalInterface.PortalReceiveOrder
{
    [Serializable]
    public class SiCPortalReceiveOrder
    {
        [Serializable]
        public class IxnoRexComDongleInfo
        {
            public string m_sGUID { get; set; }
        }

        [Serializable]
        public class IxnoRexComCameraInfo
        {
            public string m_sCamera { get; set; }
            public string m_sSerialNumber { get; set; }
            public bool m_bGuidedScanning { get; set; }
        }

        [Serializable]
        public class IxnoRexComSystemInfo
        {
            public string m_sMachineName { get; set; }
            public string m_sVendorName { get; set; }
            public string m_sModelName { get; set; }
            public int m_iCPUCount { get; set; }
            public int m_iCPUSpeed { get; set; }
            public string m_sFeature { get; set; }
            public string m_sOperatingSystem { get; set; }
        }

        [Serializable]
        public class IxnoRexComConfigurationInfo
        {
            public List<IxnoRexComDongleInfo> m_lstInfoDongle { get; set; }
            public IxnoRexComCameraInfo m_infoCamera { get; set; }
            public IxnoRexComSystemInfo m_infoSystem { get; set; }
        }

        [Serializable]
        public class IxnoRexComProductInfo
        {
            public string m_sProduct { get; set; }
            public string m_sVersion { get; set; }
        }

        [Serializable]
        public class IxnoRexComFileInfo
        {
            public string m_sFileName { get; set; }
            public string m_sGUID { get; set; }
        }

        /// <summary>
        /// Creates the configuration, product and file objects and starts with an empty error code
        /// and status None. Inside m_infoConfig, the dongle list and the camera and system objects
        /// stay null until assigned.
        /// </summary>
        public SiCPortalReceiveOrder()
        {
            m_infoConfig = new IxnoRexComConfigurationInfo();
            m_infoProduct = new IxnoRexComProductInfo();
            m_infoFile = new IxnoRexComFileInfo();
            m_strErrorCode = string.Empty;
            m_eOrderRequest = SiEPortal3DModelStatus.None;
        }

        public IxnoRexComConfigurationInfo m_infoConfig { get; set; }
        public IxnoRexComProductInfo m_infoProduct { get; set; }
        public IxnoRexComFileInfo m_infoFile { get; set; }

        public string m_strErrorCode { get; set; }
        public SiEPortal3DModelStatus m_eOrderRequest { get; set; }
    }
}
