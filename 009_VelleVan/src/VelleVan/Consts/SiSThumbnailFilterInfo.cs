/*
 * Serializable list item carrying one thumbnail filter value.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSThumbnailFilterInfo : SiSListItemInfoBase
	{
		public ECAIThumbnailFilter m_eThumbnailFilter;
	}
}
