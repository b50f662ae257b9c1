/*
 * Serializable list item pairing a numeric ID with its name.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSTiBaseInfo : SiSListItemInfoBase
	{
		public uint m_uiTiBaseID;

		public string m_sTiBaseName;
	}
}
