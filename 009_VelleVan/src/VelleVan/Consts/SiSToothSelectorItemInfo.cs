/*
 * Serializable list item for one tooth selector entry. It holds a message mode, a start and stop
 * tooth, element and bridge IDs, design mode, restoration type and their combination, and a
 * selection mode. It also holds layers with a current index, material text and a selection group
 * ID.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSToothSelectorItemInfo : SiSListItemInfoBase
	{
		public SiEToothSelectorMessageMode m_eMessageMode;

		public int m_nStartTooth;

		public int m_nStopTooth;

		public string m_sRestorationElementID;

		public string m_sBridgeID;

		public EInterfaceRestorationDesignMode m_eDesignMode;

		public EInterfaceRestorationType m_eRestorationType;

		public SiEToothSelectorElementSelectionMode m_eSelectionMode;

		public SiERestorationTypeDesignModeCombination m_eRestorationTypeDesignModeCombination;

		public int m_iCurrentLayer;

		public List<SiSLayerInfo> m_layers;

		public bool? m_HasLayerWithRestoration;

		public string m_sManufacturer;

		public string m_sMaterialName;

		public string m_sMaterialType;

		public int m_iSelectionGroupID;

		/// <summary>
		/// Sets the message mode, selection mode and both ID strings to ignore values, the tooth
		/// range to 0..0, and design mode and type to unknown. The combination and the layer list
		/// keep their defaults.
		/// </summary>
		public SiSToothSelectorItemInfo()
		{
			m_eDesignMode = EInterfaceRestorationDesignMode.eIRDM_Unknown;
			m_eRestorationType = EInterfaceRestorationType.eIRT_RestorationUnknown;
			m_eMessageMode = SiEToothSelectorMessageMode.eTSMM_Ignore;
			m_nStartTooth = 0;
			m_nStopTooth = 0;
			m_sRestorationElementID = "##ignore##";
			m_sBridgeID = "##ignore##";
			m_eSelectionMode = SiEToothSelectorElementSelectionMode.eTSESM_Ignore;
		}
	}
}
