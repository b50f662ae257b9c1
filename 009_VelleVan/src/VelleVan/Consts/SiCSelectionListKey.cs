/*
 * Builds selection-list keys on the generic GUI element key base. One constructor passes target,
 * kind and a numeric ID to the base constructor; the others call Init with the enums cast to int
 * and a string ID.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	public class SiCSelectionListKey : SiCGuiElementKey<SiESelectionTarget, SiESelectionTargetKind>
	{
		public SiCSelectionListKey(SiESelectionTarget eTarget, SiESelectionTargetKind eTargetKind, uint uiTargetID)
			: base(eTarget, eTargetKind, uiTargetID)
		{
		}

		public SiCSelectionListKey()
		{
		}

		/// <summary>
		/// With only a target, the kind is 0 and the ID is an empty string.
		/// </summary>
		public SiCSelectionListKey(SiESelectionTarget eTarget)
		{
			Init((int)eTarget, 0, "");
		}

		public SiCSelectionListKey(SiESelectionTarget eTarget, SiESelectionTargetKind eTargetKind)
		{
			Init((int)eTarget, (int)eTargetKind, "");
		}

		public SiCSelectionListKey(SiESelectionTarget eTarget, SiESelectionTargetKind eTargetKind, string sTargetID)
		{
			Init((int)eTarget, (int)eTargetKind, sTargetID);
		}
	}
}
