/*
 * Stands in for the few native functions of the bridge (decompiled as members of Module1, under
 * obfuscated names) that the handlers and holders outside src/Module1*.cs call; the Module1 files
 * themselves stay out of the build (see VelleVan.csproj). Named from their callers:
 * ppg/pph/ppf/nqr: copy, message data, data pointer and managed form of the device info message;
 * pon/poo/pom/ogs: the same for the live image message; ppq/ppn and ppx/ppu: the element of the
 * window margin / restoration messages; delete and the o** functions: destruction of native data.
 */
using System;
using msclr.interop;

internal static unsafe class Module1
{
    internal static void ppg(SiCRTMessageGUICAMShowDeviceInfoLevel3* to, SiCRTMessageGUICAMShowDeviceInfoLevel3* from) { *to = *from; }
    internal static SiSDeviceInfo* pph(SiCRTMessageGUICAMShowDeviceInfoLevel3* message) { return &message->m_Data; }
    internal static SiSDeviceInfo* ppf(SiSDeviceInfo* data) { return data; }
    internal static VelleVan.Consts.SiSDeviceInfo nqr(SiSDeviceInfo* data) { return (VelleVan.Consts.SiSDeviceInfo)data->ToManaged(); }

    internal static void pon(SiCRTMessageGUICAIShowLiveImageLevel3* to, SiCRTMessageGUICAIShowLiveImageLevel3* from) { *to = *from; }
    internal static SiSShowLiveImageParams* poo(SiCRTMessageGUICAIShowLiveImageLevel3* message) { return &message->m_Data; }
    internal static SiSShowLiveImageParams* pom(SiSShowLiveImageParams* data) { return data; }
    internal static VelleVan.Consts.SiSShowLiveImageParams ogs(SiSShowLiveImageParams* data) { return (VelleVan.Consts.SiSShowLiveImageParams)data->ToManaged(); }

    internal static long* ppq(SiCRTMessageGUIEnableWindowMarginLevel3* message) { return &message->m_eElement; }
    internal static int ppn(long element) { return (int)element; }
    internal static long* ppx(SiCRTMessageGUIEnableWindowRestorationLevel3* message) { return &message->m_eElement; }
    internal static int ppu(long element) { return (int)element; }

    internal static void delete(void* block, ulong size) { NativeHeap.Free(block); }
    internal static void omi(ATL.NativeValueHolder* value) { NativeHeap.Destroy(value); }
    internal static void oeo(void* block) { NativeHeap.Destroy(block); }
    internal static void oeq(void* block) { NativeHeap.Destroy(block); }
    internal static void oeu(void* block) { NativeHeap.Destroy(block); }
    internal static void ofa(void* block) { NativeHeap.Destroy(block); }
    internal static void oey(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
    internal static void ofx(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
}
