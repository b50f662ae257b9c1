/*
 * Serializable list item for one feature point with its name and help text, and an interocular
 * distance range with a nullable show flag.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSFeaturePointInfo : SiSListItemInfoBase
	{
		public SiEFeaturePoint m_eFeaturePoint;

		public string m_sFeaturePointName;

		public string m_sHelpText;

		public bool? m_tsShowInterocularDistance;

		public SiSRangeInfo m_InterocularDistance;
	}
}
