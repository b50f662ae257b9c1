/*
 * Bridges native GUI messages into managed events. Each handler class derives from
 * SiCAPIMessageHandler<T> for one managed payload type and declares a MsgProxy delegate that takes
 * a pointer to its native message. CreateProxy returns that delegate bound to the class's proxy
 * method. When proxy runs, it first copies the incoming message into the handler's m_pMessage,
 * then walks rMessage to its data block, converts that block to T through NativeConvert and
 * delivers the result. Exceptions go to debug output and to OnError and are not rethrown. Two
 * handlers also accept untyped Post calls and check the payload type first.
 */
using System;
using System.Diagnostics;

namespace VelleVan
{
    using VelleVan.Consts;

    /// <summary>
	/// SiCAPIMessageGUIPortalChatLevel2
	/// </summary>
    public class SiCAPIMessageGUIPortalChatLevel2 : SiCAPIMessageHandler<SiSMessageGUIPortalChatData>
    {
        /// <summary>Message delegate <seealso cref="MsgProxy(SiCRTMessageGUIPortalChatLevel2*)"></seealso> </summary>
        public unsafe delegate void MsgProxy(SiCRTMessageGUIPortalChatLevel2* rMessage);

        /// <returns>Always instance of <see cref="MsgProxy"/></returns>
        protected override unsafe Delegate CreateProxy()
        {
            // Because proxy is virtual, the delegate dispatches to any subclass override of it.
            return new MsgProxy(proxy);
        }
        /// <summary>Proxy that handles to message. </summary>
        /// <param name="rMessage"> Proxed message</param>

        protected virtual unsafe void proxy(SiCRTMessageGUIPortalChatLevel2* rMessage)
        {
            // Copy, conversion and delivery share one try, so a throw at any step skips the steps
            // after it and goes to OnError.
            try
            {
		    // conversion for in/out and native parameters
	            NativeConvert.CopyPortalChatMessage((SiCRTMessageGUIPortalChatLevel2*)m_pMessage, rMessage);
	            // Reads from rMessage, not from the copy in m_pMessage. GetPortalChatMessage
	            // yields the message, GetPortalChatData yields its data, and
	            // ToManagedPortalChatData builds the managed payload.
	            SiSMessageGUIPortalChatData kData = NativeConvert.ToManagedPortalChatData(NativeConvert.GetPortalChatData(NativeConvert.GetPortalChatMessage(rMessage)));
	            // Reached only when the copy and the conversion did not throw.
	            raise_MessageArrived(kData);
            }
            catch (Exception ex)
            {
                // Debug.WriteLine is compiled only when DEBUG is defined, so OnError is the report
                // path in every build.
                System.Diagnostics.Debug.WriteLine(ex);
                // After OnError returns, proxy returns normally to its caller and the exception is
                // dropped.
                OnError(ex);
            }
        }

    }

    /// <summary>
    /// SiCAPIMessageGUIHelp
    /// </summary>
    public class SiCAPIMessageGUIHelp : SiCAPIMessageHandler<SiSMessageGUIHelpData>
    {
        /// <summary>Message delegate</summary>
        public unsafe delegate void MsgProxy(SiCRTMessageGUIHelp* rMessage);

        /// <returns>Always instance of <see cref="MsgProxy"/></returns>
        protected override unsafe Delegate CreateProxy()
        {
            // Returns a new MsgProxy on each call, bound to this instance's proxy.
            return new MsgProxy(proxy);
        }

        /// <summary>Proxy that handles to message. </summary>
        /// <param name="rMessage"> Proxed message</param>
        protected virtual unsafe void proxy(SiCRTMessageGUIHelp* rMessage)
        {
            try
            {
                // The incoming message is copied into m_pMessage before anything is read, the same
                // order each proxy in this file follows.
                NativeConvert.CopyHelpMessage((SiCRTMessageGUIHelp*)m_pMessage, rMessage);
                // Help data goes from message to data to ToManagedHelpData; a throw from any of
                // these three calls skips the raise below.
                SiSMessageGUIHelpData kData = NativeConvert.ToManagedHelpData(NativeConvert.GetHelpData(NativeConvert.GetHelpMessage(rMessage)));
                // Subscribers receive the SiSMessageGUIHelpData built from the native help data.
                raise_MessageArrived(kData);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                // OnError receives the original exception object.
                OnError(ex);
            }
        }
    }

