/*
 * Serializable list-item record that pairs a material name with an integer ID, marked for
 * view-model generation.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    [SiCGenerateViewModel()]
    public class SiSMaterialClassInfo : SiSListItemInfoBase
    {
        public string m_sMaterialName;
        public int m_nID;
    }
}
