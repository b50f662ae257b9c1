/*
 * Serializable list item pairing a company name with its numeric ID.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSTiBaseCompanyInfo : SiSListItemInfoBase
	{
		public string m_Name;

		public uint m_uiID;
	}
}
