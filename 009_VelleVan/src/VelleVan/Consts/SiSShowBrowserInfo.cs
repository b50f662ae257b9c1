/*
 * Serializable request that carries a browser URL and a nullable visibility flag, and ToString
 * prints both.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSShowBrowserInfo
    {
        public string m_sURL;
        public bool? m_tsIsVisible;

        public override string ToString()
        {
            return string.Format("Visible: {0}, URL {1}", m_tsIsVisible, m_sURL);
        }
    }
}
