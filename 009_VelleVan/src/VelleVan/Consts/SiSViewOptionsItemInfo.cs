/*
 * Serializable list item for one view option control, with type, alignment and mode values, a
 * slider range, display flags and two tooth numbers.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	public class SiSViewOptionsItemInfo : SiSListItemInfoBase
	{
		public SiEViewOptionsItemType m_eViewOptionsItemType;

		public SiEViewOptionsAlignment m_eViewOptionsAlignment;

		public bool? m_hasSlider;

		public SiSRangeInfo m_rangeInfo;

		public SiEViewOptionsType m_eViewOptionsType;

		public SiEViewOptionsMode m_eViewOptionsMode;

		public bool? m_tsShowBubble;

		public bool? m_isCompactViewItem;

		public int m_nToothNumber;

		public int m_nToothNumber2nd;

		/// <summary>
		/// Sets only the item type. The parameterless constructor also sets type and mode to
		/// unknown and the bubble flag to false rather than null.
		/// </summary>
		public SiSViewOptionsItemInfo(SiEViewOptionsItemType type)
		{
			m_eViewOptionsItemType = type;
		}

		public SiSViewOptionsItemInfo()
		{
			m_eViewOptionsItemType = SiEViewOptionsItemType.eVOIT_Unknown;
			m_eViewOptionsType = SiEViewOptionsType.eVOT_Unknown;
			m_eViewOptionsMode = SiEViewOptionsMode.eVOM_Unknown;
			m_tsShowBubble = false;
		}
	}
}
