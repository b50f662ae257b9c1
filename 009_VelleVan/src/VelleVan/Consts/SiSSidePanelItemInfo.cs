/*
 * Serializable list item describing one side-panel control. It holds the item type, nullable
 * slider, toggle, checkbox and radio flags, a range and toggle value, an ID, an addon icon and
 * tooltips.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	public class SiSSidePanelItemInfo : SiSListItemInfoBase
	{
		public SiESidePanelItemType m_eSidePanelItemType;

		public bool? m_hasSlider;

		public bool? m_hasToggle;

		public bool? m_isCheckbox;

		public bool? m_isRadioButton;

		public SiSRangeInfo m_rangeInfo;

		public bool? m_toggleValue;

		public int m_iID;

		public bool? m_isCompactViewItem;

		public SiEAddonIconType m_eAddonIcon;

		public SiESidePanelItemToolTip m_eToolTip;

		public SiEDisabledToolTip m_eDisabledToolTip;

		public bool? m_tsForceIconDisplay;

		public bool? m_tsIsSeparatorHidden;

		/// <summary>
		/// Only this typed constructor leaves m_rangeInfo null, since the parameterless one creates
		/// a new SiSRangeInfo. Both constructors set the addon icon to none and both tooltips to
		/// their Ignore members.
		/// </summary>
		public SiSSidePanelItemInfo(SiESidePanelItemType type)
		{
			m_eSidePanelItemType = type;
			m_eAddonIcon = SiEAddonIconType.eAIT_None;
			m_eToolTip = SiESidePanelItemToolTip.eSPITT_Ignore;
			m_eDisabledToolTip = SiEDisabledToolTip.eDTT_Ignore;
		}

		public SiSSidePanelItemInfo()
		{
			m_eSidePanelItemType = SiESidePanelItemType.eSPIT_Unknown;
			m_rangeInfo = new SiSRangeInfo();
			m_eAddonIcon = SiEAddonIconType.eAIT_None;
			m_eToolTip = SiESidePanelItemToolTip.eSPITT_Ignore;
			m_eDisabledToolTip = SiEDisabledToolTip.eDTT_Ignore;
		}
	}
}
