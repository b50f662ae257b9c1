/*
 * Serializable list item gathering the data for a stack legend. It holds the file name, thumbnail
 * GUID, an auto-print flag, order info, job groups, lot number, production method and status, and
 * a comment. It also holds many label and value strings for the header and case fields, and a
 * stack type.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSStackLegendInfo : SiSListItemInfoBase
	{
		public string m_sFileName;

		public string m_sGUIDStackThumbnail;

		public bool m_bAutoPrint;

		public SiSStackOrderInfo m_StackOrderInfo;

		/// <summary>
		/// Each group bundles one milled state with its stack jobs, so the legend's individual jobs
		/// sit two levels down.
		/// </summary>
		public List<SiSStackJobGroupInfo> m_JobGroups;

		public string m_sLOTNumber;

		public string m_sProductionMethod;

		public string m_sProductionStatus;

		public string m_sLegendComment;

		public string m_sLegendHeaderTitle;

		public string m_sLegendLabelBlankId;

		public string m_sLegendLabelDate;

		public string m_sLegendLabelBlankSize;

		public string m_sLegendLabelLotNumber;

		public string m_sLegendLabelEnlargement;

		public string m_sLegendLabelManufacturer;

		public string m_sLegendLabelMaterialName;

		public string m_sLegendLabelMaterialClass;

		public string m_sLegendLabelMaterialColor;

		public string m_sLegendLabelProductionMethod;

		public string m_sLegendLabelJobName;

		public string m_sLegendLabelDateMachined;

		public string m_sLegendLabelStatus;

		public string m_sLegendLabelItems;

		public string m_sLegendID;

		public string m_sLegendDentist;

		public string m_sLegendPatient;

		public string m_sLegendTechnician;

		public string m_sLegendRestorationType;

		public string m_sLegendToothNumber;

		public string m_sLegendProductionQuality;

		public SiEStackType m_eStackType;
	}
}
