/*
 * Serializable list-item record that pairs a shade color name with an integer ID, marked for
 * view-model generation.
 */
using System;


namespace VelleVan.Consts
{
    [Serializable]
    [SiCGenerateViewModel()]
    public class SiSShadeColorInfo : SiSListItemInfoBase
    {
        public string m_sShadeColorName;
        public int m_nID;
    }
}
