/*
 * Stands in for the native message classes of the application core (SiCRTMessage*). The core creates
 * a message, fills its data block and calls the proxy a handler registered for that kind of message
 * (see SiCRTCore.cs); GUI -> core messages are posted through SiCRTCore.Post. Each message of the
 * stand-in holds only what the handlers read: its data block, or the element, flag or action value.
 * The structs are public because the handlers' public MsgProxy delegates take them.
 */
using System;
using System.Runtime.InteropServices;
using msclr.interop;

/// <summary>Common head of every native message.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageBase
{
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUICADSetValueLevel3
{
    internal SiSSetValueMsgData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUICADToolsLevel3
{
    internal SToolListMsgData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUICAISetValueLevel3
{
    internal SCAISetValueMsgData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUICAIShowLiveImageLevel3
{
    internal SiSShowLiveImageParams m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUICAMSetValueLevel3
{
    internal SiSCAMSetValueMsgData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUICAMShowDeviceInfoLevel3
{
    internal SiSDeviceInfo m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUICountdown
{
    internal SiSMessageGUICountdownData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUICrystalLayerLevel2
{
    internal SiSMessageGUICrystalLayerProgressBarData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIDialog
{
    internal SiSDialogInfo m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIDockbarMenu
{
    internal SiSMessageGUIDockbarMenuData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIFeatureHint
{
    internal SiSFeatureHintInfo m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIHelp
{
    internal SiSMessageGUIHelpData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIInsertionAxisLevel3
{
    internal SiSDartboardInfo m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIMediaPlayer
{
    internal SiSMessageGUIMediaData m_Data;

    /// <summary>Copies the data of another message into this one.</summary>
    internal unsafe void _cb_GetData(SiCRTMessageGUIMediaPlayer* rMessage)
    {
        m_Data = rMessage->m_Data;
    }

    internal unsafe SiSMessageGUIMediaData* GetData()
    {
        fixed (SiSMessageGUIMediaData* pData = &m_Data)
        {
            return pData;
        }
    }
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIMessageBoxReset
{
    internal SiSMessageBoxResetInfo m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIMovingLegend
{
    internal SiSMessageGUIMovingLegendData m_Data;

    internal SiSMessageGUIMovingLegendData GetData()
    {
        return m_Data;
    }
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUINotificationBubble
{
    internal SiSMessageGUINotificationBubbleData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIPortalCaseInfoLevel2
{
    internal SiSMessageGUIPortalCaseInfoData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIPortalChatIconLevel1
{
    internal SiSMessageGUIPortalChatIconData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIPortalChatLevel2
{
    internal SiSMessageGUIPortalChatData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIPortalCommonContextLevel2
{
    internal IxnoRexComCommonContext m_Data;

    /// <summary>Copy assignment.</summary>
    internal unsafe void vSiCRTMessageGUIPortalCommonContextLevel2(SiCRTMessageGUIPortalCommonContextLevel2* rMessage)
    {
        this = *rMessage;
    }

    internal IxnoRexComCommonContext GetData()
    {
        return m_Data;
    }
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIPortalLogoutLevel2
{
    internal SiSMessageGUIPortalLogoutData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIPortalUserContextLevel2
{
    internal SiSMessageGUIPortalUserContextData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIReportGenerator
{
    internal SiSMessageGUIReportGeneratorData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIScanLiveView
{
    internal SMessageScanLiveViewData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIServerStatus
{
    internal SiSServerStatusInfo m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUISetUIValueLevel3
{
    internal SiSSetUIValueMsgData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIShortcutAction
{
    internal SiSMessageGUIShortcutActionData m_Data;

    /// <summary>Copy assignment.</summary>
    internal unsafe void vSiCRTMessageGUIShortcutAction(SiCRTMessageGUIShortcutAction* rMessage)
    {
        this = *rMessage;
    }

    internal SiSMessageGUIShortcutActionData GetData()
    {
        return m_Data;
    }
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIShowBrowser
{
    internal SiSShowBrowserInfo m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIShowMagazinInputLevel3
{
    internal SiSDMUMagazineType m_Data;

    /// <summary>Copy assignment.</summary>
    internal unsafe void vSiCRTMessageGUIShowMagazinInputLevel3(SiCRTMessageGUIShowMagazinInputLevel3* rMessage)
    {
        this = *rMessage;
    }

    internal SiSDMUMagazineType GetData()
    {
        return m_Data;
    }
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIStackShowDetailsLevel2
{
    internal SiSStackOrderInfo m_Data;

    /// <summary>Copy assignment.</summary>
    internal unsafe void vSiCRTMessageGUIStackShowDetailsLevel2(SiCRTMessageGUIStackShowDetailsLevel2* rMessage)
    {
        this = *rMessage;
    }

    internal SiSStackOrderInfo GetData()
    {
        return m_Data;
    }
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUISystemActivity
{
    internal SiSSystemActivityInfo m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUISystemStatus
{
    internal SiSSystemStatusInfo m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIUserMessage
{
    internal SiSMessageGUIUserMessageData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIUsersManagement
{
    internal SiSUsersManagementInfo m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIWindowAppearance
{
    internal SiSMessageGUIWindowAppearanceData m_Data;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIPortalReceiveOrderLevel2
{
    internal IxnoRexComReceiveOrder m_cOrder;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIEnableWindowMarginLevel3
{
    internal long m_eElement;
    internal byte m_bEnableWindow;
}

[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageGUIEnableWindowRestorationLevel3
{
    internal long m_eElement;
    internal byte m_bEnableWindow;
}

/// <summary>GUI -> core message carrying a workflow action.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageWorkflowActionStackCollectLevel2
{
    internal int m_eAction;

    internal int _cb_GetAction()
    {
        return m_eAction;
    }

    internal void _cb_SetAction(int eAction)
    {
        m_eAction = eAction;
    }

    /// <summary>Hands the message to the core.</summary>
    internal unsafe void _cb_Post()
    {
        fixed (SiCRTMessageWorkflowActionStackCollectLevel2* pMessage = &this)
        {
            SiCRTCore.Post(pMessage);
        }
    }
}

/// <summary>GUI -> core message carrying a workflow action.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct SiCRTMessageWorkflowActionLevel1
{
    internal int m_eAction;

    internal int _cb_GetAction()
    {
        return m_eAction;
    }

    internal void _cb_SetAction(int eAction)
    {
        m_eAction = eAction;
    }

    /// <summary>Hands the message to the core.</summary>
    internal unsafe void _cb_Post()
    {
        fixed (SiCRTMessageWorkflowActionLevel1* pMessage = &this)
        {
            SiCRTCore.Post(pMessage);
        }
    }
}
