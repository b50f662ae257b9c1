/*
 * Receives show-browser messages from native code and republishes them as managed
 * SiSShowBrowserInfo events. CreateProxy hands out a MsgProxy delegate bound to proxy. For each
 * native message, proxy copies the held message into it, converts its data and raises the
 * message-arrived event. Post accepts only that exact payload type.
 */
using System;
using VelleVan.Consts;

namespace VelleVan
{
    public unsafe partial class SiCAPIMessageGUIShowBrowser : SiCAPIMessageHandler<Consts.SiSShowBrowserInfo>
    {
        public override void Post(Object obj)
        {
            // Comparing with GetType means a subclass of SiSShowBrowserInfo is rejected with
            // ArgumentException rather than posted.
            if (obj.GetType() == typeof (Consts.SiSShowBrowserInfo))
            {
                Post((Consts.SiSShowBrowserInfo)obj);
            }
            else
            {
                throw new ArgumentException();
            }
        }

        public delegate void MsgProxy(SiCRTMessageGUIShowBrowser* rMessage);

        protected override Delegate CreateProxy()
        {
            return new MsgProxy(proxy);
        }

        virtual protected void proxy(SiCRTMessageGUIShowBrowser* rMessage)
        {
            try
            {
                // send new copy message
                NativeMethods.CopyMessage((SiCRTMessageGUIShowBrowser*)m_pMessage, rMessage);

                // convert unmanaged memory to managed memory
                Consts.SiSShowBrowserInfo data = NativeMethods.ToManagedShowBrowserInfo(NativeMethods.ResolveData(NativeMethods.GetMessageData(rMessage)));
                // Raise the event
                raise_MessageArrived(data);
            }
            catch (Exception e)
            {
                // Exceptions are written to debug output and handed to OnError instead of escaping
                // into the native caller.
                System.Diagnostics.Debug.WriteLine(e);
                OnError(e);
            }
        }
    }
}