    /// <summary>
    /// SiCAPIMessageGUIInsertionAxisLevel3
    /// </summary>
    public class SiCAPIMessageGUIInsertionAxisLevel3 : SiCAPIMessageHandler<SiSDartboardInfo>
    {
        /// <summary>Message delegate</summary>
        public unsafe delegate void MsgProxy(SiCRTMessageGUIInsertionAxisLevel3* rMessage);

        /// <returns>Always instance of <see cref="MsgProxy"/></returns>
        protected override unsafe Delegate CreateProxy()
        {
            // Binds this instance's virtual proxy, so an override in a subclass is what the
            // delegate calls.
            return new MsgProxy(proxy);
        }

        /// <summary>Proxy that handles to message. </summary>
        /// <param name="rMessage"> Proxed message</param>
        protected virtual unsafe void proxy(SiCRTMessageGUIInsertionAxisLevel3* rMessage)
        {
            try
            {
                // Copies the insertion-axis message into m_pMessage first.
                NativeConvert.CopyInsertionAxisMessage((SiCRTMessageGUIInsertionAxisLevel3*)m_pMessage, rMessage);
                // The insertion-axis data comes out as SiSDartboardInfo, the type whose
                // constructor sets -1000.0 defaults, through ToManagedDartboardInfo.
                SiSDartboardInfo kData = NativeConvert.ToManagedDartboardInfo(NativeConvert.GetInsertionAxisData(NativeConvert.GetInsertionAxisMessage(rMessage)));
                // Delivered only if all three conversion calls returned without throwing.
                raise_MessageArrived(kData);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                // Errors are reported here and not rethrown, so a native caller of the delegate
                // never sees them.
                OnError(ex);
            }
        }
    }

    /// <summary>
    /// SiCAPIMessageGUIPortalUserContextLevel2
    /// </summary>
    public class SiCAPIMessageGUIPortalUserContextLevel2 : SiCAPIMessageHandler<SiSMessageGUIPortalUserContextData>
    {
        /// <summary>Message delegate</summary>
        public unsafe delegate void MsgProxy(SiCRTMessageGUIPortalUserContextLevel2* rMessage);

        /// <returns>Always instance of <see cref="MsgProxy"/></returns>
        protected override unsafe Delegate CreateProxy()
        {
            // Same binding as the other handlers: a fresh MsgProxy over proxy.
            return new MsgProxy(proxy);
        }

        /// <summary>Proxy that handles to message. </summary>
        /// <param name="rMessage"> Proxed message</param>
        protected virtual unsafe void proxy(SiCRTMessageGUIPortalUserContextLevel2* rMessage)
        {
            try
            {
                // Copies the user-context message into m_pMessage before conversion.
                NativeConvert.CopyPortalUserContextMessage((SiCRTMessageGUIPortalUserContextLevel2*)m_pMessage, rMessage);
                // Unlike the other handlers, the result is delivered by casting the delegate from
                // GetDelegate to MsgDelegate and invoking it directly, not through
                // raise_MessageArrived. A failed cast or a throw from that call is caught below
                // like a conversion error.
                SiSMessageGUIPortalUserContextData kData = NativeConvert.ToManagedPortalUserContextData(NativeConvert.GetPortalUserContextData(NativeConvert.GetPortalUserContextMessage(rMessage)));
                ((MsgDelegate)GetDelegate())(kData);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                // Any failure of conversion or delivery ends here.
                OnError(ex);
            }
        }
    }

    /// <summary>
    /// SiCAPIMessageGUIPortalLogoutLevel2
    /// </summary>
    public class SiCAPIMessageGUIPortalLogoutLevel2 : SiCAPIMessageHandler<SiSMessageGUIPortalLogoutData>
    {
        /// <summary>Message delegate</summary>
        public unsafe delegate void MsgProxy(SiCRTMessageGUIPortalLogoutLevel2* rMessage);

        /// <returns>Always instance of <see cref="MsgProxy"/></returns>
        protected override unsafe Delegate CreateProxy()
        {
            // Returns a new MsgProxy bound to proxy.
            return new MsgProxy(proxy);
        }

