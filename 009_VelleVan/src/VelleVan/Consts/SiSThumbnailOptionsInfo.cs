/*
 * Serializable list item carrying one thumbnail options value.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSThumbnailOptionsInfo : SiSListItemInfoBase
	{
		public ECAIThumbnailOptions m_eThumbnailOptions;
	}
}
