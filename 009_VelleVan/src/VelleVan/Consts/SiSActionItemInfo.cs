/*
 * Serializable list-item record for an action, holding case and patient info, the step name,
 * created and modified text, and a message list.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSActionItemInfo : SiSListItemInfoBase
    {
        public SiSCaseInfo m_CaseInfo;
        public SiSPatient m_PatientInfo;

        public string m_sStepName;
        public string m_sCreatedAt;
        public string m_sModifiedAt;
        public List<string> m_sMessageList;
    }
}
