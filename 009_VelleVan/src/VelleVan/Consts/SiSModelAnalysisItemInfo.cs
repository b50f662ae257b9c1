/*
 * Serializable list item giving a model analysis item type with a title and help text.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSModelAnalysisItemInfo : SiSListItemInfoBase
	{
		public SiEModelAnalysisItemType m_eItemType;

		public string m_sTitle;

		public string m_sHelpText;
	}
}
