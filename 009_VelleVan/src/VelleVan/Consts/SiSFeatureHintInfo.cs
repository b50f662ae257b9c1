using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Datacontainer class to hand over all necessary information about a SiSFeatureHintInfo for a specific step.
    /// </summary>
    [Serializable]
    public class SiSFeatureHintInfo : SiSItemInfoBase
    {
        public string m_sID;
        public bool m_bDisable;
        public double m_dXOffset;
        public double m_dYOffset;
        public int m_iCurrentStep;
        public int m_iTotalSteps;
        public SiEFeatureHintButtonType m_eButtonType;
        public SiEFeatureHintStepMenuItem m_eStepMenuItem;
        public bool? m_tsHasArrow;
        public bool? m_tsAreFeatureHintsAvailable;

        public override string ToString()
        {
            return String.Format("({0}), {1}", m_sID, eMsgAction);
        }

    }
}
