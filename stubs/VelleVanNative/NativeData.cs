/*
 * Stands in for the native application core's data blocks. The core's real layouts are not in this
 * repository, so a native data block of the stand-in (a "twin" of a managed VelleVan.Consts type)
 * carries a GCHandle of the managed value the core sends; converting it back yields that value.
 */
using System;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    /// <summary>A native data block of the core stand-in that can be turned into its managed value.</summary>
    internal interface INativeManaged
    {
        object ToManaged();
    }

    internal static class NativeData
    {
        /// <summary>Handle a native block stores for a managed value (IntPtr.Zero for null).</summary>
        internal static IntPtr Wrap(object value)
        {
            return value == null ? IntPtr.Zero : GCHandle.ToIntPtr(GCHandle.Alloc(value));
        }

        /// <summary>The managed value behind a handle made by Wrap (null for IntPtr.Zero).</summary>
        internal static object Target(IntPtr handle)
        {
            return handle == IntPtr.Zero ? null : GCHandle.FromIntPtr(handle).Target;
        }

        /// <summary>Frees a handle made by Wrap and clears it.</summary>
        internal static void Release(ref IntPtr handle)
        {
            if (handle != IntPtr.Zero)
            {
                GCHandle.FromIntPtr(handle).Free();
                handle = IntPtr.Zero;
            }
        }
    }
}
