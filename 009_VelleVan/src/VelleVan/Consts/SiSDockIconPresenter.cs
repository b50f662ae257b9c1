/*
 * Serializable list item for one dock icon with its position, description, addon icon and count,
 * and a progress value. The position ignores eDIP_Unknown, the addon icon ignores eAIT_Ignore and
 * the count ignores -1.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSDockIconPresenter : SiSListItemInfoBase
	{
		public SiEDockIcon m_eDockIcon;

		[SiCIgnoreValue(SiEDockItemPosition.eDIP_Unknown)]
		public SiEDockItemPosition m_eDockItemPosition;

		public string m_sDescription;

		public bool? m_customBool;

		public bool? m_EnableProgress;

		[SiCIgnoreValue(SiEAddonIconType.eAIT_Ignore)]
		public SiEAddonIconType m_eAddonIcon;

		[SiCIgnoreValue(-1)]
		public int m_iAddonCount;

		public double m_dProgress;
	}
}
