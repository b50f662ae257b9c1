/*
 * Serializable list item pairing a detail level with a mill mode feedback value.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	public class SiSDetailLevel : SiSListItemInfoBase
	{
		public EDetailLevel eDetailLevel;

		public EMillModeFeedback eMillModeFeedback;
	}
}
