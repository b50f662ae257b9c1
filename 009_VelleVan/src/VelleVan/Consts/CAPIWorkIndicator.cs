/*
 * Carries work-indicator messages from native code to a GUI callback. The eagerly created
 * singleton converts native message data to the serializable managed form with ToClr and forwards
 * it to the proxy callback registered through RegisterProxyCallback. ShowOrHideWorkIndicator
 * forwards managed data along the same path, and messages are dropped when no callback is set.
 * Disposal frees the pinned callback handle, and the marshaler disposes its context after its own
 * cleanup.
 */
using System;
using VelleVan.Consts;
using System.Runtime.InteropServices;

namespace VelleVan.Consts
{
  [Serializable]
  public class SWorkIndicatorMsgData
  {
    public EWorkIndicatorEvent eEvent;
    public EWorkIndicatorTask eTask;
    public string sID;
    public string sDescShort;
    public uint iProgress;

    public SWorkIndicatorMsgData()
    {
    }
  }
}

namespace VelleVan
{
  unsafe public sealed partial class SiCAPIWorkIndicatorManager : IDisposable
  {
    #region Static Members

    /// <summary>
    /// Created during type initialization and readonly, and the constructor is private, so Instance
    /// always returns this one object.
    /// </summary>
    private static readonly SiCAPIWorkIndicatorManager instance = new SiCAPIWorkIndicatorManager();

    private SiCAPIWorkIndicatorManager()
    {
    }

    unsafe void ConvertAndForwardRequestToGui(msclr.interop.SWorkIndicatorMsgData* data)
    {
      VelleVan.Consts.SWorkIndicatorMsgData managedData = data->ToClr();
      ForwardRequestToGui(managedData);
    }

    void ForwardRequestToGui(VelleVan.Consts.SWorkIndicatorMsgData data)
    {
      // Without a registered callback, the message is discarded silently.
      if (m_cbProxyCallback != null)
      {
        m_cbProxyCallback(data);
      }
    }

    public static SiCAPIWorkIndicatorManager Instance
    {
      get
      {
        return instance;
      }
    }

    #endregion Static Members

    #region Members

    /// <summary>
    /// Freed in _vFinalize only while IsAllocated is true; Free clears that flag on this field, so
    /// repeated disposal does not free the handle twice.
    /// </summary>
    GCHandle m_callbackHandle;
    WorkIndicatorProxyCallback m_cbProxyCallback;

    #endregion Members

    #region Maintenance

    void _vFinalize()
    {
      if (m_callbackHandle.IsAllocated)
        m_callbackHandle.Free();
    }
    #endregion Maintenance

    #region Methodes

    public void RegisterProxyCallback(WorkIndicatorProxyCallback proxyCallback)
    {
      // A null argument is ignored, leaving any previously registered callback in place.
      if (proxyCallback != null)
      {
        m_cbProxyCallback = proxyCallback;
        RegisterCallbackWithCore();
      }
    }

    public void ShowOrHideWorkIndicator(VelleVan.Consts.SWorkIndicatorMsgData data)
    {
      ForwardRequestToGui(data);
    }
    #endregion Methodes

    #region IDisposable

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose(bool bDispose)
    {
      if (bDispose)
      {
        _vFinalize();
      }
      else
      {
        _vFinalize();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion IDisposable
  }
}

namespace msclr.interop
{
  unsafe internal partial class WorkIndicatorMsgMarshaler : context_node_base, IDisposable
  {
    private SWorkIndicatorMsgData* toPtr;
    private readonly marshal_context context;

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool bDispose)
    {
      if (bDispose)
      {
        // context.Dispose sits in finally so the marshal context is released even if _vFinalize
        // throws; on the finalizer path the context is not touched.
        try
        {
          _vFinalize();
        }
        finally
        {
          context.Dispose();
        }
      }
      else
      {
        _vFinalize();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
