/*
 * Serializable list item describing one device: serial number, text for name, interface and IP,
 * type, status icon, status, axis and extra angle counts, and a disabled tooltip. Each enum field
 * names an ignore value through SiCIgnoreValue.
 */
using VelleVan.Consts;
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSDeviceInfo : SiSListItemInfoBase
	{
		public uint uiSerialNumber;

		public string sName;

		public string sInterface;

		public string sDeviceIP;

		[SiCIgnoreValue(SiEDeviceType.eDT_Ignore)]
		public SiEDeviceType eDeviceType;

		[SiCIgnoreValue(SiEDeviceStatusIcon.eDSI_Ignore)]
		public SiEDeviceStatusIcon eStatusIcon;

		[SiCIgnoreValue(SiEDeviceStatus.eDS_Ignore)]
		public SiEDeviceStatus eStatus;

		public string sInfoText;

		public uint uiAxes;

		public uint uiAdditionalAngles;

		[SiCIgnoreValue(SiEDisabledDeviceToolTip.eDIDTT_Ignore)]
		public SiEDisabledDeviceToolTip m_eDisabledToolTip;
	}
}
