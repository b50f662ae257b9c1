/*
 * Gathers interop helpers for a message API. marshal_context keeps a list of objects and disposes
 * the disposable ones on Dispose. The handle classes free native memory: NativeBufferHandle a raw
 * buffer, UnicodeStringHandle a UTF-16 copy of a string, and UsersInfoHandle and SenderInfoHandle
 * a native struct plus their own marshal_context. SiCAPIMessageHandler<TData> keeps a delegate
 * list that registers with the runtime while it has subscribers, and its users-management subclass
 * turns each native message into managed data and raises the event. The DEBUG define makes the
 * Debug.WriteLine call in the proxy compile into this file.
 */
#define DEBUG

namespace msclr
{
    namespace interop
    {
        internal class marshal_context : System.IDisposable
        {
            /// <summary>
            /// Items are kept in insertion order; only entries that implement IDisposable get any
            /// cleanup, and the rest are skipped.
            /// </summary>
            internal readonly System.Collections.Generic.LinkedList<object> _clean_up_list = new System.Collections.Generic.LinkedList<object>();
            public marshal_context()
            {
            }

            private void ReleaseAll()
            {
                // Walks the list from head to tail, so objects are disposed in the order they were
                // added.
                foreach (object item in _clean_up_list)
                {
                    System.IDisposable disposable = item as System.IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }

            /// <summary>
            /// With disposing false nothing is released; only the explicit Dispose path walks the
            /// list.
            /// </summary>
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    ReleaseAll();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
            }
        }
    }
}
namespace msclr
{
    namespace interop
    {
        internal class NativeBufferHandle : context_node_base, System.IDisposable
        {
            /// <summary>
            /// Native buffer address handed to NativeMethods.FreeMemory when the handle is
            /// disposed.
            /// </summary>
            private unsafe sbyte* _ptr;

            private unsafe void ReleaseBuffer()
            {
                NativeMethods.FreeMemory((void*)_ptr);
            }

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                // Both branches free _ptr through NativeMethods.FreeMemory, the second by way of
                // ReleaseBuffer, and _ptr is not reset afterwards.
                if (disposing)
                {
                    NativeMethods.FreeMemory((void*)_ptr);
                }
                else
                {
                    ReleaseBuffer();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
            }
        }
    }
}
namespace msclr
{
    namespace interop
    {
        internal class UnicodeStringHandle : context_node_base, System.IDisposable
        {
            private System.IntPtr _ip;

            /// <summary>
            /// StringToHGlobalUni allocates a null-terminated UTF-16 copy in unmanaged memory, or
            /// returns IntPtr.Zero for a null string. Its address is written into the caller's
            /// char* slot, which stays valid only until this handle is disposed.
            /// </summary>
            public unsafe UnicodeStringHandle(char** _to_object, string _from_object)
            {
                _ip = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(_from_object);
                *_to_object = (char*)_ip.ToPointer();
            }

            private void Release()
            {
                if (_ip != System.IntPtr.Zero)
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(_ip);
                    // Zeroing the field makes Release idempotent, so a second Dispose call does
                    // nothing.
                    _ip = System.IntPtr.Zero;
                }
            }

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                // Runs whatever the flag, because the only resource is unmanaged memory.
                Release();
            }

            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
            }
        }
    }
}
namespace msclr
{
    namespace interop
    {
        internal partial class SenderInfoHandle : context_node_base, System.IDisposable
        {
            private unsafe SiSMessageGUIBaseSenderInfo* toPtr;

            private readonly marshal_context context;

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    // The finally disposes context even if Clean throws, so its listed objects are
                    // still released.
                    try
                    {
                        Clean();
                    }
                    finally
                    {
                        context.Dispose();
                    }
                }
                else
                {
                    Clean();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
            }
        }
    }
}
namespace VelleVan
{
    public abstract class SiCAPIMessageHandler<TData> : SiCAPIMessageHandlerBase
    {
        private MsgDelegate messageArrived;

        public delegate void MsgDelegate(TData data);

