/*
 * Single-bit flags for value data types: int, string and boolean, combinable by bitwise OR.
 */
#region Using Directives


#endregion

#pragma warning disable 1591

namespace VelleVan.Consts
{
    public enum ECAMValueDataTypeFlags
    {
        eCAMVDT_Int       = 0x0001,
        eCAMVDT_String    = 0x0002,
        eCAMVDT_Boolean   = 0x0004
    }
}
