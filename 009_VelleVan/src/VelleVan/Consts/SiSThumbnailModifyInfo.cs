/*
 * Serializable list item carrying one thumbnail modify value.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSThumbnailModifyInfo : SiSListItemInfoBase
	{
		public ECAIThumbnailModify m_eThumbnailModify;
	}
}
