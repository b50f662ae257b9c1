/*
 * Serializable list item pairing a connection ID with its name.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSTiBaseConnectionInfo : SiSListItemInfoBase
	{
		public uint m_uiTiBaseConnectionID;

		public string m_sTiBaseConnectionName;
	}
}
