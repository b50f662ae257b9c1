/*
 * Routes message-box requests to a single GUI callback held by a process-wide singleton. Native
 * requests arrive at ConvertAndForwardRequestToGui, which converts the native message-box struct
 * into a managed SiSMessageBoxData, and managed code calls GetMessageBoxResult. Both paths go
 * through ForwardRequestToGui, which calls the stored callback. RegisterProxyCallback must have
 * stored a callback before a real result can come back. Dispose frees the callback GCHandle only
 * when it is allocated.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VelleVan.Consts;

namespace VelleVan
{

    public sealed partial class SiCAPIMessageBoxRegistryManager : IDisposable
    {
        /// <summary>
        /// Built once during type initialization, and the private constructor stops any second
        /// instance from being created.
        /// </summary>
        static readonly SiCAPIMessageBoxRegistryManager instance = new SiCAPIMessageBoxRegistryManager();

        private GCHandle m_callbackHandle;

        private MessageBoxRegistryProxyCallback m_cbProxyCallback;

        private SiCAPIMessageBoxRegistryManager()
        {
        }

        unsafe private EMessageBoxResult ConvertAndForwardRequestToGui(msclr.interop.SiSMessageBoxData* data)
        {
            // convert unmanged memory to managed memory
            Consts.SiSMessageBoxData messageBoxData = NativeMethods.ToManagedMessageBoxData(data);
            return ForwardRequestToGui(messageBoxData);
        }

        /// <summary>
        /// The callback's return value is cast to EMessageBoxResult. With no callback, -1 is cast
        /// instead, which need not match any named result and tells callers the GUI never answered.
        /// </summary>
        private EMessageBoxResult ForwardRequestToGui(Consts.SiSMessageBoxData data)
        {
            if (m_cbProxyCallback != null)
            {
                return (EMessageBoxResult) m_cbProxyCallback(data);
            }
            return (EMessageBoxResult) (-1); // indicates that no return value has been set in GUI
        }


        public static SiCAPIMessageBoxRegistryManager Instance
        {
            get { return instance; }
        }

        private void CleanupInternal()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            if (m_callbackHandle.IsAllocated == true)
                m_callbackHandle.Free();
        }

        /// <summary>
        /// Passing null changes nothing, so an earlier callback and its registration stay active.
        /// </summary>
        public void RegisterProxyCallback(MessageBoxRegistryProxyCallback proxyCallback)
        {
            if (proxyCallback != null)
            {
                m_cbProxyCallback = proxyCallback;
                RegisterCallbackWithCore();
            }
        }

        public EMessageBoxResult GetMessageBoxResult(Consts.SiSMessageBoxData data)
        {
            return ForwardRequestToGui(data);
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                Cleanup();
            }
            else
            {
                Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