        /// <summary>Proxy that handles to message. </summary>
        /// <param name="rMessage"> Proxed message</param>
        protected virtual unsafe void proxy(SiCRTMessageGUIPortalLogoutLevel2* rMessage)
        {
            try
            {
                // The logout message is copied into m_pMessage first, in line with the other
                // handlers.
                NativeConvert.CopyPortalLogoutMessage((SiCRTMessageGUIPortalLogoutLevel2*)m_pMessage, rMessage);
                // Converted by ToManagedPortalLogoutData from the data reached through
                // GetPortalLogoutMessage and GetPortalLogoutData.
                SiSMessageGUIPortalLogoutData kData = NativeConvert.ToManagedPortalLogoutData(NativeConvert.GetPortalLogoutData(NativeConvert.GetPortalLogoutMessage(rMessage)));
                // Subscribers get the SiSMessageGUIPortalLogoutData only when no earlier step
                // threw.
                raise_MessageArrived(kData);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                // Reports the failure and lets proxy return normally.
                OnError(ex);
            }
        }
    }

    /// <summary>
    /// SiCAPIMessageGUIServerStatus
    /// </summary>
    public class SiCAPIMessageGUIServerStatus : SiCAPIMessageHandler<SiSServerStatusInfo>
    {
        /// <summary>Message delegate</summary>
        public unsafe delegate void MsgProxy(SiCRTMessageGUIServerStatus* rMessage);

        /// <returns>Always instance of <see cref="MsgProxy"/></returns>
        protected override unsafe Delegate CreateProxy()
        {
            // Returns a new MsgProxy bound to proxy.
            return new MsgProxy(proxy);
        }

        /// <summary>Proxy that handles to message. </summary>
        /// <param name="rMessage"> Proxed message</param>
        protected virtual unsafe void proxy(SiCRTMessageGUIServerStatus* rMessage)
        {
            try
            {
                // The server-status message is copied into m_pMessage before it is read.
                NativeConvert.CopyServerStatusMessage((SiCRTMessageGUIServerStatus*)m_pMessage, rMessage);
                // ToManagedServerStatusInfo produces the SiSServerStatusInfo payload from the
                // native status data.
                SiSServerStatusInfo kData = NativeConvert.ToManagedServerStatusInfo(NativeConvert.GetServerStatusData(NativeConvert.GetServerStatusMessage(rMessage)));
                // Reached only after a successful copy and conversion.
                raise_MessageArrived(kData);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                // Failures are handed to OnError and not rethrown.
                OnError(ex);
            }
        }
    }

    /// <summary>
    /// SiCAPIMessageGUIReportGenerator
    /// </summary>
    public partial class SiCAPIMessageGUIReportGenerator : SiCAPIMessageHandler<SiSMessageGUIReportGeneratorData>
    {
        /// <summary>Message delegate</summary>
        public unsafe delegate void MsgProxy(SiCRTMessageGUIReportGenerator* rMessage);

        /// <summary>Posts the given object, which has to be report generator data.</summary>
        public override void Post(object obj)
        {
            // The comparison is on the exact type, so a subclass of
            // SiSMessageGUIReportGeneratorData is rejected. A null obj throws
            // NullReferenceException from GetType before any comparison.
            if (obj.GetType() == typeof(SiSMessageGUIReportGeneratorData))
            {
                // Forwards the value, cast to the payload type, to Post.
                Post((SiSMessageGUIReportGeneratorData)obj);
            }
            else
            {
                // Any other type gets an ArgumentException with no message or parameter name.
                throw new ArgumentException();
            }
        }

        /// <returns>Always instance of <see cref="MsgProxy"/></returns>
        protected override unsafe Delegate CreateProxy()
        {
            // Returns a new MsgProxy bound to proxy.
            return new MsgProxy(proxy);
        }

        /// <summary>Proxy that handles to message. </summary>
        /// <param name="rMessage"> Proxed message</param>
        protected virtual unsafe void proxy(SiCRTMessageGUIReportGenerator* rMessage)
        {
            try
            {
                // The report message is copied into m_pMessage first.
                NativeConvert.CopyReportGeneratorMessage((SiCRTMessageGUIReportGenerator*)m_pMessage, rMessage);
                // The native report data becomes SiSMessageGUIReportGeneratorData, whose ToString
                // shows only the JSON text.
                SiSMessageGUIReportGeneratorData kData = NativeConvert.ToManagedReportGeneratorData(NativeConvert.GetReportGeneratorData(NativeConvert.GetReportGeneratorMessage(rMessage)));
                // Delivered only when the copy and the conversion did not throw.
                raise_MessageArrived(kData);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                // Errors stop here and are not passed back to the caller of proxy.
                OnError(ex);
            }
        }
    }

