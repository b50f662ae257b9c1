/*
 * Serializable reply to a tooth selector item, carrying a tooth range, element and bridge IDs and
 * a response type. The constructor starts these at 0, the "##ignore##" marker and eRT_Ignore.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	public class SiSToothSelectorItemResponseInfo : SiSListItemInfoBase
	{
		public int m_nStartTooth;

		public int m_nStopTooth;

		public string m_sRestorationElementID;

		public string m_sBridgeID;

		public SiEResponseType m_eResponseType;

		public SiSToothSelectorItemResponseInfo()
		{
			m_nStartTooth = 0;
			m_nStopTooth = 0;
			m_sRestorationElementID = "##ignore##";
			m_sBridgeID = "##ignore##";
			m_eResponseType = SiEResponseType.eRT_Ignore;
		}
	}
}
