/*
 * Stands in for the native heap and the destructors of the core's data blocks, as used by the
 * NativeMethods, NativeConvert, NativeInterop and Module1 stand-ins. Blocks of the stand-in are
 * allocated on the global heap (SiCRTCore.NewMessage); a data block keeps a GCHandle of its managed
 * value in its first field, a container keeps nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    internal static unsafe class NativeHeap
    {
        internal static void Free(void* block)
        {
            Marshal.FreeHGlobal(new IntPtr(block));
        }

        /// <summary>Destructor of a data block: drops the managed value it holds.</summary>
        internal static void Destroy(void* block)
        {
            NativeData.Release(ref *(IntPtr*)block);
        }

        /// <summary>Scalar deleting destructor of a data block: destroys it, and frees it when bit 0 of flags is set.</summary>
        internal static void Delete(void* block, uint flags)
        {
            Destroy(block);
            if ((flags & 1u) != 0u)
            {
                Free(block);
            }
        }

        /// <summary>Scalar deleting destructor of a container, which holds nothing to destroy.</summary>
        internal static void DeleteContainer(void* block, uint flags)
        {
            if ((flags & 1u) != 0u)
            {
                Free(block);
            }
        }

        /// <summary>Copy of a native value: the copy holds its own handle of the same managed value.</summary>
        internal static void CopyValue(void* to, void* from)
        {
            Destroy(to);
            *(IntPtr*)to = NativeData.Wrap(NativeData.Target(*(IntPtr*)from));
        }
    }
}
