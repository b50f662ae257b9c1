/*
 * Stands in for the native helper functions of the bridge and the core that the handlers, managers and
 * marshalling holders call as NativeMethods (message copies, data access, conversions, deletion).
 * Each function works on the stand-in layouts of NativeTwins.cs / SiCRTMessages.cs: a message is
 * copied as a whole, a data block is reached inside its message, and a data block converts to the
 * managed value it holds; destroying a block drops that value, deleting it frees its memory.
 */
using System;
using msclr.interop;

internal static unsafe class NativeMethods
{
    internal static void AssignCountdownMessage(SiCRTMessageGUICountdown* to, SiCRTMessageGUICountdown* from) { *to = *from; }
    internal static SiSMessageGUICountdownData* GetCountdownMessageData(SiCRTMessageGUICountdown* message) { return &message->m_Data; }
    internal static SiSMessageGUICountdownData* GetCountdownDataPointer(SiSMessageGUICountdownData* data) { return data; }
    internal static VelleVan.Consts.SiSMessageGUICountdownData MarshalCountdownData(SiSMessageGUICountdownData* data) { return (VelleVan.Consts.SiSMessageGUICountdownData)data->ToManaged(); }

    internal static void AssignCrystalLayerLevel2Message(SiCRTMessageGUICrystalLayerLevel2* to, SiCRTMessageGUICrystalLayerLevel2* from) { *to = *from; }
    internal static SiSMessageGUICrystalLayerProgressBarData* GetCrystalLayerLevel2MessageData(SiCRTMessageGUICrystalLayerLevel2* message) { return &message->m_Data; }
    internal static SiSMessageGUICrystalLayerProgressBarData* GetCrystalLayerLevel2DataPointer(SiSMessageGUICrystalLayerProgressBarData* data) { return data; }
    internal static VelleVan.Consts.SiSMessageGUICrystalLayerProgressBarData MarshalCrystalLayerLevel2Data(SiSMessageGUICrystalLayerProgressBarData* data) { return (VelleVan.Consts.SiSMessageGUICrystalLayerProgressBarData)data->ToManaged(); }

    internal static void AssignDialogMessage(SiCRTMessageGUIDialog* to, SiCRTMessageGUIDialog* from) { *to = *from; }
    internal static SiSDialogInfo* GetDialogMessageData(SiCRTMessageGUIDialog* message) { return &message->m_Data; }
    internal static SiSDialogInfo* GetDialogDataPointer(SiSDialogInfo* data) { return data; }
    internal static VelleVan.Consts.SiSDialogInfo MarshalDialogData(SiSDialogInfo* data) { return (VelleVan.Consts.SiSDialogInfo)data->ToManaged(); }

    internal static void AssignDockbarMenuMessage(SiCRTMessageGUIDockbarMenu* to, SiCRTMessageGUIDockbarMenu* from) { *to = *from; }
    internal static SiSMessageGUIDockbarMenuData* GetDockbarMenuMessageData(SiCRTMessageGUIDockbarMenu* message) { return &message->m_Data; }
    internal static SiSMessageGUIDockbarMenuData* GetDockbarMenuDataPointer(SiSMessageGUIDockbarMenuData* data) { return data; }
    internal static VelleVan.Consts.SiSMessageGUIDockbarMenuData MarshalDockbarMenuData(SiSMessageGUIDockbarMenuData* data) { return (VelleVan.Consts.SiSMessageGUIDockbarMenuData)data->ToManaged(); }

    internal static void AssignFeatureHintMessage(SiCRTMessageGUIFeatureHint* to, SiCRTMessageGUIFeatureHint* from) { *to = *from; }
    internal static SiSFeatureHintInfo* GetFeatureHintMessageData(SiCRTMessageGUIFeatureHint* message) { return &message->m_Data; }
    internal static SiSFeatureHintInfo* GetFeatureHintDataPointer(SiSFeatureHintInfo* data) { return data; }
    internal static VelleVan.Consts.SiSFeatureHintInfo MarshalFeatureHintData(SiSFeatureHintInfo* data) { return (VelleVan.Consts.SiSFeatureHintInfo)data->ToManaged(); }

