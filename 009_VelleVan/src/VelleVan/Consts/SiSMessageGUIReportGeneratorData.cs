/*
 * Serializable report payload made of a report type and a JSON string.
 */
using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// SiSMessageGUIReportGeneratorData
    /// </summary>
    [Serializable]
    public class SiSMessageGUIReportGeneratorData
    {
        public SiEReportType m_eReportType;
        public string m_sJsonString;

        public override string ToString()
        {
            // Prints only the JSON text and leaves out the report type; a null string prints as
            // empty.
            return string.Format("{0}", m_sJsonString);
        }
    }
}
