/*
 * Serializable list item holding one restoration import type, with eRCT_Ignore as its ignore
 * value.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	public class SiSRestorationImportTypeItem : SiSListItemInfoBase
	{
		[SiCIgnoreValue(SiERestorationImportType.eRCT_Ignore)]
		public SiERestorationImportType m_eRestorationType;
	}
}
