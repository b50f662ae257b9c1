/*
 * Stands in for the native application core (the "RT" side that hosts the GUI in its process).
 * - Handlers register the function pointer of their proxy per kind of message (RegisterProxy); the
 *   kind is the type of the proxy's first parameter: the native message struct (SiCRTMessage*), or
 *   the element enum for the (element, flag) proxies. Registering gives the handler its own native
 *   message (m_pMessage), into which its proxy copies each message that arrives; for an (element,
 *   flag) proxy the core fills that message itself before calling the proxy.
 * - Push calls every proxy registered for a message's kind, as the core does when it sends one.
 *   Push(kind, data) sends a message of that kind carrying a managed value: every data message of
 *   the stand-in holds its data block first, and every data block holds its value's handle first.
 * - The dialog, message box and work indicator managers register one request callback each
 *   (RegisterRequestCallback); Request (or Notify) calls it, as the core does when it needs an
 *   answer; Request(kind, data) / Notify(kind, data) pass a data block of that kind carrying a
 *   managed value.
 * - Post takes GUI -> core messages and raises MessagePosted with a copy of each; Post(kind, data)
 *   posts a message of that kind carrying a managed value, which is valid while MessagePosted runs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using msclr.interop;
using VelleVan;
using VelleVan.Consts;

internal static unsafe class SiCRTCore
{
    /// <summary>A proxy registered by a handler.</summary>
    private struct Registration
    {
        internal SiCAPIMessageHandlerBase Handler;
        internal IntPtr Proxy;
    }

    private static readonly object s_lock = new object();
    private static readonly Dictionary<Type, List<Registration>> s_proxies = new Dictionary<Type, List<Registration>>();
    private static readonly Dictionary<Type, IntPtr> s_requestCallbacks = new Dictionary<Type, IntPtr>();

    /// <summary>The message each element enum is sent in.</summary>
    private static readonly Dictionary<Type, Type> s_elementMessages = new Dictionary<Type, Type>
    {
        { typeof(EWorkflowMessageMapLevel3Margin), typeof(SiCRTMessageGUIEnableWindowMarginLevel3) },
        { typeof(EWorkflowMessageMapLevel3Restoration), typeof(SiCRTMessageGUIEnableWindowRestorationLevel3) },
    };

    /// <summary>Raised with a copy of each message the GUI posts to the core.</summary>
    internal static event Action<object> MessagePosted;

    /// <summary>The kind of message a proxy takes: its first parameter's type, without the pointer.</summary>
    internal static Type MessageKindOf(Delegate proxy)
    {
        Type first = proxy.Method.GetParameters()[0].ParameterType;
        return first.IsPointer ? first.GetElementType() : first;
    }

    internal static bool RegisterProxy(SiCAPIMessageHandlerBase handler, Delegate proxy, IntPtr ipProxy)
    {
        Type kind = MessageKindOf(proxy);
        if (handler.GetMessage() == null)
        {
            handler.SetMessage(NewMessage(kind.IsEnum ? s_elementMessages[kind] : kind));
        }
        lock (s_lock)
        {
            List<Registration> proxies;
            if (!s_proxies.TryGetValue(kind, out proxies))
            {
                proxies = new List<Registration>();
                s_proxies.Add(kind, proxies);
            }
            proxies.Add(new Registration { Handler = handler, Proxy = ipProxy });
        }
        return true;
    }

    internal static void UnregisterProxy(SiCAPIMessageHandlerBase handler, Delegate proxy, IntPtr ipProxy)
    {
        lock (s_lock)
        {
            List<Registration> proxies;
            if (s_proxies.TryGetValue(MessageKindOf(proxy), out proxies))
            {
                proxies.RemoveAll(registration => registration.Proxy == ipProxy);
            }
        }
    }

    private static Registration[] ProxiesOf(Type kind)
    {
        lock (s_lock)
        {
            List<Registration> proxies;
            return s_proxies.TryGetValue(kind, out proxies) ? proxies.ToArray() : new Registration[0];
        }
    }

    /// <summary>Sends a native message to every proxy registered for its kind; returns how many got it.</summary>
    private static int Push(Type kind, void* message)
    {
        Registration[] proxies = ProxiesOf(kind);
        foreach (Registration registration in proxies)
        {
            ((delegate* unmanaged[Stdcall]<void*, void>)registration.Proxy)(message);
        }
        return proxies.Length;
    }

    /// <summary>Sends a message of the given kind carrying the managed value; returns how many got it.</summary>
    internal static int Push(Type kind, object data)
    {
        void* message = NewDataBlock(kind, data);
        try
        {
            return Push(kind, message);
        }
        finally
        {
            DeleteDataBlock(message);
        }
    }

    /// <summary>Sends an (element, flag) message to every proxy registered for the element's enum:
    /// fills the handler's message with both, then calls its proxy with them.</summary>
    internal static int Push<TElement>(TElement eElement, bool bEnable) where TElement : struct, Enum
    {
        Type messageKind = s_elementMessages[typeof(TElement)];
        Registration[] proxies = ProxiesOf(typeof(TElement));
        int iElement = Convert.ToInt32(eElement);
        byte bFlag = bEnable ? (byte)1 : (byte)0;
        foreach (Registration registration in proxies)
        {
            IntPtr message = new IntPtr(registration.Handler.GetMessage());
            Marshal.WriteInt64(message, Marshal.OffsetOf(messageKind, "m_eElement").ToInt32(), iElement);
            Marshal.WriteByte(message, Marshal.OffsetOf(messageKind, "m_bEnableWindow").ToInt32(), bFlag);
            ((delegate* unmanaged[Stdcall]<int, byte, void>)registration.Proxy)(iElement, bFlag);
        }
        return proxies.Length;
    }

    /// <summary>A zeroed native message of the given kind.</summary>
    internal static SiCRTMessageBase* NewMessage(Type kind)
    {
        int size = Marshal.SizeOf(kind);
        byte* message = (byte*)Marshal.AllocHGlobal(size).ToPointer();
        for (int i = 0; i < size; i++)
        {
            message[i] = 0;
        }
        return (SiCRTMessageBase*)message;
    }

    internal static void DeleteMessage(SiCRTMessageBase* message)
    {
        Marshal.FreeHGlobal(new IntPtr(message));
    }

    /// <summary>A message or data block of the given kind holding the handle of a managed value.</summary>
    private static void* NewDataBlock(Type kind, object data)
    {
        SiCRTMessageBase* block = NewMessage(kind);
        *(IntPtr*)block = NativeData.Wrap(data);
        return block;
    }

    private static void DeleteDataBlock(void* block)
    {
        NativeData.Release(ref *(IntPtr*)block);
        DeleteMessage((SiCRTMessageBase*)block);
    }

    /// <summary>Sets the callback the core calls for requests of one kind (the native request data type).</summary>
    internal static void RegisterRequestCallback(Type requestKind, IntPtr callback)
    {
        lock (s_lock)
        {
            s_requestCallbacks[requestKind] = callback;
        }
    }

    private static IntPtr RequestCallbackOf(Type requestKind)
    {
        lock (s_lock)
        {
            IntPtr callback;
            return s_requestCallbacks.TryGetValue(requestKind, out callback) ? callback : IntPtr.Zero;
        }
    }

    /// <summary>Asks the GUI through the request callback of the data's kind; -1 when none is set.</summary>
    private static int Request(Type kind, void* data)
    {
        IntPtr callback = RequestCallbackOf(kind);
        if (callback == IntPtr.Zero)
        {
            return -1;
        }
        return ((delegate* unmanaged[Stdcall]<void*, int>)callback)(data);
    }

    /// <summary>Asks the GUI with a data block of the given kind carrying the managed value.</summary>
    internal static int Request(Type kind, object data)
    {
        void* block = NewDataBlock(kind, data);
        try
        {
            return Request(kind, block);
        }
        finally
        {
            DeleteDataBlock(block);
        }
    }

    /// <summary>Tells the GUI through the request callback of the data's kind; false when none is set.</summary>
    private static bool Notify(Type kind, void* data)
    {
        IntPtr callback = RequestCallbackOf(kind);
        if (callback == IntPtr.Zero)
        {
            return false;
        }
        ((delegate* unmanaged[Stdcall]<void*, void>)callback)(data);
        return true;
    }

    /// <summary>Tells the GUI with a data block of the given kind carrying the managed value.</summary>
    internal static bool Notify(Type kind, object data)
    {
        void* block = NewDataBlock(kind, data);
        try
        {
            return Notify(kind, block);
        }
        finally
        {
            DeleteDataBlock(block);
        }
    }

    /// <summary>Takes a message the GUI posts.</summary>
    internal static void Post<TMessage>(TMessage* message) where TMessage : unmanaged
    {
        Action<object> posted = MessagePosted;
        if (posted != null)
        {
            posted(*message);
        }
    }

    /// <summary>Takes a message of the given kind that the GUI posts with a managed value.</summary>
    internal static void Post(Type kind, object data)
    {
        void* message = NewDataBlock(kind, data);
        try
        {
            Action<object> posted = MessagePosted;
            if (posted != null)
            {
                posted(Marshal.PtrToStructure(new IntPtr(message), kind));
            }
        }
        finally
        {
            DeleteDataBlock(message);
        }
    }
}
