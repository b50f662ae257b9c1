/*
 * Base for handlers that pass a managed callback to native code. RegisterImpl builds the proxy
 * delegate once through CreateProxy, keeps it alive with a GCHandle, takes its function pointer
 * and then calls RegisterProxyCallback. UnregisterImpl undoes these steps in reverse. Errors go to
 * one static handler shared by all instances.
 */
using System;
using System.Runtime.InteropServices;

namespace VelleVan
{
  /// <summary>
  /// Base message handler API class. This is used to register for a callback.
  /// </summary>
  public abstract class SiCAPIMessageHandlerBase : SiCAPIMessageBase
  {
    /// <summary>
    /// Static, so SetErrorCallback replaces the handler for every instance; passing null stops
    /// forwarding.
    /// </summary>
    private static System.IO.ErrorEventHandler errorHandler = null;

    protected System.Delegate _proxy;
    protected IntPtr _ipProxy;
    protected GCHandle _gchProxy;

    public abstract void UnregisterAll();
    public abstract bool Register(System.Delegate theDelegate);
    public abstract void Unregister(System.Delegate theDelegate);
    public abstract System.Delegate GetDelegate();
    protected abstract System.Delegate CreateProxy();
    //-----------------------------------------------------------------------------
    // Hands the proxy's function pointer to the core, which calls it for each message of its kind.
    protected virtual bool RegisterProxyCallback()
    {
      return SiCRTCore.RegisterProxy(this, _proxy, _ipProxy);
    }
    //-----------------------------------------------------------------------------
    protected virtual void UnregisterProxyCallback()
    {
      SiCRTCore.UnregisterProxy(this, _proxy, _ipProxy);
    }

    //-----------------------------------------------------------------------------
    public SiCAPIMessageHandlerBase()
    {
      bool bInitSuccessfull = false;

      // If anything before the flag is set throws, the finally block runs base cleanup before the
      // exception leaves the constructor.
      try
      {
        _proxy = null;
        _ipProxy = IntPtr.Zero;
        bInitSuccessfull = true;
      }
      finally
      {
        if (!bInitSuccessfull)
        {
          base.Dispose(true);
        }
      }
    }
    //-----------------------------------------------------------------------------
    private void ReleaseAll()
    {
      ReleaseNative();
    }
    //-----------------------------------------------------------------------------
    private void ReleaseNative()
    {
      return;
    }
    //-----------------------------------------------------------------------------
    public static void SetErrorCallback(System.IO.ErrorEventHandler handler)
    {
      errorHandler = handler;
    }
    //-----------------------------------------------------------------------------
    protected virtual bool RegisterImpl()
    {
      if (null == _proxy)
      {
        _proxy = CreateProxy();
        if (_proxy != null)
        {
          // The handle keeps the delegate reachable while native code holds its function pointer;
          // without it, the collector could reclaim the delegate while the pointer is still in
          // use.
          _gchProxy = GCHandle.Alloc(_proxy);
          _ipProxy = Marshal.GetFunctionPointerForDelegate(_proxy);
          if (_ipProxy != IntPtr.Zero && RegisterProxyCallback())
          {
            return true;
          }
          _ipProxy = IntPtr.Zero;
          _gchProxy.Free();
        }
        _proxy = null;
        return false;
      }
      return true;
    }
    //-----------------------------------------------------------------------------
    protected virtual void UnregisterImpl()
    {
      if (null != _proxy)
      {
        // The native side drops the callback before the handle is freed, so the delegate stays
        // alive until native code can no longer call it.
        if (_ipProxy != IntPtr.Zero)
        {
          UnregisterProxyCallback();
          _ipProxy = IntPtr.Zero;
        }
        _proxy = null;
        // Freed only when a proxy exists, the same condition under which RegisterImpl allocated
        // the handle.
        _gchProxy.Free();
      }
    }
    //-----------------------------------------------------------------------------
    protected virtual void OnError(Exception ex)
    {
      // Passes this handler as the sender, so the receiver can tell which instance failed.
      if (null != errorHandler)
      {
        // transfer the exception back to managed space
        errorHandler(this, new System.IO.ErrorEventArgs(ex));
      }
      else
      {
        // free the exception -- no one is interested
        Marshal.FreeHGlobal(Marshal.StringToHGlobalUni(ex.ToString()));
      }
    }
    //-----------------------------------------------------------------------------
    protected override void Dispose(bool disposing)
    {
      // The finally blocks make base cleanup run even when releasing throws, and each path passes
      // its own disposing flag on to the base.
      if (disposing)
      {
        try
        {
          this.ReleaseAll();
        }
        finally
        {
          base.Dispose(true);
        }
        return;
      }
      try
      {
        this.ReleaseNative();
      }
      finally
      {
        base.Dispose(false);
      }
    }
  }
}
