/*
 * Serializable response with the same two fields as SiSSetUIValueMsgData: an eUIValue and its
 * value data.
 */
using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// SiSSetUIValueResponse
    /// </summary>
    [Serializable]
    public class SiSSetUIValueResponse
    {
        public eUIValue eDataObject;
        public SiSUIValueData ValueData;
    }
}
