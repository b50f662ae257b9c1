/*
 * Owns native GUI data blocks for interop. Each handle class holds one native pointer, toPtr, and
 * a marshal_context, and cleans them up with the standard dispose pattern. Dispose() runs
 * Dispose(true), which releases the native block and then, in a finally, disposes the context; it
 * then suppresses finalization. If Dispose is never called, the finalizer runs Dispose(false),
 * which releases only the native block, because the managed context may already have been
 * finalized. The ReleaseNative methods clear toPtr after freeing, so a repeated call does nothing.
 */
using System;

namespace msclr.interop
{
    internal partial class PortalComChatInfoHandle : context_node_base, IDisposable
    {
        private unsafe IxnoRexComChatInfo* toPtr;
        /// <summary>
        /// Readonly, so the context stays the same for the handle's lifetime; it is disposed only
        /// on the explicit Dispose path.
        /// </summary>
        private readonly marshal_context context;

        /// <summary>
        /// Runs only if Dispose() was not called, because Dispose() suppresses finalization.
        /// </summary>
        ~PortalComChatInfoHandle()
        {
            Dispose(false);
        }

        /// <summary>
        /// disposing is true when called from Dispose() and false when called from the finalizer;
        /// only the true branch touches the managed context.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The try/finally disposes the context even if freeing the native block throws;
                // that exception still propagates after the finally.
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    context.Dispose();
                }
            }
            else
            {
                // On the finalizer path the context may already be finalized, so only the native
                // block is released.
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Runs after cleanup so the finalizer cannot release again. If Dispose(true) throws,
            // this line is skipped and the finalizer stays registered.
            GC.SuppressFinalize(this);
        }
    }

    internal class PortalChatDataHandle : context_node_base, IDisposable
    {
        /// <summary>
        /// The native chat data owned by this handle; null means nothing is left to free.
        /// </summary>
        private unsafe SiSMessageGUIPortalChatData* toPtr;
        private readonly marshal_context context;

        ~PortalChatDataHandle()
        {
            Dispose(false);
        }

        /// <summary>
        /// Copies toPtr to a local, frees it when it is not null, then nulls the field, so a second
        /// Dispose finds null and does nothing.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            SiSMessageGUIPortalChatData* data = toPtr;
            if (data != null)
            {
                // Chat data is freed with its own deleter, DeletePortalChatData, and 1u, not with
                // the generic Delete used by several other handles.
                NativeConvert.DeletePortalChatData(data, 1u);
                // Cleared only after the delete returns; if DeletePortalChatData throws, toPtr
                // still holds the pointer.
                toPtr = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    // The context is disposed whether or not the chat data release succeeded.
                    context.Dispose();
                }
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class HelpBarItemInfoHandle : context_node_base, IDisposable
    {
        /// <summary>
        /// Freed through the generic Delete in ReleaseNative below.
        /// </summary>
        private unsafe SiSHelpBarItemInfo* toPtr;
        private readonly marshal_context context;

        ~HelpBarItemInfoHandle()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            SiSHelpBarItemInfo* data = toPtr;
            if (data != null)
            {
                // Generic Delete with 28ul as its second argument; each handle that uses Delete
                // passes its own constant.
                NativeConvert.Delete(data, 28ul);
                // Nulling the field makes a later call skip the delete.
                toPtr = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    context.Dispose();
                }
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class KiInfoHandle : context_node_base, IDisposable
    {
        /// <summary>
        /// Freed through DeleteNativeKiInfo, not the generic Delete.
        /// </summary>
        private unsafe NativeKiInfo* toPtr;
        private readonly marshal_context context;

        ~KiInfoHandle()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            NativeKiInfo* data = toPtr;
            if (data != null)
            {
                // DeleteNativeKiInfo is called with 1u, the same call shape as the chat and
                // user-message deleters.
                NativeConvert.DeleteNativeKiInfo(data, 1u);
                // Cleared so a repeat release does not delete the block again.
                toPtr = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    context.Dispose();
                }
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class HelpDataHandle : context_node_base, IDisposable
    {
        private unsafe SiSMessageGUIHelpData* toPtr;
        private readonly marshal_context context;

        ~HelpDataHandle()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            SiSMessageGUIHelpData* data = toPtr;
            if (data != null)
            {
                // Help data is released in two steps: DestroyHelpData on the structure first, then
                // Delete with 120ul. This is the only ReleaseNative here that calls both.
                NativeConvert.DestroyHelpData(data);
                NativeConvert.Delete(data, 120ul);
                // Cleared only after both calls return; a throw in either one leaves toPtr set.
                toPtr = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    context.Dispose();
                }
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class DartboardInfoHandle : context_node_base, IDisposable
    {
        private unsafe SiSDartboardInfo* toPtr;
        private readonly marshal_context context;

        ~DartboardInfoHandle()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            SiSDartboardInfo* data = toPtr;
            if (data != null)
            {
                // Generic Delete with 56ul; no destroy step runs before it, unlike HelpDataHandle.
                NativeConvert.Delete(data, 56ul);
                // A second Dispose finds null and skips the delete.
                toPtr = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    context.Dispose();
                }
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal partial class PortalUserContextDataHandle : context_node_base, IDisposable
    {
        /// <summary>
        /// Released through this class's ReleaseNative, which Dispose(bool) calls on both the
        /// disposing and the finalizer paths.
        /// </summary>
        private unsafe SiSMessageGUIPortalUserContextData* toPtr;
        private readonly marshal_context context;

        ~PortalUserContextDataHandle()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    // As in every handle here, the context is disposed after ReleaseNative even
                    // when it throws.
                    context.Dispose();
                }
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal partial class PortalLogoutDataHandle : context_node_base, IDisposable
    {
        /// <summary>
        /// Released through this class's ReleaseNative on both dispose paths.
        /// </summary>
        private unsafe SiSMessageGUIPortalLogoutData* toPtr;
        private readonly marshal_context context;

        ~PortalLogoutDataHandle()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    // Context disposal sits in the finally, so it runs even if the native release
                    // fails.
                    context.Dispose();
                }
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal partial class ServerStatusInfoHandle : context_node_base, IDisposable
    {
        /// <summary>
        /// Released through this class's ReleaseNative on both dispose paths.
        /// </summary>
        private unsafe SiSServerStatusInfo* toPtr;
        private readonly marshal_context context;

        ~ServerStatusInfoHandle()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    context.Dispose();
                }
            }
            else
            {
                // The finalizer path leaves the context untouched.
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal partial class ReportGeneratorDataHandle : context_node_base, IDisposable
    {
        /// <summary>
        /// Released through this class's ReleaseNative on both dispose paths.
        /// </summary>
        private unsafe SiSMessageGUIReportGeneratorData* toPtr;
        private readonly marshal_context context;

        ~ReportGeneratorDataHandle()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    // The context is disposed even if releasing the report data throws.
                    context.Dispose();
                }
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal partial class RangeInfoHandle : context_node_base, IDisposable
    {
        /// <summary>
        /// Released through this class's ReleaseNative on both dispose paths.
        /// </summary>
        private unsafe SiSRangeInfo* toPtr;
        private readonly marshal_context context;

        ~RangeInfoHandle()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    context.Dispose();
                }
            }
            else
            {
                // Only the native block is released from the finalizer.
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class ScanLiveViewDataHandle : context_node_base, IDisposable
    {
        /// <summary>
        /// Freed through the generic Delete in ReleaseNative below.
        /// </summary>
        private unsafe SMessageScanLiveViewData* toPtr;
        private readonly marshal_context context;

        ~ScanLiveViewDataHandle()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            SMessageScanLiveViewData* data = toPtr;
            if (data != null)
            {
                // Generic Delete with 44ul as its second argument.
                NativeConvert.Delete(data, 44ul);
                // Cleared so a repeat call does not delete the same block again.
                toPtr = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    context.Dispose();
                }
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal partial class UIValueDataHandle : context_node_base, IDisposable
    {
        /// <summary>
        /// Released through this class's ReleaseNative on both dispose paths.
        /// </summary>
        private unsafe SiSUIValueData* toPtr;
        private readonly marshal_context context;

        ~UIValueDataHandle()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    // The context is disposed even if the native release throws.
                    context.Dispose();
                }
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal partial class SystemActivityInfoHandle : context_node_base, IDisposable
    {
        /// <summary>
        /// Released through this class's ReleaseNative on both dispose paths.
        /// </summary>
        private unsafe SiSSystemActivityInfo* toPtr;
        private readonly marshal_context context;

        ~SystemActivityInfoHandle()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    context.Dispose();
                }
            }
            else
            {
                // The finalizer path leaves the context untouched.
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class SystemStatusInfoHandle : context_node_base, IDisposable
    {
        private unsafe SiSSystemStatusInfo* toPtr;
        private readonly marshal_context context;

        ~SystemStatusInfoHandle()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            SiSSystemStatusInfo* data = toPtr;
            if (data != null)
            {
                // Generic Delete with 32ul as its second argument.
                NativeConvert.Delete(data, 32ul);
                // Cleared so a repeat call skips the delete.
                toPtr = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    context.Dispose();
                }
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class UserMessageDataHandle : context_node_base, IDisposable
    {
        /// <summary>
        /// Freed through its own deleter, DeleteUserMessageData, not the generic Delete.
        /// </summary>
        private unsafe SiSMessageGUIUserMessageData* toPtr;
        private readonly marshal_context context;

        ~UserMessageDataHandle()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            SiSMessageGUIUserMessageData* data = toPtr;
            if (data != null)
            {
                // Called with 1u, the same call shape as the chat and KiInfo deleters.
                NativeConvert.DeleteUserMessageData(data, 1u);
                // Cleared only after the delete returns.
                toPtr = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    context.Dispose();
                }
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal partial class WindowAppearanceDataHandle : context_node_base, IDisposable
    {
        /// <summary>
        /// Released through this class's ReleaseNative on both dispose paths.
        /// </summary>
        private unsafe SiSMessageGUIWindowAppearanceData* toPtr;
        private readonly marshal_context context;

        ~WindowAppearanceDataHandle()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    context.Dispose();
                }
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppresses the finalizer after a completed explicit dispose, so the native block is
            // not released twice.
            GC.SuppressFinalize(this);
        }
    }
}
