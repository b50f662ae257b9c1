/*
 * Serializable list item for a block with top, center and bottom shade color lists, an incisal
 * edge range, two deviation values, and nullable flags that enable the deviations and the edge.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSDentineBlockInfo : SiSListItemInfoBase
	{
		public List<SiSBlockShadeColorInfo> m_aTopColors;

		public List<SiSBlockShadeColorInfo> m_aCenterColors;

		public List<SiSBlockShadeColorInfo> m_aBottomColors;

		public SiSRangeInfo m_riIncisalEdge;

		public SiEColorDeviation m_eIncisalDeviation;

		public SiEColorDeviation m_eCervicalDeviation;

		public bool? isIncisalDeviationEnabled;

		public bool? isCervicalDeviationEnabled;

		public bool? isIncisalEdgeEnabled;
	}
}
