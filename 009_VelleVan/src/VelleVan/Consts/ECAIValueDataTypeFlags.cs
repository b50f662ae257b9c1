/*
 * Single-bit flags for value data types; each member owns one bit, so types can be OR-combined.
 */
#region Using Directives


#endregion

#pragma warning disable 1591

namespace VelleVan.Consts
{
    public enum ECAIValueDataTypeFlags
    {
        eCAIVDT_Int       = 0x0001,
        eCAIVDT_String    = 0x0002,
        eCAIVDT_Boolean   = 0x0004,
        eCAIVDT_Tristate  = 0x0008,
        eCAIVDT_Double    = 0x0010
    }
}
