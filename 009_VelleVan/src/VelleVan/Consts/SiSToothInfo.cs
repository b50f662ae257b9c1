/*
 * Serializable list item for one tooth number and state, with nullable m_canBiogenRef and
 * m_canContralateralCopy flags.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSToothInfo : SiSListItemInfoBase
	{
		public uint m_uiToothNo;

		public SiEToothState m_eToothState;

		public bool? m_canBiogenRef;

		public bool? m_canContralateralCopy;
	}
}
