/*
 * Serializable holder for one UI value, with uiDataTypes next to integer, string and boolean
 * slots.
 */
using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// SiSUIValueData
    /// </summary>
    [Serializable]
    public class SiSUIValueData
    {
        public uint uiDataTypes;
        public int iVal;
        public string sVal;
        public bool bVal;
    }
}
