/*
 * Serializable list item for an MCL device configuration. It holds a description, selectable COM
 * port and baud rate lists, nullable hardware option flags, and the device type, serial number,
 * status icon, status and info text.
 */
using VelleVan.Consts;
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSDeviceConfigurationMCL : SiSListItemInfoBase
	{
		public string m_sDescription;

		public List<SiSComPortDescItem> m_ComPortsList;

		public List<SiSBaudRateDescItem> m_BaudRatesList;

		public bool? m_isGearhead;

		public bool? m_isLargeWatertank;

		public bool? m_isScanner;

		[SiCIgnoreValue(SiEDeviceType.eDT_Ignore)]
		public SiEDeviceType m_eMCLType;

		public string m_sSerialNumber;

		[SiCIgnoreValue(SiEDeviceStatusIcon.eDSI_Ignore)]
		public SiEDeviceStatusIcon m_eStatusIcon;

		[SiCIgnoreValue(SiEDeviceStatus.eDS_Ignore)]
		public SiEDeviceStatus m_eDeviceStatus;

		public string m_sInfoText;

		/// <summary>
		/// Leaves the three option flags null and sets the type to eDT_Ignore, the value its
		/// attribute names as ignored.
		/// </summary>
		public SiSDeviceConfigurationMCL()
		{
			bool? isGearhead = (m_isGearhead = null);
			bool? isLargeWatertank = (m_isLargeWatertank = null);
			bool? isScanner = (m_isScanner = null);
			m_eMCLType = SiEDeviceType.eDT_Ignore;
		}
	}
}
