/*
 * Serializable list item that adds a single EScanbodyType value to SiSListItemInfoBase.
 */
using System;
using VelleVan.JaegerDocuGeneratorUtility;

namespace VelleVan.Consts
{
    [Serializable, SiCGenerateViewModel]
    public class SiSScanbodyTypeInfo : SiSListItemInfoBase
    {
        public EScanbodyType m_eScanbodyType;
    }
}
