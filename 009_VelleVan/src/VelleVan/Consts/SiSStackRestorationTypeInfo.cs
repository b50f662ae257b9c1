/*
 * Serializable list item pairing a stack restoration type with a tooth number.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	public class SiSStackRestorationTypeInfo : SiSListItemInfoBase
	{
		public EStackRestorationType eStackType;

		public int m_nToothNumber;
	}
}
