/*
 * Routes dialog requests to a single GUI callback held by a process-wide singleton. Native
 * requests enter through ConvertAndForwardRequestToGui, which turns the native dialog struct into
 * a managed SiSDialogInfo, and managed callers use GetDialogResult. Both paths end in
 * ForwardRequestToGui, which calls the registered callback or returns -1. RegisterProxyCallback
 * has to run first before any request can get a real answer. Dispose frees the callback GCHandle
 * if it was allocated.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VelleVan.Consts;

namespace VelleVan
{
    public sealed partial class SiCAPIDialogManager : IDisposable
    {
        /// <summary>
        /// Created once when the type is initialized, and the private constructor keeps every
        /// caller on this one object.
        /// </summary>
        static readonly SiCAPIDialogManager instance = new SiCAPIDialogManager();

        private GCHandle m_callbackHandle;

        private DialogProxyCallback m_cbProxyCallback;

        private SiCAPIDialogManager()
        {
        }

        unsafe private int ConvertAndForwardRequestToGui(msclr.interop.SiSDialogInfo* data)
        {
            // convert unmanged memory to managed memory
            Consts.SiSDialogInfo dialogData = NativeMethods.ToManagedDialogInfo(data);
            return ForwardRequestToGui(dialogData);
        }

        /// <summary>
        /// Without a registered callback this returns -1, so callers can tell that the GUI gave no
        /// answer.
        /// </summary>
        private int ForwardRequestToGui(Consts.SiSDialogInfo data)
        {
            if (m_cbProxyCallback != null)
            {
                return m_cbProxyCallback(data);
            }
            return -1; // indicates that no return value has been set in GUI
        }


        public static SiCAPIDialogManager Instance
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
        /// A null argument is ignored, which leaves any earlier callback and registration in place.
        /// </summary>
        public void RegisterProxyCallback(DialogProxyCallback proxyCallback)
        {
            if (proxyCallback != null)
            {
                m_cbProxyCallback = proxyCallback;
                RegisterCallbackWithCore();
            }
        }

        public int GetDialogResult(Consts.SiSDialogInfo data)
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
