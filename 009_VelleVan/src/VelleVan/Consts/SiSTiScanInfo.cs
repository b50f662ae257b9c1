/*
 * Serializable list item pairing a scan ID with its name.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSTiScanInfo : SiSListItemInfoBase
	{
		public uint m_uiTiScanID;

		public string m_sTiScanName;
	}
}
