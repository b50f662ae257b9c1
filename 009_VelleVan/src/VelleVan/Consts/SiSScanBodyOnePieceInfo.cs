/*
 * Serializable list item pairing a scan body ID with its name.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSScanBodyOnePieceInfo : SiSListItemInfoBase
	{
		public uint m_uiScanBodyID;

		public string m_sScanBodyName;
	}
}
