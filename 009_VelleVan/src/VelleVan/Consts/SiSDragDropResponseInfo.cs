/*
 * Serializable list item carrying a single drag-drop effect value.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	public class SiSDragDropResponseInfo : SiSListItemInfoBase
	{
		public SiEDragDropEffect m_eDragDropEffect;
	}
}
