/*
 * Holders that each own one native pointer, toPtr, together with a marshal_context, and free them
 * through the standard dispose pattern. Dispose() runs Dispose(true), which releases the native
 * pointer through ReleaseNative, disposes the context in a finally block, and then suppresses
 * finalization. The finalizer runs Dispose(false), which releases only the native pointer. Each
 * ReleaseNative defined here checks for null, frees through NativeMethods and resets toPtr to
 * null, so a second release does nothing. The holders differ in pointer type and in how memory is
 * freed: a Destroy call followed by Delete, a single Delete, or a type-specific Delete* call.
 */
using System;

namespace msclr.interop
{
    /// <summary>
    /// Owns an IxnoRexComCommonContext pointer; its release is the only one here that calls
    /// DestroyNativeValueHolder before Delete.
    /// </summary>
    internal class PortalComContextHolder : context_node_base, IDisposable
    {
        /// <summary>
        /// Null means there is nothing to free; ReleaseNative sets it back to null after freeing.
        /// </summary>
        private unsafe IxnoRexComCommonContext* toPtr;
        /// <summary>
        /// Disposed only on the explicit Dispose path, never from the finalizer.
        /// </summary>
        private readonly marshal_context context;

        private unsafe void ReleaseNative()
        {
            // Read once into a local; the null check and both calls below use that value.
            IxnoRexComCommonContext* native = toPtr;
            if (native != null)
            {
                // The pointer is cast to ATL.NativeValueHolder* for this call, then passed uncast
                // to Delete. Keep this before Delete so the destroy step receives the pointer
                // while it is still allocated.
                NativeMethods.DestroyNativeValueHolder((ATL.NativeValueHolder*)native);
                NativeMethods.Delete(native, 16ul);
                // Setting this to null makes a second ReleaseNative call, from a repeated Dispose,
                // do nothing instead of freeing again.
                toPtr = null;
            }
        }

        /// <summary>
        /// disposing is true only when called from Dispose(). False means the finalizer is running,
        /// and other managed objects, including context, may already be finalized, so only native
        /// memory is touched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The try/finally disposes context even when ReleaseNative throws; the exception
                // still propagates after the finally block runs.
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
            // Reached only if Dispose(true) returns normally. If it throws, this line is skipped
            // and the finalizer stays registered.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only if Dispose() was never completed; it frees native memory without touching
        /// context.
        /// </summary>
        ~PortalComContextHolder()
        {
            Dispose(false);
        }
    }

    internal partial class PortalCommonContextDataHolder : context_node_base, IDisposable
    {
        /// <summary>
        /// Native SiSMessageGUIPortalCommonContextData pointer, released through ReleaseNative on
        /// both dispose paths.
        /// </summary>
        private unsafe SiSMessageGUIPortalCommonContextData* toPtr;
        private readonly marshal_context context;

        /// <summary>
        /// Same order as the other holders: native release first, then the context in finally; the
        /// finalizer path does only the native release.
        /// </summary>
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

        ~PortalCommonContextDataHolder()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Owns a SiSMessageGUIShortcutActionData pointer, freed by a single Delete call with no
    /// destroy step before it.
    /// </summary>
    internal class ShortcutActionDataHolder : context_node_base, IDisposable
    {
        private unsafe SiSMessageGUIShortcutActionData* toPtr;
        private readonly marshal_context context;

