/*
 * Serializable list item describing one job in a mill stack. It holds IDs and a path, case text,
 * material and status data, jaw and segment, and nullable highlight and add/remove flags. It also
 * holds float block dimensions, a tooth range and a detail level.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSStackJobInfo : SiSListItemInfoBase
	{
		public SiEJobListMessageMode m_eMessageMode;

		public string m_sStackJobID;

		public string m_sStackJobPath;

		public string m_sDentist;

		public string m_sOrdernumber;

		public string m_sPatient;

		public string m_sTechnican;

		public string m_sDate;

		public string m_sRestorationElementID;

		public string m_sToothNumber;

		public string m_sMaterialCompany;

		public string m_sMaterialName;

		[SiCIgnoreValue(SiEJobStatus.eJS_Ignore)]
		public SiEJobStatus m_eStackJobStatus;

		public string m_sStackJobStatusTooltip;

		public string m_sGUIDRestorationThumbnail;

		public string m_sElementID;

		public uint m_uiRestorationCounter;

		public uint m_uiMaterialID;

		public uint m_uiMaterialCompanyID;

		public string m_sExportDate;

		public uint m_uiSegmentNo;

		public bool m_bUpperJaw;

		public bool? m_isHighlight;

		public bool? m_isAddEnabled;

		public bool? m_isRemoveEnabled;

		public SiEDeviceType m_eMillDeviceType;

		public float m_fHeight;

		public float m_fLength;

		public float m_fWidth;

		public float m_fHeightOptimized;

		public uint m_firstTooth;

		public uint m_lastTooth;

		public string m_sMaterialClassColorHEXRGB;

		public EDetailLevel m_eDetailLevel;

		/// <summary>
		/// The ignore value here is eSTRT_RestorationUnknown rather than a dedicated Ignore member.
		/// </summary>
		[SiCIgnoreValue(EStackRestorationType.eSTRT_RestorationUnknown)]
		public EStackRestorationType m_eStackRestorationType;

		public SiSItemInfoBase m_archiveButton;

		/// <summary>
		/// Creates the archive button object, so it is non-null right after construction.
		/// </summary>
		public SiSStackJobInfo()
		{
			m_archiveButton = new SiSItemInfoBase();
		}
	}
}
