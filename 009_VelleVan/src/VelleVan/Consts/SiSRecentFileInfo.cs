/*
 * Serializable list item pairing an identification string with a description.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	public class SiSRecentFileInfo : SiSListItemInfoBase
	{
		public string m_sIdentifikation;

		public string m_sDescription;
	}
}
