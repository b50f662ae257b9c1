/*
 * Stands in for the native data structures of the application core and the bridge (the C++ twins of
 * the managed VelleVan.Consts data types, and a few native-only blocks) that the handlers, managers
 * and marshalling holders name. Their real layouts are not in this repository; each block of the
 * stand-in holds a GCHandle of the managed value the core sends (see NativeData.cs). They are internal
 * and live in msclr.interop, where the holders that name them live, so that they never hide the
 * managed VelleVan.Consts types of the same name.
 */
using System;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    [StructLayout(LayoutKind.Sequential)]
    internal partial struct IxnoRexComCaseInfoInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct IxnoRexComChatInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct IxnoRexComCommonContext : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct IxnoRexComMaterialInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct IxnoRexComOrder : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct IxnoRexComPatientInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct IxnoRexComReceiveOrder : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct IxnoRexComRestorationElement : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct IxnoRexComRestorationElementFeatures : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct IxnoRexComRestorationInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct IxnoRexComShadeInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SCAISetValueMsgData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SCAIValueData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SMessageScanLiveViewData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SRestorationCreateData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SToolListMsgData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SWorkIndicatorMsgData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSAddDeviceInfoResponse : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSButtonInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSCAMSetValueMsgData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSCAMValueData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSConfigLanguageInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSConfigParametersCompactInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSControlDefinition : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSDMUMagazineType : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSDartboardInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSDeviceInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSDeviceTypeItem : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSDialogDeleteFileInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSDialogFirstStartInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSDialogInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSDialogPreExportInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSDialogTextDisplayInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSDialogTextInputInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSDragDropFileInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSFeatureHintInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSGUIElementRenderAreaData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSHelpBarItemInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSListTextData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageBoxData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageBoxResetInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUIBaseSenderInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUICountdownData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUICrystalLayerProgressBarData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUIDockbarMenuData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUIHelpData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUIMediaPlayerData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUIMovingLegendData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUINotificationBubbleData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUIPortalCaseInfoData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUIPortalChatData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUIPortalChatIconData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUIPortalCommonContextData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUIPortalLogoutData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUIPortalUserContextData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUIReportGeneratorData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUIShortcutActionData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUIUserMessageData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageGUIWindowAppearanceData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageWFACrystalLayerProgressBarData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageWFAHelpData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageWFALegendData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageWFAListMenuSelectedData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageWFAMediaPlayerData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageWFAMenuSelectedData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageWFANotificationBubbleData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageWFAPortalCaseInfoData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSMessageWFASelectionListData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSParameterPresetCompactInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSParameterValueCompactInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSPrinterPixelSizeItem : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSPrintingModeItem : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSRangeInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSServerStatusInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSSetUIValueMsgData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSSetValueMsgData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSShowBrowserInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSShowLiveImageParams : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSStackOrderInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSStringKeyValuePair : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSSystemActivityInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSSystemInformationManagerData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSSystemStatusInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSThumbnailResponseInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSToothSelectorItemResponseInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSUIValueData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSUsersManagementInfo : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct SiSValueData : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal partial struct UnmanagedControl : INativeManaged
    {
        internal IntPtr m_hManaged;
        public object ToManaged() { return NativeData.Target(m_hManaged); }
    }

}
