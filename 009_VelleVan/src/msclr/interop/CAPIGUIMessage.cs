/*
 * Holds marshalers that each own a native data block and a marshal context, plus a handler that
 * turns native media player messages into managed events. Disposing a marshaler explicitly runs
 * _vFinalize and then disposes the context even if finalizing throws, while the finalizer path
 * runs only _vFinalize. For a media player message, proxy copies the data from the native message
 * into the incoming message, converts it to the managed form and raises MessageArrived.
 */
using System;
using System.Diagnostics;
using VelleVan.Consts;
using System.Runtime.InteropServices;

namespace msclr.interop
{
  unsafe internal partial class MediaDataMarshaler : context_node_base, IDisposable
  {
    private SiSMessageGUIMediaData* toPtr;
    private readonly marshal_context context;

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool bDispose)
    {
      if (bDispose)
      {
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

  unsafe internal class HandleMarshaler : context_node_base, IDisposable
  {
    private Block40Record11* toPtr;
    private readonly marshal_context context;

    private void _vFinalize()
    {
      // toPtr is copied to a local and set to null after freeing, so a second call finds null and
      // does nothing.
      Block40Record11* pData = toPtr;
      if (pData != null)
      {
        // _vDestroy runs before FreeHGlobal so the native object's own cleanup happens while its
        // memory is still allocated.
        pData->_vDestroy();
        Marshal.FreeHGlobal(new IntPtr(pData));
        toPtr = null;
      }
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool bDispose)
    {
      if (bDispose)
      {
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

  unsafe internal class MediaPlayerDataMarshaler : context_node_base, IDisposable
  {
    private SiSMessageGUIMediaPlayerData* toPtr;
    private readonly marshal_context context;

    private void _vFinalize()
    {
      // Same order as the handle marshaler: destroy, free, then null the field so repeated
      // disposal is a no-op.
      SiSMessageGUIMediaPlayerData* pData = toPtr;
      if (pData != null)
      {
        pData->_vDestroy();
        Marshal.FreeHGlobal(new IntPtr(pData));
        toPtr = null;
      }
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool bDispose)
    {
      if (bDispose)
      {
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

  unsafe internal partial class WfaMediaPlayerDataMarshaler : context_node_base, IDisposable
  {
    private SiSMessageWFAMediaPlayerData* toPtr;
    private readonly marshal_context context;

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool bDispose)
    {
      if (bDispose)
      {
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

namespace VelleVan
{
  unsafe public class SiCAPIMessageGUIMediaPlayer : SiCAPIMessageHandler<VelleVan.Consts.SiSMessageGUIMediaPlayerData>
  {
    unsafe public delegate void MsgProxy(SiCRTMessageGUIMediaPlayer* rMessage);

    /// <summary>
    /// Overrides the base factory so the delegate it supplies is a MsgProxy bound to proxy, which
    /// routes each native message into that method.
    /// </summary>
    protected override unsafe Delegate CreateProxy()
    {
      return new MsgProxy(proxy);
    }

    unsafe protected virtual void proxy(SiCRTMessageGUIMediaPlayer* rMessage)
    {
      // The stored message first fills rMessage with its data; only then is that data read back
      // and converted to the managed type.
      try
      {
        ((SiCRTMessageGUIMediaPlayer*)m_pMessage)->_cb_GetData(rMessage);

        VelleVan.Consts.SiSMessageGUIMediaPlayerData managedData = new VelleVan.Consts.SiSMessageGUIMediaPlayerData();
        managedData = rMessage->GetData()->_cb_GetDataClr().ToManaged();

        raise_MessageArrived(managedData);
      }
      catch (Exception eAny)
      {
        // Catching every exception keeps it inside this method; it is written to debug output and
        // passed to OnError instead of propagating to the caller.
        Debug.WriteLine(eAny);
        OnError(eAny);
      }
    }
  }
}