    internal static void AssignMessageBoxResetMessage(SiCRTMessageGUIMessageBoxReset* to, SiCRTMessageGUIMessageBoxReset* from) { *to = *from; }
    internal static SiSMessageBoxResetInfo* GetMessageBoxResetMessageData(SiCRTMessageGUIMessageBoxReset* message) { return &message->m_Data; }
    internal static SiSMessageBoxResetInfo* GetMessageBoxResetDataPointer(SiSMessageBoxResetInfo* data) { return data; }
    internal static VelleVan.Consts.SiSMessageBoxResetInfo MarshalMessageBoxResetData(SiSMessageBoxResetInfo* data) { return (VelleVan.Consts.SiSMessageBoxResetInfo)data->ToManaged(); }

    internal static void AssignNotificationBubbleMessage(SiCRTMessageGUINotificationBubble* to, SiCRTMessageGUINotificationBubble* from) { *to = *from; }
    internal static SiSMessageGUINotificationBubbleData* GetNotificationBubbleMessageData(SiCRTMessageGUINotificationBubble* message) { return &message->m_Data; }
    internal static SiSMessageGUINotificationBubbleData* GetNotificationBubbleDataPointer(SiSMessageGUINotificationBubbleData* data) { return data; }
    internal static VelleVan.Consts.SiSMessageGUINotificationBubbleData MarshalNotificationBubbleData(SiSMessageGUINotificationBubbleData* data) { return (VelleVan.Consts.SiSMessageGUINotificationBubbleData)data->ToManaged(); }

    internal static void AssignPortalCaseInfoLevel2Message(SiCRTMessageGUIPortalCaseInfoLevel2* to, SiCRTMessageGUIPortalCaseInfoLevel2* from) { *to = *from; }
    internal static SiSMessageGUIPortalCaseInfoData* GetPortalCaseInfoLevel2MessageData(SiCRTMessageGUIPortalCaseInfoLevel2* message) { return &message->m_Data; }
    internal static SiSMessageGUIPortalCaseInfoData* GetPortalCaseInfoLevel2DataPointer(SiSMessageGUIPortalCaseInfoData* data) { return data; }
    internal static VelleVan.Consts.SiSMessageGUIPortalCaseInfoData MarshalPortalCaseInfoLevel2Data(SiSMessageGUIPortalCaseInfoData* data) { return (VelleVan.Consts.SiSMessageGUIPortalCaseInfoData)data->ToManaged(); }

    internal static void AssignPortalChatIconLevel1Message(SiCRTMessageGUIPortalChatIconLevel1* to, SiCRTMessageGUIPortalChatIconLevel1* from) { *to = *from; }
    internal static SiSMessageGUIPortalChatIconData* GetPortalChatIconLevel1MessageData(SiCRTMessageGUIPortalChatIconLevel1* message) { return &message->m_Data; }
    internal static SiSMessageGUIPortalChatIconData* GetPortalChatIconLevel1DataPointer(SiSMessageGUIPortalChatIconData* data) { return data; }
    internal static VelleVan.Consts.SiSMessageGUIPortalChatIconData MarshalPortalChatIconLevel1Data(SiSMessageGUIPortalChatIconData* data) { return (VelleVan.Consts.SiSMessageGUIPortalChatIconData)data->ToManaged(); }

    internal static void CopyMessage(SiCRTMessageGUIShowBrowser* to, SiCRTMessageGUIShowBrowser* from) { *to = *from; }
    internal static SiSShowBrowserInfo* GetMessageData(SiCRTMessageGUIShowBrowser* message) { return &message->m_Data; }
    internal static SiSShowBrowserInfo* ResolveData(SiSShowBrowserInfo* data) { return data; }
    internal static VelleVan.Consts.SiSShowBrowserInfo ToManagedShowBrowserInfo(SiSShowBrowserInfo* data) { return (VelleVan.Consts.SiSShowBrowserInfo)data->ToManaged(); }

