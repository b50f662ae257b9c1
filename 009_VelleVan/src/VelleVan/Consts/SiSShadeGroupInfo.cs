/*
 * Serializable list-item record that pairs a shade group name with an integer ID, marked for
 * view-model generation.
 */
using System;


namespace VelleVan.Consts
{
    [Serializable]
    [SiCGenerateViewModel()]
    public class SiSShadeGroupInfo : SiSListItemInfoBase
    {
        public string m_sShadeGroupName;
        public int m_nID;
    }
}
