/*
 * Serializable list item for a mill option with its item type, top and bottom bur names, a double
 * condition value for each bur, and nullable display flags.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSMillOptionsInfo : SiSListItemInfoBase
	{
		public EMillOptions eMillOptions;

		public SiEMillOptionsItemType eMillOptionsItemType;

		public string sTopBur;

		public string sBottomBur;

		public double m_dTopBurCondtion;

		public double m_dBottomBurCondiiton;

		public bool? m_isCompactViewItem;

		public bool? m_tsShowBursAsDetails;
	}
}
