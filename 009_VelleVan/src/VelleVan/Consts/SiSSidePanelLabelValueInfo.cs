/*
 * Serializable list item for a label-value row, with text and color strings for each side, a
 * side-panel item object for each side, and an ID.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	public class SiSSidePanelLabelValueInfo : SiSListItemInfoBase
	{
		public string m_label;

		public string m_value;

		public string m_labelColor;

		public string m_valueColor;

		public SiSSidePanelItemInfo m_labelItem;

		public SiSSidePanelItemInfo m_valueItem;

		public int m_iID;
	}
}
