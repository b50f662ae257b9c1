/*
 * Serializable list item pairing a filter option with a nullable checked flag.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSFilterOptionsItemInfo : SiSListItemInfoBase
	{
		public SiEFilterOption m_eFilterOption;

		public bool? m_tsChecked;
	}
}
