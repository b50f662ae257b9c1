/*
 * Serializable list-item records for device configuration: a device entry, a device-type entry
 * with an axis count, and single-enum entries for printing mode and printer pixel size. Each
 * derives from SiSListItemInfoBase and holds plain public fields with no constructor logic. Every
 * enum field carries SiCIgnoreValue naming one member of that enum: an Ignore member for the
 * device enums and an Unknown member for printing mode and pixel size.
 */
using System;

namespace VelleVan
{
    namespace Consts
    {
        [Serializable]
        [SiCGenerateViewModel]
        public class SiSConfigDeviceInfo : SiSListItemInfoBase
        {
            /// <summary>
            /// Unsigned 32-bit, so it ranges from 0 to 4294967295 and cannot hold a negative value.
            /// </summary>
            public UInt32 m_uiDeviceSerialNo;
            public string m_sDeviceName;
            [SiCIgnoreValue(SiEDeviceType.eDT_Ignore)]
            public SiEDeviceType m_eDeviceType;
            public string m_sInterface;
            [SiCIgnoreValue(SiEDeviceStatusIcon.eDSI_Ignore)]
            public SiEDeviceStatusIcon m_eStatusIcon;
            [SiCIgnoreValue(SiEDeviceStatus.eDS_Ignore)]
            public SiEDeviceStatus m_eDeviceStatus;
            public string m_sInfoText;
            [SiCIgnoreValue(SiEDeviceFamily.eDF_Ignore)]
            public SiEDeviceFamily m_eDeviceFamily;
        }

        [Serializable]
        public class SiSDeviceTypeItem : SiSListItemInfoBase
        {
            [SiCIgnoreValue(SiEDeviceType.eDT_Ignore)]
            public SiEDeviceType m_eDeviceType;
            public UInt32 m_uiAxisCount;
        }

        [Serializable]
        public class SiSPrintingModeItem : SiSListItemInfoBase
        {
            [SiCIgnoreValue(SiEPrintingMode.e3DPM_Unknown)]
            public SiEPrintingMode m_ePrintingMode;
        }

        [Serializable]
        public class SiSPrinterPixelSizeItem : SiSListItemInfoBase
        {
            [SiCIgnoreValue(SiEPrinterPixelSize.e3DPR_Unknown)]
            public SiEPrinterPixelSize m_ePrinterPixelSize;
        }
    }
}
