/*
 * Stands in for the native functions of the bridge that the portal marshalling holders
 * (src/msclr/interop/marshal.cs) call as NativeInterop to destroy and delete native portal data.
 * Each function works on the stand-in layouts of NativeTwins.cs / SiCRTMessages.cs: a message is
 * copied as a whole, a data block is reached inside its message, and a data block converts to the
 * managed value it holds; destroying a block drops that value, deleting it frees its memory.
 */
using System;
using msclr.interop;

internal static unsafe class NativeInterop
{
    internal static void Delete(void* block, ulong size) { NativeHeap.Free(block); }
    internal static void DeleteMaterialInfo(void* block, uint flags) { NativeHeap.Delete(block, flags); }
    internal static void DeleteRestorationElement(void* block, uint flags) { NativeHeap.Delete(block, flags); }
    internal static void DeleteNativeItem(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
    internal static void DeleteNativeValue(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
    internal static void DestroyOrder(void* block) { NativeHeap.Destroy(block); }
    internal static void DestroyPatientInfo(void* block) { NativeHeap.Destroy(block); }
    internal static void DestroyReceiveOrder(void* block) { NativeHeap.Destroy(block); }
    internal static void DestroyRestorationInfo(void* block) { NativeHeap.Destroy(block); }
}
