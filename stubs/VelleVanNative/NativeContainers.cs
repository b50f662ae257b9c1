/*
 * Stands in for the native containers of the bridge and the core that only the marshalling holders
 * (src/msclr/interop) name: MFC-style arrays of 40 bytes (vtable, data, size, max, grow) and other
 * blocks. Nothing managed creates these holders, so the stand-in keeps no content in them.
 */
using System.Runtime.InteropServices;

namespace msclr.interop
{
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal partial struct Block40Record11
    {
        /// <summary>Destructor; the stand-in container holds nothing to release.</summary>
        internal void _vDestroy()
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal partial struct Block40Record27
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal partial struct Block40Record30
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal partial struct Block40Record34
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal partial struct Block40Record35
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal partial struct Block40Record37
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal partial struct Block40Record38
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal partial struct Block40Record61
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct NativeBlock
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct NativeBuffer
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct NativeEntry
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct NativeHandle
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct NativeKiInfo
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct NativeObject
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct NativeRange
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct NativeSlot
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct NativeToken
    {
    }

}
