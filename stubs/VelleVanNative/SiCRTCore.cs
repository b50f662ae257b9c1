/*
 * Stands in for the native application core (the "RT" side that hosts the GUI in its process).
 * - Handlers register the function pointer of their proxy per kind of message (RegisterProxy); the
 *   kind is the type of the proxy's first parameter: the native message struct (SiCRTMessage*), or
 *   the element enum for the (element, flag) proxies. Registering gives the handler its own native
 *   message (m_pMessage), into which its proxy copies each message that arrives.
 * - Push calls every proxy registered for a message's kind, as the core does when it sends one.
 * - The dialog, message box and work indicator managers register one request callback each
 *   (RegisterRequestCallback); Request calls it, as the core does when it needs an answer.
 * - Post takes GUI -> core messages and raises MessagePosted with a copy of each.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VelleVan;

internal static unsafe class SiCRTCore
{
    private static readonly object s_lock = new object();
    private static readonly Dictionary<Type, List<IntPtr>> s_proxies = new Dictionary<Type, List<IntPtr>>();
    private static readonly Dictionary<Type, IntPtr> s_requestCallbacks = new Dictionary<Type, IntPtr>();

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
        if (handler.GetMessage() == null && !kind.IsEnum)
        {
            handler.SetMessage(NewMessage(kind));
        }
        lock (s_lock)
        {
            List<IntPtr> proxies;
            if (!s_proxies.TryGetValue(kind, out proxies))
            {
                proxies = new List<IntPtr>();
                s_proxies.Add(kind, proxies);
            }
            proxies.Add(ipProxy);
        }
        return true;
    }

    internal static void UnregisterProxy(SiCAPIMessageHandlerBase handler, Delegate proxy, IntPtr ipProxy)
    {
        lock (s_lock)
        {
            List<IntPtr> proxies;
            if (s_proxies.TryGetValue(MessageKindOf(proxy), out proxies))
            {
                proxies.Remove(ipProxy);
            }
        }
    }

    private static IntPtr[] ProxiesOf(Type kind)
    {
        lock (s_lock)
        {
            List<IntPtr> proxies;
            return s_proxies.TryGetValue(kind, out proxies) ? proxies.ToArray() : new IntPtr[0];
        }
    }

    /// <summary>Sends a native message to every proxy registered for its kind; returns how many got it.</summary>
    internal static int Push<TMessage>(TMessage* message) where TMessage : unmanaged
    {
        IntPtr[] proxies = ProxiesOf(typeof(TMessage));
        foreach (IntPtr proxy in proxies)
        {
            ((delegate* unmanaged[Stdcall]<void*, void>)proxy)(message);
        }
        return proxies.Length;
    }

    /// <summary>Sends an (element, flag) message to every proxy registered for the element's enum.</summary>
    internal static int Push<TElement>(TElement eElement, bool bEnable) where TElement : struct, Enum
    {
        IntPtr[] proxies = ProxiesOf(typeof(TElement));
        int iElement = Convert.ToInt32(eElement);
        foreach (IntPtr proxy in proxies)
        {
            ((delegate* unmanaged[Stdcall]<int, byte, void>)proxy)(iElement, bEnable ? (byte)1 : (byte)0);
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
    internal static int Request<TData>(TData* data) where TData : unmanaged
    {
        IntPtr callback = RequestCallbackOf(typeof(TData));
        if (callback == IntPtr.Zero)
        {
            return -1;
        }
        return ((delegate* unmanaged[Stdcall]<void*, int>)callback)(data);
    }

    /// <summary>Tells the GUI through the request callback of the data's kind; false when none is set.</summary>
    internal static bool Notify<TData>(TData* data) where TData : unmanaged
    {
        IntPtr callback = RequestCallbackOf(typeof(TData));
        if (callback == IntPtr.Zero)
        {
            return false;
        }
        ((delegate* unmanaged[Stdcall]<void*, void>)callback)(data);
        return true;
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
}
