/*
 * Serializable list item for one shade color: its ID, group ID, name and hex RGB text.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSBlockShadeColorInfo : SiSListItemInfoBase
	{
		public uint m_uiShadeColorID;

		public uint m_uiShadeGroupID;

		public string m_ShadeColorName;

		public string m_ShadeColorHEXRGB;
	}
}
