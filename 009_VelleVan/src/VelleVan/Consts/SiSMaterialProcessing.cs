/*
 * Serializable list item carrying one processing mode value.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSMaterialProcessing : SiSListItemInfoBase
	{
		public EProcessingMode eProcessingMode;
	}
}
