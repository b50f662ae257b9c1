/*
 * Serializable list item for one tool aid control. It holds a type, function and alignment, a
 * range, text and header, three-state check data, option texts, tooltips and layout flags. All
 * three constructors set the same defaults for text, check state, text alignment and addon icon;
 * they differ only in how type, function and alignment are supplied.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
	[Serializable]
	public class SiSToolAidItemInfo : SiSListItemInfoBase
	{
		public SiEToolAidItemType m_eToolAidItemType;

		public SiEToolAidFunction m_eToolAidFunction;

		public SiEToolAidAlignment m_eToolAidAlignment;

		public SiSRangeInfo m_rangeInfo;

		public string m_sText;

		public string m_sHeader;

		public bool? m_tsIsThreeState;

		public SiEThreeStateCheckState m_eCheckState;

		public List<string> m_aOptionTextList;

		public bool? m_canCollapse;

		public SiEDisabledToolTip m_eDisabledToolTip;

		public bool? m_tsIsIndented;

		public SiEToolTip m_eToolTip;

		public bool? m_isCompactViewItem;

		public SiEToolAidTextAlignment m_eTextAlignment;

		public SiEAddonIconType m_eAddonIcon;

		public bool? m_tsIsSeparatorHidden;

		public bool? m_tsIsSeparatedFromTopGroup;

		public bool? m_tsIsSeparatedFromBottomGroup;

		/// <summary>
		/// Text starts as the "##ignore##" marker, and the check state and addon icon start as
		/// their Ignore members. Text alignment is the exception and gets the real value left.
		/// </summary>
		public SiSToolAidItemInfo(SiEToolAidItemType type, SiEToolAidFunction function, SiEToolAidAlignment alignment)
		{
			m_eToolAidItemType = type;
			m_eToolAidFunction = function;
			m_eToolAidAlignment = alignment;
			m_sText = "##ignore##";
			m_eCheckState = SiEThreeStateCheckState.eTSCS_Ignore;
			m_eTextAlignment = SiEToolAidTextAlignment.eTATA_Left;
			m_eAddonIcon = SiEAddonIconType.eAIT_Ignore;
		}

		/// <summary>
		/// Alignment defaults to vertical when the caller gives only type and function.
		/// </summary>
		public SiSToolAidItemInfo(SiEToolAidItemType type, SiEToolAidFunction function)
		{
			m_eToolAidItemType = type;
			m_eToolAidFunction = function;
			m_eToolAidAlignment = SiEToolAidAlignment.eTAA_Vertical;
			m_sText = "##ignore##";
			m_eCheckState = SiEThreeStateCheckState.eTSCS_Ignore;
			m_eTextAlignment = SiEToolAidTextAlignment.eTATA_Left;
			m_eAddonIcon = SiEAddonIconType.eAIT_Ignore;
		}

		/// <summary>
		/// Type and function start as their unknown members. No constructor sets the range, header
		/// or option list, so they stay null.
		/// </summary>
		public SiSToolAidItemInfo()
		{
			m_eToolAidItemType = SiEToolAidItemType.eTAIT_Unknown;
			m_eToolAidFunction = SiEToolAidFunction.eTAF_Unknown;
			m_eToolAidAlignment = SiEToolAidAlignment.eTAA_Vertical;
			m_sText = "##ignore##";
			m_eCheckState = SiEThreeStateCheckState.eTSCS_Ignore;
			m_eTextAlignment = SiEToolAidTextAlignment.eTATA_Left;
			m_eAddonIcon = SiEAddonIconType.eAIT_Ignore;
		}
	}
}
