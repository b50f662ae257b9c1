using System;

namespace VelleVan.Consts
{
	/// <summary>
	/// Key of a GUI element: its target, the kind of target and the target's ID.
	/// </summary>
	[Serializable]
	public class SiCGuiElementKey<TTarget, TKind>
	{
		private int m_iTarget;
		private int m_iTargetKind;
		private string m_sTargetID;

		public SiCGuiElementKey()
		{
		}

		public SiCGuiElementKey(TTarget eTarget, TKind eTargetKind, uint uiTargetID)
		{
			Init(Convert.ToInt32(eTarget), Convert.ToInt32(eTargetKind), uiTargetID.ToString());
		}

		protected void Init(int iTarget, int iTargetKind, string sTargetID)
		{
			m_iTarget = iTarget;
			m_iTargetKind = iTargetKind;
			m_sTargetID = sTargetID;
		}
	}
}