    /// <summary>
    /// SiCAPIMessageGUIScanLiveView
    /// </summary>
    public class SiCAPIMessageGUIScanLiveView : SiCAPIMessageHandler<SMessageScanLiveViewData>
    {
        /// <summary>Message delegate</summary>
        public unsafe delegate void MsgProxy(SiCRTMessageGUIScanLiveView* rMessage);

        /// <returns>Always instance of <see cref="MsgProxy"/></returns>
        protected override unsafe Delegate CreateProxy()
        {
            // Returns a new MsgProxy bound to proxy.
            return new MsgProxy(proxy);
        }

        /// <summary>Proxy that handles to message. </summary>
        /// <param name="rMessage"> Proxed message</param>
        protected virtual unsafe void proxy(SiCRTMessageGUIScanLiveView* rMessage)
        {
            try
            {
                // The live-view message is copied into m_pMessage before conversion.
                NativeConvert.CopyScanLiveViewMessage((SiCRTMessageGUIScanLiveView*)m_pMessage, rMessage);
                // The payload type is SMessageScanLiveViewData, produced by
                // ToManagedScanLiveViewData.
                SMessageScanLiveViewData kData = NativeConvert.ToManagedScanLiveViewData(NativeConvert.GetScanLiveViewData(NativeConvert.GetScanLiveViewMessage(rMessage)));
                // Reached only if all conversion steps succeeded.
                raise_MessageArrived(kData);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                // Reported through OnError; proxy then returns normally.
                OnError(ex);
            }
        }
    }

    /// <summary>
    /// SiCAPIMessageGUISetUIValueLevel3
    /// </summary>
    public partial class SiCAPIMessageGUISetUIValueLevel3 : SiCAPIMessageHandler<SiSSetUIValueMsgData>
    {
        /// <summary>Message delegate</summary>
        public unsafe delegate void MsgProxy(SiCRTMessageGUISetUIValueLevel3* rMessage);

        /// <returns>Always instance of <see cref="MsgProxy"/></returns>
        protected override unsafe Delegate CreateProxy()
        {
            // Returns a new MsgProxy on each call, bound to this instance's proxy.
            return new MsgProxy(proxy);
        }
    }

    /// <summary>
    /// SiCAPIMessageGUISystemActivity
    /// </summary>
    public class SiCAPIMessageGUISystemActivity : SiCAPIMessageHandler<SiSSystemActivityInfo>
    {
        /// <summary>Message delegate</summary>
        public unsafe delegate void MsgProxy(SiCRTMessageGUISystemActivity* rMessage);

        /// <returns>Always instance of <see cref="MsgProxy"/></returns>
        protected override unsafe Delegate CreateProxy()
        {
            // Returns a new MsgProxy bound to proxy.
            return new MsgProxy(proxy);
        }

        /// <summary>Proxy that handles to message. </summary>
        /// <param name="rMessage"> Proxed message</param>
        protected virtual unsafe void proxy(SiCRTMessageGUISystemActivity* rMessage)
        {
            try
            {
                // The system-activity message is copied into m_pMessage first.
                NativeConvert.CopySystemActivityMessage((SiCRTMessageGUISystemActivity*)m_pMessage, rMessage);
                // ToManagedSystemActivityInfo builds the SiSSystemActivityInfo payload from the
                // native activity data.
                SiSSystemActivityInfo kData = NativeConvert.ToManagedSystemActivityInfo(NativeConvert.GetSystemActivityData(NativeConvert.GetSystemActivityMessage(rMessage)));
                // Delivered only after a successful copy and conversion.
                raise_MessageArrived(kData);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                // Failures go to OnError and are not rethrown.
                OnError(ex);
            }
        }
    }

    /// <summary>
    /// SiCAPIMessageGUISystemStatus
    /// </summary>
    public class SiCAPIMessageGUISystemStatus : SiCAPIMessageHandler<SiSSystemStatusInfo>
    {
        /// <summary>Message delegate</summary>
        public unsafe delegate void MsgProxy(SiCRTMessageGUISystemStatus* rMessage);

        /// <returns>Always instance of <see cref="MsgProxy"/></returns>
        protected override unsafe Delegate CreateProxy()
        {
            // Returns a new MsgProxy bound to proxy.
            return new MsgProxy(proxy);
        }

