/*
 * Wraps native interop objects in disposable handles, one class per native type, each owning a raw
 * pointer in toPtr and a marshal_context. Every handle uses the same dispose pattern: Dispose()
 * calls Dispose(true) and suppresses finalization; the true path releases the native object and
 * then disposes the context inside finally, while the false path only releases the native object.
 * Each ReleaseNative below reads toPtr once, frees it through NativeInterop only when it is
 * non-null, and then clears the field, so a second disposal does not free the same pointer again.
 */
using System;

namespace msclr.interop
{
    internal unsafe class PatientInfoHandle : context_node_base, IDisposable
    {
        private IxnoRexComPatientInfo* toPtr;
        private readonly marshal_context context;

        /// <summary>
        /// Calls DestroyPatientInfo and then Delete on the same pointer, in that order, before
        /// clearing toPtr.
        /// </summary>
        private void ReleaseNative()
        {
            IxnoRexComPatientInfo* info = toPtr;
            if (info != null)
            {
                NativeInterop.DestroyPatientInfo(info);
                NativeInterop.Delete(info, 64ul);
                toPtr = null;
            }
        }

        /// <summary>
        /// The finally makes context.Dispose run even when ReleaseNative throws. With disposing
        /// false, the managed context field is not touched and only the native object is released.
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

        /// <summary>
        /// GC.SuppressFinalize removes this object from finalization, since cleanup has already run
        /// here.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal unsafe class MaterialInfoHandle : context_node_base, IDisposable
    {
        private IxnoRexComMaterialInfo* toPtr;
        private readonly marshal_context context;

        /// <summary>
        /// Frees the material info with one DeleteMaterialInfo call, without the separate destroy
        /// step the patient handle uses.
        /// </summary>
        private void ReleaseNative()
        {
            IxnoRexComMaterialInfo* info = toPtr;
            if (info != null)
            {
                NativeInterop.DeleteMaterialInfo(info, 1u);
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

    internal unsafe partial class ShadeInfoHandle : context_node_base, IDisposable
    {
        private IxnoRexComShadeInfo* toPtr;
        private readonly marshal_context context;

        /// <summary>
        /// Same order as the other handles: the native object is released before the context is
        /// disposed.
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
    }

    internal unsafe class RestorationFeaturesHandle : context_node_base, IDisposable
    {
        private IxnoRexComRestorationElementFeatures* toPtr;
        private readonly marshal_context context;

        /// <summary>
        /// Releases the features pointer with a single Delete call and no destroy step.
        /// </summary>
        private void ReleaseNative()
        {
            IxnoRexComRestorationElementFeatures* features = toPtr;
            if (features != null)
            {
                NativeInterop.Delete(features, 2ul);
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

    internal unsafe class RestorationElementHandle : context_node_base, IDisposable
    {
        private IxnoRexComRestorationElement* toPtr;
        private readonly marshal_context context;

        /// <summary>
        /// Frees the restoration element with one DeleteRestorationElement call, then clears toPtr.
        /// </summary>
        private void ReleaseNative()
        {
            IxnoRexComRestorationElement* element = toPtr;
            if (element != null)
            {
                NativeInterop.DeleteRestorationElement(element, 1u);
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

    internal unsafe class NativeItemHandle : context_node_base, IDisposable
    {
        private Block40Record34* toPtr;
        private readonly marshal_context context;

        /// <summary>
        /// Frees the native item with one DeleteNativeItem call, then clears toPtr.
        /// </summary>
        private void ReleaseNative()
        {
            Block40Record34* item = toPtr;
            if (item != null)
            {
                NativeInterop.DeleteNativeItem(item, 1u);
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

    internal unsafe class RestorationInfoHandle : context_node_base, IDisposable
    {
        private IxnoRexComRestorationInfo* toPtr;
        private readonly marshal_context context;

        /// <summary>
        /// Calls DestroyRestorationInfo, then Delete on the same pointer, then clears toPtr.
        /// </summary>
        private void ReleaseNative()
        {
            IxnoRexComRestorationInfo* info = toPtr;
            if (info != null)
            {
                NativeInterop.DestroyRestorationInfo(info);
                NativeInterop.Delete(info, 104ul);
                toPtr = null;
            }
        }

        /// <summary>
        /// Disposing twice is harmless on the native side because toPtr is already null, but
        /// context.Dispose is called again on each disposing pass.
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
    }

    internal unsafe class NativeValueHandle : context_node_base, IDisposable
    {
        private Block40Record35* toPtr;
        private readonly marshal_context context;

        /// <summary>
        /// Frees the native value with one DeleteNativeValue call, then clears toPtr.
        /// </summary>
        private void ReleaseNative()
        {
            Block40Record35* value = toPtr;
            if (value != null)
            {
                NativeInterop.DeleteNativeValue(value, 1u);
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

    internal unsafe class OrderHandle : context_node_base, IDisposable
    {
        private IxnoRexComOrder* toPtr;
        private readonly marshal_context context;

        /// <summary>
        /// Calls DestroyOrder, then Delete on the same pointer, then clears toPtr.
        /// </summary>
        private void ReleaseNative()
        {
            IxnoRexComOrder* order = toPtr;
            if (order != null)
            {
                NativeInterop.DestroyOrder(order);
                NativeInterop.Delete(order, 208ul);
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

    internal unsafe class ReceiveOrderHandle : context_node_base, IDisposable
    {
        private IxnoRexComReceiveOrder* toPtr;
        private readonly marshal_context context;

        /// <summary>
        /// Calls DestroyReceiveOrder, then Delete on the same pointer, then clears toPtr; it
        /// follows the same two-step order as the order and patient handles.
        /// </summary>
        private void ReleaseNative()
        {
            IxnoRexComReceiveOrder* order = toPtr;
            if (order != null)
            {
                NativeInterop.DestroyReceiveOrder(order);
                NativeInterop.Delete(order, 256ul);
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
        /// Runs the managed path through Dispose(true) and then skips finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
