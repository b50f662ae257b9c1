/*
 * Serializable list item carrying one thumbnail select value.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSThumbnailSelectInfo : SiSListItemInfoBase
	{
		public ECAIThumbnailSelect m_eThumbnailSelect;
	}
}