        /// <summary>Proxy that handles to message. </summary>
        /// <param name="rMessage"> Proxed message</param>
        protected virtual unsafe void proxy(SiCRTMessageGUISystemStatus* rMessage)
        {
            try
            {
                // The system-status message is copied into m_pMessage before it is read.
                NativeConvert.CopySystemStatusMessage((SiCRTMessageGUISystemStatus*)m_pMessage, rMessage);
                // ToManagedSystemStatusInfo builds the SiSSystemStatusInfo payload.
                SiSSystemStatusInfo kData = NativeConvert.ToManagedSystemStatusInfo(NativeConvert.GetSystemStatusData(NativeConvert.GetSystemStatusMessage(rMessage)));
                // Reached only if the copy and the conversion did not throw.
                raise_MessageArrived(kData);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                // Reports the error; proxy returns normally afterwards.
                OnError(ex);
            }
        }
    }

    /// <summary>
    /// SiCAPIMessageGUIUserMessage
    /// </summary>
    public class SiCAPIMessageGUIUserMessage : SiCAPIMessageHandler<SiSMessageGUIUserMessageData>
    {
        /// <summary>Message delegate</summary>
        public unsafe delegate void MsgProxy(SiCRTMessageGUIUserMessage* rMessage);

        /// <returns>Always instance of <see cref="MsgProxy"/></returns>
        protected override unsafe Delegate CreateProxy()
        {
            // Returns a new MsgProxy bound to proxy.
            return new MsgProxy(proxy);
        }

        /// <summary>Proxy that handles to message. </summary>
        /// <param name="rMessage"> Proxed message</param>
        protected virtual unsafe void proxy(SiCRTMessageGUIUserMessage* rMessage)
        {
            try
            {
                // The user message is copied into m_pMessage before conversion.
                NativeConvert.CopyUserMessage((SiCRTMessageGUIUserMessage*)m_pMessage, rMessage);
                // Note the accessor names here: GetUserMessage, then GetUserMessageData, then
                // ToManagedUserMessageData.
                SiSMessageGUIUserMessageData kData = NativeConvert.ToManagedUserMessageData(NativeConvert.GetUserMessageData(NativeConvert.GetUserMessage(rMessage)));
                // Subscribers receive the SiSMessageGUIUserMessageData only when no step threw.
                raise_MessageArrived(kData);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                // Errors end here and are not rethrown.
                OnError(ex);
            }
        }
    }

    /// <summary>
    /// SiCAPIMessageGUIWindowAppearance
    /// </summary>
    public partial class SiCAPIMessageGUIWindowAppearance : SiCAPIMessageHandler<SiSMessageGUIWindowAppearanceData>
    {
        /// <summary>Message delegate</summary>
        public unsafe delegate void MsgProxy(SiCRTMessageGUIWindowAppearance* rMessage);

        /// <summary>Posts the given object, which has to be window appearance data.</summary>
        public override void Post(object obj)
        {
            // Exact type match only, so subclasses are rejected, and a null obj throws
            // NullReferenceException from GetType.
            if (obj.GetType() == typeof(SiSMessageGUIWindowAppearanceData))
            {
                Post((SiSMessageGUIWindowAppearanceData)obj);
            }
            else
            {
                // Any other type gets an ArgumentException with no message.
                throw new ArgumentException();
            }
        }

        /// <returns>Always instance of <see cref="MsgProxy"/></returns>
        protected override unsafe Delegate CreateProxy()
        {
            // Returns a new MsgProxy bound to proxy.
            return new MsgProxy(proxy);
        }

        /// <summary>Proxy that handles to message. </summary>
        /// <param name="rMessage"> Proxed message</param>
        protected virtual unsafe void proxy(SiCRTMessageGUIWindowAppearance* rMessage)
        {
            try
            {
                // The window-appearance message is copied into m_pMessage before it is read.
                NativeConvert.CopyWindowAppearanceMessage((SiCRTMessageGUIWindowAppearance*)m_pMessage, rMessage);
                // ToManagedWindowAppearanceData yields the nullable background flag and the hex
                // color.
                SiSMessageGUIWindowAppearanceData kData = NativeConvert.ToManagedWindowAppearanceData(NativeConvert.GetWindowAppearanceData(NativeConvert.GetWindowAppearanceMessage(rMessage)));
                // Delivered only after a successful copy and conversion.
                raise_MessageArrived(kData);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                // Reports the failure through OnError without rethrowing.
                OnError(ex);
            }
        }
    }
}
