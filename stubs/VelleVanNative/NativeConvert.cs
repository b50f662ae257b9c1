/*
 * Stands in for the native conversion functions of the bridge that the handlers and holders call as
 * NativeConvert (message copies, message and data access, conversions to managed values, deletion).
 * Each function works on the stand-in layouts of NativeTwins.cs / SiCRTMessages.cs: a message is
 * copied as a whole, a data block is reached inside its message, and a data block converts to the
 * managed value it holds; destroying a block drops that value, deleting it frees its memory.
 */
using System;
using msclr.interop;

internal static unsafe class NativeConvert
{
    internal static void CopyPortalChatMessage(SiCRTMessageGUIPortalChatLevel2* to, SiCRTMessageGUIPortalChatLevel2* from) { *to = *from; }
    internal static SiCRTMessageGUIPortalChatLevel2* GetPortalChatMessage(SiCRTMessageGUIPortalChatLevel2* message) { return message; }
    internal static SiSMessageGUIPortalChatData* GetPortalChatData(SiCRTMessageGUIPortalChatLevel2* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SiSMessageGUIPortalChatData ToManagedPortalChatData(SiSMessageGUIPortalChatData* data) { return (VelleVan.Consts.SiSMessageGUIPortalChatData)data->ToManaged(); }

    internal static void CopyHelpMessage(SiCRTMessageGUIHelp* to, SiCRTMessageGUIHelp* from) { *to = *from; }
    internal static SiCRTMessageGUIHelp* GetHelpMessage(SiCRTMessageGUIHelp* message) { return message; }
    internal static SiSMessageGUIHelpData* GetHelpData(SiCRTMessageGUIHelp* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SiSMessageGUIHelpData ToManagedHelpData(SiSMessageGUIHelpData* data) { return (VelleVan.Consts.SiSMessageGUIHelpData)data->ToManaged(); }

    internal static void CopyInsertionAxisMessage(SiCRTMessageGUIInsertionAxisLevel3* to, SiCRTMessageGUIInsertionAxisLevel3* from) { *to = *from; }
    internal static SiCRTMessageGUIInsertionAxisLevel3* GetInsertionAxisMessage(SiCRTMessageGUIInsertionAxisLevel3* message) { return message; }
    internal static SiSDartboardInfo* GetInsertionAxisData(SiCRTMessageGUIInsertionAxisLevel3* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SiSDartboardInfo ToManagedDartboardInfo(SiSDartboardInfo* data) { return (VelleVan.Consts.SiSDartboardInfo)data->ToManaged(); }

    internal static void CopyPortalUserContextMessage(SiCRTMessageGUIPortalUserContextLevel2* to, SiCRTMessageGUIPortalUserContextLevel2* from) { *to = *from; }
    internal static SiCRTMessageGUIPortalUserContextLevel2* GetPortalUserContextMessage(SiCRTMessageGUIPortalUserContextLevel2* message) { return message; }
    internal static SiSMessageGUIPortalUserContextData* GetPortalUserContextData(SiCRTMessageGUIPortalUserContextLevel2* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SiSMessageGUIPortalUserContextData ToManagedPortalUserContextData(SiSMessageGUIPortalUserContextData* data) { return (VelleVan.Consts.SiSMessageGUIPortalUserContextData)data->ToManaged(); }

    internal static void CopyPortalLogoutMessage(SiCRTMessageGUIPortalLogoutLevel2* to, SiCRTMessageGUIPortalLogoutLevel2* from) { *to = *from; }
    internal static SiCRTMessageGUIPortalLogoutLevel2* GetPortalLogoutMessage(SiCRTMessageGUIPortalLogoutLevel2* message) { return message; }
    internal static SiSMessageGUIPortalLogoutData* GetPortalLogoutData(SiCRTMessageGUIPortalLogoutLevel2* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SiSMessageGUIPortalLogoutData ToManagedPortalLogoutData(SiSMessageGUIPortalLogoutData* data) { return (VelleVan.Consts.SiSMessageGUIPortalLogoutData)data->ToManaged(); }

    internal static void CopyReportGeneratorMessage(SiCRTMessageGUIReportGenerator* to, SiCRTMessageGUIReportGenerator* from) { *to = *from; }
    internal static SiCRTMessageGUIReportGenerator* GetReportGeneratorMessage(SiCRTMessageGUIReportGenerator* message) { return message; }
    internal static SiSMessageGUIReportGeneratorData* GetReportGeneratorData(SiCRTMessageGUIReportGenerator* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SiSMessageGUIReportGeneratorData ToManagedReportGeneratorData(SiSMessageGUIReportGeneratorData* data) { return (VelleVan.Consts.SiSMessageGUIReportGeneratorData)data->ToManaged(); }

    internal static void CopyScanLiveViewMessage(SiCRTMessageGUIScanLiveView* to, SiCRTMessageGUIScanLiveView* from) { *to = *from; }
    internal static SiCRTMessageGUIScanLiveView* GetScanLiveViewMessage(SiCRTMessageGUIScanLiveView* message) { return message; }
    internal static SMessageScanLiveViewData* GetScanLiveViewData(SiCRTMessageGUIScanLiveView* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SMessageScanLiveViewData ToManagedScanLiveViewData(SMessageScanLiveViewData* data) { return (VelleVan.Consts.SMessageScanLiveViewData)data->ToManaged(); }

    internal static void CopyServerStatusMessage(SiCRTMessageGUIServerStatus* to, SiCRTMessageGUIServerStatus* from) { *to = *from; }
    internal static SiCRTMessageGUIServerStatus* GetServerStatusMessage(SiCRTMessageGUIServerStatus* message) { return message; }
    internal static SiSServerStatusInfo* GetServerStatusData(SiCRTMessageGUIServerStatus* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SiSServerStatusInfo ToManagedServerStatusInfo(SiSServerStatusInfo* data) { return (VelleVan.Consts.SiSServerStatusInfo)data->ToManaged(); }

    internal static void CopySystemActivityMessage(SiCRTMessageGUISystemActivity* to, SiCRTMessageGUISystemActivity* from) { *to = *from; }
    internal static SiCRTMessageGUISystemActivity* GetSystemActivityMessage(SiCRTMessageGUISystemActivity* message) { return message; }
    internal static SiSSystemActivityInfo* GetSystemActivityData(SiCRTMessageGUISystemActivity* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SiSSystemActivityInfo ToManagedSystemActivityInfo(SiSSystemActivityInfo* data) { return (VelleVan.Consts.SiSSystemActivityInfo)data->ToManaged(); }

    internal static void CopySystemStatusMessage(SiCRTMessageGUISystemStatus* to, SiCRTMessageGUISystemStatus* from) { *to = *from; }
    internal static SiCRTMessageGUISystemStatus* GetSystemStatusMessage(SiCRTMessageGUISystemStatus* message) { return message; }
    internal static SiSSystemStatusInfo* GetSystemStatusData(SiCRTMessageGUISystemStatus* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SiSSystemStatusInfo ToManagedSystemStatusInfo(SiSSystemStatusInfo* data) { return (VelleVan.Consts.SiSSystemStatusInfo)data->ToManaged(); }

    internal static void CopyUserMessage(SiCRTMessageGUIUserMessage* to, SiCRTMessageGUIUserMessage* from) { *to = *from; }
    internal static SiCRTMessageGUIUserMessage* GetUserMessage(SiCRTMessageGUIUserMessage* message) { return message; }
    internal static SiSMessageGUIUserMessageData* GetUserMessageData(SiCRTMessageGUIUserMessage* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SiSMessageGUIUserMessageData ToManagedUserMessageData(SiSMessageGUIUserMessageData* data) { return (VelleVan.Consts.SiSMessageGUIUserMessageData)data->ToManaged(); }

    internal static void CopyWindowAppearanceMessage(SiCRTMessageGUIWindowAppearance* to, SiCRTMessageGUIWindowAppearance* from) { *to = *from; }
    internal static SiCRTMessageGUIWindowAppearance* GetWindowAppearanceMessage(SiCRTMessageGUIWindowAppearance* message) { return message; }
    internal static SiSMessageGUIWindowAppearanceData* GetWindowAppearanceData(SiCRTMessageGUIWindowAppearance* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SiSMessageGUIWindowAppearanceData ToManagedWindowAppearanceData(SiSMessageGUIWindowAppearanceData* data) { return (VelleVan.Consts.SiSMessageGUIWindowAppearanceData)data->ToManaged(); }

    internal static void CopySetUIValueMessage(SiCRTMessageGUISetUIValueLevel3* to, SiCRTMessageGUISetUIValueLevel3* from) { *to = *from; }
    internal static SiCRTMessageGUISetUIValueLevel3* GetSetUIValueMessage(SiCRTMessageGUISetUIValueLevel3* message) { return message; }
    internal static SiSSetUIValueMsgData* GetSetUIValueData(SiCRTMessageGUISetUIValueLevel3* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SiSSetUIValueMsgData ToManagedSetUIValueMsgData(SiSSetUIValueMsgData* data) { return (VelleVan.Consts.SiSSetUIValueMsgData)data->ToManaged(); }

    internal static void CopyCADSetValueMessage(SiCRTMessageGUICADSetValueLevel3* to, SiCRTMessageGUICADSetValueLevel3* from) { *to = *from; }
    internal static SiCRTMessageGUICADSetValueLevel3* GetCADSetValueMessage(SiCRTMessageGUICADSetValueLevel3* message) { return message; }
    internal static SiSSetValueMsgData* GetCADSetValueData(SiCRTMessageGUICADSetValueLevel3* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SiSSetValueMsgData ToManagedSetValueMsgData(SiSSetValueMsgData* data) { return (VelleVan.Consts.SiSSetValueMsgData)data->ToManaged(); }

    internal static void CopyCADToolsMessage(SiCRTMessageGUICADToolsLevel3* to, SiCRTMessageGUICADToolsLevel3* from) { *to = *from; }
    internal static SiCRTMessageGUICADToolsLevel3* GetCADToolsMessage(SiCRTMessageGUICADToolsLevel3* message) { return message; }
    internal static SToolListMsgData* GetCADToolsData(SiCRTMessageGUICADToolsLevel3* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SToolListMsgData ToManagedToolListMsgData(SToolListMsgData* data) { return (VelleVan.Consts.SToolListMsgData)data->ToManaged(); }

    internal static void CopyCAISetValueMessage(SiCRTMessageGUICAISetValueLevel3* to, SiCRTMessageGUICAISetValueLevel3* from) { *to = *from; }
    internal static SiCRTMessageGUICAISetValueLevel3* GetCAISetValueMessage(SiCRTMessageGUICAISetValueLevel3* message) { return message; }
    internal static SCAISetValueMsgData* GetCAISetValueData(SiCRTMessageGUICAISetValueLevel3* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SCAISetValueMsgData ToManagedCAISetValueMsgData(SCAISetValueMsgData* data) { return (VelleVan.Consts.SCAISetValueMsgData)data->ToManaged(); }

    internal static void CopyCAMSetValueMessage(SiCRTMessageGUICAMSetValueLevel3* to, SiCRTMessageGUICAMSetValueLevel3* from) { *to = *from; }
    internal static SiCRTMessageGUICAMSetValueLevel3* GetCAMSetValueMessage(SiCRTMessageGUICAMSetValueLevel3* message) { return message; }
    internal static SiSCAMSetValueMsgData* GetCAMSetValueData(SiCRTMessageGUICAMSetValueLevel3* message) { return &message->m_Data; }
    internal static VelleVan.Consts.SiSCAMSetValueMsgData ToManagedCAMSetValueMsgData(SiSCAMSetValueMsgData* data) { return (VelleVan.Consts.SiSCAMSetValueMsgData)data->ToManaged(); }

    internal static void Delete(void* block, ulong size) { NativeHeap.Free(block); }
    internal static void DeletePortalChatData(void* block, uint flags) { NativeHeap.Delete(block, flags); }
    internal static void DeleteUserMessageData(void* block, uint flags) { NativeHeap.Delete(block, flags); }
    internal static void DeleteNativeKiInfo(void* block, uint flags) { NativeHeap.DeleteContainer(block, flags); }
    internal static void DestroyHelpData(void* block) { NativeHeap.Destroy(block); }
}