        private unsafe void ReleaseNative()
        {
            SiSMessageGUIShortcutActionData* native = toPtr;
            if (native != null)
            {
                // This is the only freeing call here; its second argument is a fixed constant, not
                // derived from the pointer.
                NativeMethods.Delete(native, 28ul);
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

        ~ShortcutActionDataHolder()
        {
            Dispose(false);
        }
    }

    internal partial class DeviceTypeItemHolder : context_node_base, IDisposable
    {
        /// <summary>
        /// SiSDeviceTypeItem pointer. Dispose(bool) calls ReleaseNative on both paths and disposes
        /// context only when disposing.
        /// </summary>
        private unsafe SiSDeviceTypeItem* toPtr;
        private readonly marshal_context context;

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

        ~DeviceTypeItemHolder()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Owns a NativeBuffer pointer and frees it with the single call DeleteNativeBuffer.
    /// </summary>
    internal class NativeBufferHolder2 : context_node_base, IDisposable
    {
        private unsafe NativeBuffer* toPtr;
        private readonly marshal_context context;

        private unsafe void ReleaseNative()
        {
            NativeBuffer* native = toPtr;
            if (native != null)
            {
                // Passes 1u with the pointer, like the other uint-taking Delete* calls here; no
                // Delete(native, size) follows.
                NativeMethods.DeleteNativeBuffer(native, 1u);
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

        ~NativeBufferHolder2()
        {
            Dispose(false);
        }
    }

    internal partial class PrintingModeItemHolder : context_node_base, IDisposable
    {
        /// <summary>
        /// SiSPrintingModeItem pointer, released by ReleaseNative on both the Dispose path and the
        /// finalizer path.
        /// </summary>
        private unsafe SiSPrintingModeItem* toPtr;
        private readonly marshal_context context;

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

        ~PrintingModeItemHolder()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Owns a Block40Record38 pointer and frees it only through DeleteBlock40Record38.
    /// </summary>
    internal class NativeTaskHolder : context_node_base, IDisposable
    {
        private unsafe Block40Record38* toPtr;
        private readonly marshal_context context;

        private unsafe void ReleaseNative()
        {
            Block40Record38* native = toPtr;
            if (native != null)
            {
                NativeMethods.DeleteBlock40Record38(native, 1u);
                // After this the holder no longer refers to the record, so calling Dispose more
                // than once does not delete the record twice.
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

        ~NativeTaskHolder()
        {
            Dispose(false);
        }
    }

    internal partial class PrinterPixelSizeItemHolder : context_node_base, IDisposable
    {
        /// <summary>
        /// SiSPrinterPixelSizeItem pointer. On explicit disposal the holder releases it first and
        /// then disposes context.
        /// </summary>
        private unsafe SiSPrinterPixelSizeItem* toPtr;
        private readonly marshal_context context;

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

        ~PrinterPixelSizeItemHolder()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Owns a Block40Record37 pointer, freed through DeleteBlock40Record37 with 1u.
    /// </summary>
    internal class NativeLayerHolder : context_node_base, IDisposable
    {
        private unsafe Block40Record37* toPtr;
        private readonly marshal_context context;

        private unsafe void ReleaseNative()
        {
            Block40Record37* native = toPtr;
            if (native != null)
            {
                NativeMethods.DeleteBlock40Record37(native, 1u);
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

        /// <summary>
        /// Public entry point. Callers should use it rather than rely on the finalizer, because
        /// only this path also disposes context.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~NativeLayerHolder()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Owns a native SiSStackOrderInfo pointer and frees it in two steps: DestroyStackOrderInfo,
    /// then Delete.
    /// </summary>
    internal class StackOrderInfoHolder : context_node_base, IDisposable
    {
        private unsafe SiSStackOrderInfo* toPtr;
        private readonly marshal_context context;

        private unsafe void ReleaseNative()
        {
            SiSStackOrderInfo* native = toPtr;
            if (native != null)
            {
                // Must stay before Delete: the destroy step receives the pointer while it is still
                // allocated, and Delete is the pointer's last use.
                NativeMethods.DestroyStackOrderInfo(native);
                NativeMethods.Delete(native, 584ul);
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

        ~StackOrderInfoHolder()
        {
            Dispose(false);
        }
    }

    internal partial class ParameterValueCompactInfoHolder : context_node_base, IDisposable
    {
        /// <summary>
        /// SiSParameterValueCompactInfo pointer, released through ReleaseNative on both dispose
        /// paths.
        /// </summary>
        private unsafe SiSParameterValueCompactInfo* toPtr;
        private readonly marshal_context context;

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

        ~ParameterValueCompactInfoHolder()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Owns a Block40Record30 pointer, freed with DeleteBlock40Record30 and 1u.
    /// </summary>
    internal class NativeParameterHolder : context_node_base, IDisposable
    {
        private unsafe Block40Record30* toPtr;
        private readonly marshal_context context;

        private unsafe void ReleaseNative()
        {
            Block40Record30* native = toPtr;
            if (native != null)
            {
                NativeMethods.DeleteBlock40Record30(native, 1u);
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

        ~NativeParameterHolder()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Owns a SiSParameterPresetCompactInfo pointer, freed by DestroyParameterPresetCompactInfo
    /// followed by Delete, the same two-step form as the stack-order holder.
    /// </summary>
    internal class ParameterPresetCompactInfoHolder : context_node_base, IDisposable
    {
        private unsafe SiSParameterPresetCompactInfo* toPtr;
        private readonly marshal_context context;

        private unsafe void ReleaseNative()
        {
            SiSParameterPresetCompactInfo* native = toPtr;
            if (native != null)
            {
                NativeMethods.DestroyParameterPresetCompactInfo(native);
                NativeMethods.Delete(native, 152ul);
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

        ~ParameterPresetCompactInfoHolder()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Owns a Block40Record27 pointer, freed with DeleteBlock40Record27 and 1u.
    /// </summary>
    internal class NativeGroupHolder : context_node_base, IDisposable
    {
        private unsafe Block40Record27* toPtr;
        private readonly marshal_context context;

        private unsafe void ReleaseNative()
        {
            Block40Record27* native = toPtr;
            if (native != null)
            {
                NativeMethods.DeleteBlock40Record27(native, 1u);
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

        ~NativeGroupHolder()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Owns a SiSConfigParametersCompactInfo pointer, freed by DestroyConfigParametersCompactInfo
    /// and then Delete.
    /// </summary>
    internal class ConfigParametersCompactInfoHolder : context_node_base, IDisposable
    {
        private unsafe SiSConfigParametersCompactInfo* toPtr;
        private readonly marshal_context context;

        private unsafe void ReleaseNative()
        {
            SiSConfigParametersCompactInfo* native = toPtr;
            if (native != null)
            {
                // Both calls receive the same local pointer. toPtr is cleared only after both
                // return, so if either throws, toPtr keeps its old value.
                NativeMethods.DestroyConfigParametersCompactInfo(native);
                NativeMethods.Delete(native, 136ul);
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

        ~ConfigParametersCompactInfoHolder()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Owns a SiSMessageWFACrystalLayerProgressBarData pointer, freed by one Delete call with no
    /// destroy step.
    /// </summary>
    internal class CrystalLayerProgressBarDataHolder : context_node_base, IDisposable
    {
        private unsafe SiSMessageWFACrystalLayerProgressBarData* toPtr;
        private readonly marshal_context context;

        private unsafe void ReleaseNative()
        {
            SiSMessageWFACrystalLayerProgressBarData* native = toPtr;
            if (native != null)
            {
                // Uses the same constant, 24ul, as the help-data holder's Delete.
                NativeMethods.Delete(native, 24ul);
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

        ~CrystalLayerProgressBarDataHolder()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Owns a SiSMessageWFAHelpData pointer, freed with a single Delete.
    /// </summary>
    internal class HelpDataHolder : context_node_base, IDisposable
    {
        private unsafe SiSMessageWFAHelpData* toPtr;
        private readonly marshal_context context;

        private unsafe void ReleaseNative()
        {
            SiSMessageWFAHelpData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, 24ul);
                toPtr = null;
            }
        }

        /// <summary>
        /// If ReleaseNative throws here, the finally block still disposes context, and the
        /// exception then reaches the caller of Dispose().
        /// </summary>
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

        ~HelpDataHolder()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Owns a SiSMessageWFAListMenuSelectedData pointer, freed with a single Delete and no destroy
    /// step.
    /// </summary>
    internal class ListMenuSelectedDataHolder : context_node_base, IDisposable
    {
        private unsafe SiSMessageWFAListMenuSelectedData* toPtr;
        private readonly marshal_context context;

        private unsafe void ReleaseNative()
        {
            SiSMessageWFAListMenuSelectedData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, 4ul);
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

        /// <summary>
        /// Finalizer path: frees only the native pointer and leaves context alone, because it may
        /// already be finalized.
        /// </summary>
        ~ListMenuSelectedDataHolder()
        {
            Dispose(false);
        }
    }

    internal partial class LegendDataHolder : context_node_base, IDisposable
    {
        /// <summary>
        /// SiSMessageWFALegendData pointer, released through ReleaseNative on both dispose paths.
        /// </summary>
        private unsafe SiSMessageWFALegendData* toPtr;
        private readonly marshal_context context;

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

        ~LegendDataHolder()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Owns a SiSMessageWFANotificationBubbleData pointer, freed by DestroyNotificationBubbleData
    /// and then Delete.
    /// </summary>
    internal class NotificationBubbleDataHolder : context_node_base, IDisposable
    {
        private unsafe SiSMessageWFANotificationBubbleData* toPtr;
        private readonly marshal_context context;

        private unsafe void ReleaseNative()
        {
            SiSMessageWFANotificationBubbleData* native = toPtr;
            if (native != null)
            {
                // Runs before Delete, while the pointer is still held and not yet freed.
                NativeMethods.DestroyNotificationBubbleData(native);
                NativeMethods.Delete(native, 64ul);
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

        ~NotificationBubbleDataHolder()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Owns a SiSMessageWFAPortalCaseInfoData pointer, freed with the single call
    /// DeletePortalCaseInfoData.
    /// </summary>
    internal class PortalCaseInfoDataHolder : context_node_base, IDisposable
    {
        private unsafe SiSMessageWFAPortalCaseInfoData* toPtr;
        private readonly marshal_context context;

        private unsafe void ReleaseNative()
        {
            SiSMessageWFAPortalCaseInfoData* native = toPtr;
            if (native != null)
            {
                // No destroy step comes before this call, unlike the holders that pair a Destroy
                // function with Delete.
                NativeMethods.DeletePortalCaseInfoData(native, 1u);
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
            // Only this path disposes context; a holder left to the finalizer frees its native
            // pointer alone.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~PortalCaseInfoDataHolder()
        {
            Dispose(false);
        }
    }
}
