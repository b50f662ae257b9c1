/*
 * Stands in for HBITMAP__, the Windows GDI bitmap handle type (windef.h) that
 * SiCAPIResourceManager.CreateDHBITMAP returns a pointer to. Public, as that protected member
 * of a public class names it.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct HBITMAP__
{
    internal int unused;
}
