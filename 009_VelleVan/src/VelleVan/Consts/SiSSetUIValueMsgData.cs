/*
 * Serializable request that names a UI value through eDataObject and carries its SiSUIValueData.
 */
using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// SiSSetUIValueMsgData
    /// </summary>
    [Serializable]
    public class SiSSetUIValueMsgData
    {
        public eUIValue eDataObject;
        public SiSUIValueData ValueData;
    }
}
