/*
 * Serializable list item holding one guide type, with eCGT_Ignore as its ignore value.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSCerecGuideTypeInfo : SiSListItemInfoBase
	{
		[SiCIgnoreValue(SiECerecGuideType.eCGT_Ignore)]
		public SiECerecGuideType m_eCerecGuideType;
	}
}
