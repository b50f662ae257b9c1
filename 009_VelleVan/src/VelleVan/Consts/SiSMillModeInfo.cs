/*
 * Serializable list item pairing a mill mode with a mill mode feedback value.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSMillModeInfo : SiSListItemInfoBase
	{
		public EMillMode eMillMode;

		public EMillModeFeedback eMillModeFeedback;
	}
}
