/*
 * Stands in for the few native functions of the bridge (decompiled as members of Module1) that the
 * handlers and holders outside src/Module1*.cs call; the Module1 files themselves stay out of the
 * build (see VelleVan.csproj). Each is named from its callers: the copy, message data, data pointer
 * and managed form of the device info and live image messages, the element of the window margin and
 * restoration messages, and the destruction of native data.
 */
using System;
using msclr.interop;

internal static unsafe class Module1
{
    internal static void AssignCAMShowDeviceInfoMessage(SiCRTMessageGUICAMShowDeviceInfoLevel3* to, SiCRTMessageGUICAMShowDeviceInfoLevel3* from) { *to = *from; }
    internal static SiSDeviceInfo* GetCAMShowDeviceInfoMessageData(SiCRTMessageGUICAMShowDeviceInfoLevel3* message) { return &message->m_Data; }
    internal static SiSDeviceInfo* GetDeviceInfoDataPointer(SiSDeviceInfo* data) { return data; }
    internal static VelleVan.Consts.SiSDeviceInfo MarshalDeviceInfoData(SiSDeviceInfo* data) { return (VelleVan.Consts.SiSDeviceInfo)data->ToManaged(); }

    internal static void AssignCAIShowLiveImageMessage(SiCRTMessageGUICAIShowLiveImageLevel3* to, SiCRTMessageGUICAIShowLiveImageLevel3* from) { *to = *from; }
    internal static SiSShowLiveImageParams* GetCAIShowLiveImageMessageData(SiCRTMessageGUICAIShowLiveImageLevel3* message) { return &message->m_Data; }
    internal static SiSShowLiveImageParams* GetShowLiveImageParamsDataPointer(SiSShowLiveImageParams* data) { return data; }
    internal static VelleVan.Consts.SiSShowLiveImageParams MarshalShowLiveImageParamsData(SiSShowLiveImageParams* data) { return (VelleVan.Consts.SiSShowLiveImageParams)data->ToManaged(); }

    internal static long* GetMarginElement(SiCRTMessageGUIEnableWindowMarginLevel3* message) { return &message->m_eElement; }
    internal static int MarginElementToInt(long element) { return (int)element; }
    internal static long* GetRestorationElement(SiCRTMessageGUIEnableWindowRestorationLevel3* message) { return &message->m_eElement; }
    internal static int RestorationElementToInt(long element) { return (int)element; }

    internal static void delete(void* block, ulong size) { NativeHeap.Free(block); }
    internal static void DestroyNativeValueHolder(ATL.NativeValueHolder* value) { NativeHeap.Destroy(value); }
    internal static void DestroyToothSelectorResponse(void* block) { NativeHeap.Destroy(block); }
    internal static void DestroyDragDropFile(void* block) { NativeHeap.Destroy(block); }
    internal static void DestroySelectionListData(void* block) { NativeHeap.Destroy(block); }
    internal static void DestroyRestorationCreateData(void* block) { NativeHeap.Destroy(block); }
    internal static void DeleteNativeObject(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
    internal static void DeleteNativeBlock(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
}
