/*
 * Serializable list-item record that pairs a shade guide name with an integer ID, marked for
 * view-model generation.
 */
using System;


namespace VelleVan.Consts
{
    [Serializable]
    [SiCGenerateViewModel()]
    public class SiSShadeGuideInfo : SiSListItemInfoBase
    {
        public string m_sShadeGuideName;
        public int m_nID;
    }
}
