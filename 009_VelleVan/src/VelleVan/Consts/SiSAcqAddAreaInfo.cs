/*
 * Serializable list item holding an area type and a nullable content flag.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSAcqAddAreaInfo : SiSListItemInfoBase
	{
		public ECAIAreaType m_eAreaType;

		public bool? m_hasContent;
	}
}
