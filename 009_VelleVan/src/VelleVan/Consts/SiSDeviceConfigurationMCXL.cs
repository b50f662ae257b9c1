/*
 * Serializable list item for an MCXL device configuration. It holds IP settings with an automatic
 * flag, a port, hardware options each wrapped in a SiSItemInfoBase, and the device type, family,
 * status and spindle data, plus visibility and enable flags. Enum fields tagged with
 * SiCIgnoreValue each name an ignore value.
 */
using VelleVan.Consts;
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSDeviceConfigurationMCXL : SiSListItemInfoBase
	{
		public string m_sDescription;

		public bool? m_isIpSettingsAutomatically;

		public string m_sIpAdress;

		public string m_sSubnetMask;

		public string m_sDefaultGateway;

		public uint m_uiPort;

		/// <summary>
		/// From here on each hardware option is a SiSItemInfoBase object rather than a bool. The
		/// constructor creates none of them, so they stay null until assigned.
		/// </summary>
		public SiSItemInfoBase m_isManualBlockFixation;

		public SiSItemInfoBase m_isTwoBursets;

		public SiSItemInfoBase m_isBurSet1Enabled;

		public SiSItemInfoBase m_isBurSet2Enabled;

		public SiSItemInfoBase m_isScanner;

		public SiSItemInfoBase m_isBarCodeReader;

		public SiSItemInfoBase m_isLargeWaterTank;

		public SiSItemInfoBase m_isCleaningProcessDry;

		public SiSItemInfoBase m_isCleaningProcessWet;

		[SiCIgnoreValue(SiEDeviceType.eDT_Ignore)]
		public SiEDeviceType m_eMCXLType;

		public string m_sSerialNumber;

		[SiCIgnoreValue(SiEDeviceStatusIcon.eDSI_Ignore)]
		public SiEDeviceStatusIcon m_eStatusIcon;

		[SiCIgnoreValue(SiEDeviceStatus.eDS_Ignore)]
		public SiEDeviceStatus m_eDeviceStatus;

		public string m_sInfoText;

		public SiEExtractionUnits m_eExtractionUnit;

		public SiEMillSpindleType m_eSpindleType;

		public bool? m_isAdvancedOptionsVisible;

		public SiSItemInfoBase m_isSpindleTouch;

		public bool? m_isFirmwareDownload;

		public SiEMCXLAction m_eMCXLAction;

		public bool m_isIPStackEnabled;

		[SiCIgnoreValue(SiEDeviceFamily.eDF_Ignore)]
		public SiEDeviceFamily m_eDeviceFamily;

		public bool m_isSpindleRunTimeVisible;

		public uint m_uiSpindleRunTime;

		public bool m_isDescriptionEnabled;

		/// <summary>
		/// Clears the automatic-IP flag, sets the port and spindle run time to 0 and sets the type
		/// to eDT_Ignore; all other fields keep their defaults.
		/// </summary>
		public SiSDeviceConfigurationMCXL()
		{
			bool? isIpSettingsAutomatically = (m_isIpSettingsAutomatically = null);
			m_uiPort = 0u;
			m_eMCXLType = SiEDeviceType.eDT_Ignore;
			m_uiSpindleRunTime = 0u;
		}
	}
}