    internal static void CopyMessage(SiCRTMessageGUIUsersManagement* to, SiCRTMessageGUIUsersManagement* from) { *to = *from; }
    internal static SiSUsersManagementInfo* GetMessageData(SiCRTMessageGUIUsersManagement* message) { return &message->m_Data; }
    internal static SiSUsersManagementInfo* ReadUsersManagementInfo(SiSUsersManagementInfo* data) { return data; }
    internal static VelleVan.Consts.SiSUsersManagementInfo ToManagedUsersManagementInfo(SiSUsersManagementInfo* data) { return (VelleVan.Consts.SiSUsersManagementInfo)data->ToManaged(); }

    internal static VelleVan.Consts.SiSDialogInfo ToManagedDialogInfo(SiSDialogInfo* data) { return (VelleVan.Consts.SiSDialogInfo)data->ToManaged(); }
    internal static VelleVan.Consts.SiSMessageBoxData ToManagedMessageBoxData(SiSMessageBoxData* data) { return (VelleVan.Consts.SiSMessageBoxData)data->ToManaged(); }

    internal static void CopyNativeValue(ATL.NativeValueHolder* to, ATL.NativeValueHolder* from) { NativeHeap.CopyValue(to, from); }
    internal static void DestroyNativeValue(ATL.NativeValueHolder* value) { NativeHeap.Destroy(value); }
    internal static void DestroyNativeValueHolder(ATL.NativeValueHolder* value) { NativeHeap.Destroy(value); }
    internal static void DestroyValueHolder(ATL.NativeValueHolder* value) { NativeHeap.Destroy(value); }

    internal static void Delete(void* block, ulong size) { NativeHeap.Free(block); }
    internal static void delete(void* block, ulong size) { NativeHeap.Free(block); }
    internal static void FreeMemory(void* block) { NativeHeap.Free(block); }
    internal static void DeleteControlDefinition(void* block, uint flags) { NativeHeap.Delete(block, flags); }
    internal static void DeletePortalCaseInfoData(void* block, uint flags) { NativeHeap.Delete(block, flags); }
    internal static void DeleteTextDisplayInfo(void* block, uint flags) { NativeHeap.Delete(block, flags); }
    internal static void DeleteUnmanagedControl(void* block, uint flags) { NativeHeap.Delete(block, flags); }
    internal static void DeleteBlock40Record27(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
    internal static void DeleteBlock40Record30(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
    internal static void DeleteBlock40Record37(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
    internal static void DeleteBlock40Record38(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
    internal static void DeleteBlock40Record61(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
    internal static void DeleteNativeBuffer(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
    internal static void DeleteNativeEntry(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
    internal static void DeleteNativeHandle(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
    internal static void DeleteNativeRange(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
    internal static void DeleteNativeSlot(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
    internal static void DeleteNativeToken(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
    internal static void DestroyConfigLanguageInfo(void* block) { NativeHeap.Destroy(block); }
    internal static void DestroyConfigParametersCompactInfo(void* block) { NativeHeap.Destroy(block); }
    internal static void DestroyDialogInfo(void* block) { NativeHeap.Destroy(block); }
    internal static void DestroyFirstStartInfo(void* block) { NativeHeap.Destroy(block); }
    internal static void DestroyMessageBoxData(void* block) { NativeHeap.Destroy(block); }
    internal static void DestroyNotificationBubbleData(void* block) { NativeHeap.Destroy(block); }
    internal static void DestroyParameterPresetCompactInfo(void* block) { NativeHeap.Destroy(block); }
    internal static void DestroyPreExportInfo(void* block) { NativeHeap.Destroy(block); }
    internal static void DestroyStackOrderInfo(void* block) { NativeHeap.Destroy(block); }
    internal static void DestroyTextInputInfo(void* block) { NativeHeap.Destroy(block); }
    internal static void DestroyUsersManagementInfo(void* block) { NativeHeap.Destroy(block); }
    internal static void DestructMessageBoxResetInfo(void* block) { NativeHeap.Destroy(block); }
    internal static void DestructNotificationBubbleData(void* block) { NativeHeap.Destroy(block); }
}
