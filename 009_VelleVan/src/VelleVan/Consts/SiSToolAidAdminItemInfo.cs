/*
 * Extends the tool aid item with a design mode, a restoration type and their combined value, which
 * this constructor sets to their unknown members. The base parameterless constructor runs first
 * and sets the tool aid defaults.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	public class SiSToolAidAdminItemInfo : SiSToolAidItemInfo
	{
		public EInterfaceRestorationDesignMode m_eDesignMode;

		public EInterfaceRestorationType m_eRestorationType;

		public SiERestorationTypeDesignModeCombination m_eCombinedType;

		public SiSToolAidAdminItemInfo()
		{
			m_eDesignMode = EInterfaceRestorationDesignMode.eIRDM_Unknown;
			m_eRestorationType = EInterfaceRestorationType.eIRT_RestorationUnknown;
			m_eCombinedType = SiERestorationTypeDesignModeCombination.eRTDM_Unknown;
		}
	}
}
