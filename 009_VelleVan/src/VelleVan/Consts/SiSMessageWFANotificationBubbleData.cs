/*
 * Serializable notification-bubble payload whose constructor sets every field: the given id, not
 * closed via the header button, the literal "##ignore##" as the clicked button id, and an empty
 * control list that callers can add to without a null check.
 */
using System;
using System.Collections.Generic;

namespace VelleVan
{
    namespace Consts
    {
        [Serializable]
        public class SiSMessageWFANotificationBubbleData
        {
            public SiSMessageWFANotificationBubbleData(string sId)
            {
                m_sId = sId;
                m_bIsClosedViaHeaderButton = false;
                m_sClickedButtonId = "##ignore##";
                m_aControls = new List<SiSControlDefinition>();
            }

            public string m_sId;
            public bool m_bIsClosedViaHeaderButton;
            public string m_sClickedButtonId;
            public List<SiSControlDefinition> m_aControls;
        }
    }
}