        public event MsgDelegate MessageArrived
        {
            add
            {
                // Combine with a null value returns the current list unchanged.
                messageArrived = (MsgDelegate) System.Delegate.Combine(messageArrived, value);
                // RegisterImpl is called on every subscription that leaves the list non-null, not
                // only the first. On failure, just the added delegate is taken out again before
                // the exception is thrown, so the list returns to its previous state.
                if (messageArrived != null && !RegisterImpl())
                {
                    messageArrived = (MsgDelegate) System.Delegate.Remove(messageArrived, value);
                    throw new System.InvalidOperationException("Register to RT failed");
                }
            }
            remove
            {
                messageArrived = (MsgDelegate) System.Delegate.Remove(messageArrived, value);
                // UnregisterImpl runs only when the last subscriber has been removed.
                if (messageArrived == null)
                {
                    UnregisterImpl();
                }
            }
        }

        public SiCAPIMessageHandler()
        {
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_MessageArrived(TData data)
        {
            MsgDelegate handler;
            // Copying to a local means a concurrent remove between the null check and the call
            // cannot null the delegate being invoked.
            if ((handler = messageArrived) != null)
            {
                handler(data);
            }
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool Register(System.Delegate theDelegate)
        {
            // The cast throws InvalidCastException for a delegate that is not a MsgDelegate. The
            // method returns true because a failed registration throws from the add accessor
            // instead of returning false.
            MessageArrived += (MsgDelegate) theDelegate;
            return true;
        }

        public override void Unregister(System.Delegate theDelegate)
        {
            MessageArrived -= (MsgDelegate) theDelegate;
        }

        public override void UnregisterAll()
        {
            // Clears the list directly, bypassing the remove accessor, and then calls
            // UnregisterImpl once, whatever the subscriber count.
            messageArrived = null;
            UnregisterImpl();
        }

        public override System.Delegate GetDelegate()
        {
            // Returns the combined invocation list, or null when nobody is subscribed.
            return messageArrived;
        }
    }
}
namespace msclr
{
    namespace interop
    {
        internal class UsersInfoHandle : context_node_base, System.IDisposable
        {
            private unsafe SiSUsersManagementInfo* toPtr;

            private readonly marshal_context context;

            private unsafe void ReleaseInfo()
            {
                // Destroys the struct's contents before freeing its memory; the reverse order
                // would read freed memory. Clearing toPtr makes repeat calls no-ops.
                SiSUsersManagementInfo* info = toPtr;
                if (info != null)
                {
                    NativeMethods.DestroyUsersManagementInfo(info);
                    NativeMethods.Delete((void*)info, 104ul);
                    toPtr = null;
                }
            }

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    try
                    {
                        ReleaseInfo();
                    }
                    finally
                    {
                        context.Dispose();
                    }
                }
                else
                {
                    ReleaseInfo();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
            }
        }
    }
}
namespace VelleVan
{
    public class SiCAPIMessageGUIUsersManagement : SiCAPIMessageHandler<VelleVan.Consts.SiSUsersManagementInfo>
    {
        public SiCAPIMessageGUIUsersManagement()
        {
        }

        protected override unsafe System.Delegate CreateProxy()
        {
            // Binds the delegate to this instance's proxy method, so calls through it carry the
            // native message pointer into proxy.
            return new SiCAPIMessageGUIUsersManagement.MsgProxy(this.proxy);
        }

        protected virtual unsafe void proxy(SiCRTMessageGUIUsersManagement* rMessage)
        {
            try
            {
                // Copies the incoming message into m_pMessage before its data is read. The data
                // below is still read from rMessage itself.
                NativeMethods.CopyMessage((SiCRTMessageGUIUsersManagement*)this.m_pMessage, rMessage);
                VelleVan.Consts.SiSUsersManagementInfo data = new VelleVan.Consts.SiSUsersManagementInfo();
                // Three steps: GetMessageData takes the payload from the message,
                // ReadUsersManagementInfo reads the native struct, and
                // ToManagedUsersManagementInfo builds the managed object that subscribers receive.
                data = NativeMethods.ToManagedUsersManagementInfo(NativeMethods.ReadUsersManagementInfo(NativeMethods.GetMessageData(rMessage)));
                base.raise_MessageArrived(data);
            }
            catch (System.Exception exception)
            {
                System.Diagnostics.Debug.WriteLine(exception);
                base.OnError(exception);
            }
        }

