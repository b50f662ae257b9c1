/*
 * Serializable list item carrying one base plate type value.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSModelGenBasePlateInfo : SiSListItemInfoBase
	{
		public SiEInterfaceModelGenBaseplate m_ePlateType;
	}
}