        public unsafe delegate void MsgProxy(SiCRTMessageGUIUsersManagement* rMessage);
    }
}
namespace ATL
{
    /// <summary>
    /// An 8-byte sequential struct holding a single long; copying and destroying go through
    /// NativeMethods, not a plain assignment.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    [System.Runtime.CompilerServices.NativeCppClass]
    public struct NativeValueHolder
    {
        private long _value;

        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe void CopyNative(NativeValueHolder* to, NativeValueHolder* from)
        {
            NativeMethods.CopyNativeValue(to, from);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe void DestroyNative(NativeValueHolder* value)
        {
            NativeMethods.DestroyNativeValue(value);
        }
    }
}
/// <summary>
/// A 4-byte struct holding a single int.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
[System.Runtime.CompilerServices.NativeCppClass]
public struct SiCTristate
{
    private int _state;

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void CopyTristate(SiCTristate* to, SiCTristate* from)
    {
        *to = *from;
    }
}
namespace VelleVan
{
    namespace Consts
    {
        [System.Serializable]
        public class SiSButtonInfo : SiSItemInfoBase
        {
            public SiEButtonType m_eButtonType;
            public string m_sDescription;
            public SiEDock m_eDock;
            /// <summary>
            /// A nullable bool, so it has three states: true, false and null.
            /// </summary>
            public bool? m_tsIsDefault;
            public override string ToString()
            {
                // Produces "(type), action" from the button type and the inherited eMsgAction; for
                // type A and action B the result is "(A), B".
                return string.Format("({0}), {1}", this.m_eButtonType, this.eMsgAction);
            }
        }
    }
}
namespace VelleVan
{
    namespace Consts
    {
        [System.Serializable]
        public class SiSDialogPreExportInfo : SiSItemInfoBase
        {
            public string m_sSelectedFormat;
            public bool? m_tsIsStlType1Selected;
            public bool? m_tsIsStlType2Selected;
            public bool? m_tsIsStlType3Selected;
            public bool? m_tsIsCasesType1Selected;
            public bool? m_tsIsCasesType2Selected;
            public bool? m_tsIsPrintCompatibleSelected;
            public string m_sPath;
            public string m_sFileName;
            /// <summary>
            /// Lists of string key/value pairs, one for default file names and one for extensions.
            /// </summary>
            public System.Collections.Generic.List<SiSStringKeyValuePair> m_aDefaultFileNames;
            public System.Collections.Generic.List<SiSStringKeyValuePair> m_aExtensions;
            public bool? m_tsIsCheckboxVisible;
            public override string ToString()
            {
                // The format string has no placeholders, so this always returns the fixed class
                // name, whatever the field values.
                return string.Format("SiSDialogPreExportInfo", new object[0]);
            }
        }
    }
}
namespace VelleVan
{
    namespace Consts
    {
        [System.Serializable]
        public class SiSDialogTextInputInfo : SiSItemInfoBase
        {
            public SiEDialogTextType m_eTextType;
            public string m_sXY;
            public string m_sZ;
            public string m_sFactor;
            public string m_sBlankInfo;
            public override string ToString()
            {
                // Returns the fixed name only; none of the coordinate or text fields appear in it.
                return string.Format("SiSDialogTextInputInfo", new object[0]);
            }
        }
    }
}
namespace VelleVan
{
    namespace Consts
    {
        [System.Serializable]
        [SiCGenerateViewModel()]
        public class SiSConfigLanguageInfo : SiSListItemInfoBase
        {
            /// <summary>
            /// Both values are plain strings: the language and its native name.
            /// </summary>
            public string m_sLanguage;
            public string m_sLanguageNativeName;
            public SiSConfigLanguageInfo()
            {
            }
        }
    }
}
