/*
 * The proxies of the level 3 value and tool handlers, on the pattern of the other handlers: copy
 * the message into the handler's own, convert its data and raise MessageArrived; errors go to
 * OnError.
 */
using System;
using System.Diagnostics;

namespace VelleVan
{
  public partial class SiCAPIMessageGUICADSetValueLevel3
  {
    /// <summary>
    /// The copy into m_pMessage comes first, so if the conversion below throws, the handler's
    /// message is already replaced while MessageArrived is not raised.
    /// </summary>
    protected virtual unsafe void proxy(SiCRTMessageGUICADSetValueLevel3* rMessage)
    {
      try
      {
        NativeConvert.CopyCADSetValueMessage((SiCRTMessageGUICADSetValueLevel3*)m_pMessage, rMessage);
        // Unwraps the incoming message to its data block and converts that to the managed form,
        // reading rMessage rather than the copy just made.
        Consts.SiSSetValueMsgData kData = NativeConvert.ToManagedSetValueMsgData(NativeConvert.GetCADSetValueData(NativeConvert.GetCADSetValueMessage(rMessage)));
        raise_MessageArrived(kData);
      }
      catch (Exception ex)
      {
        Debug.WriteLine(ex);
        // Every exception stops here and is not rethrown, so none leaves proxy; Debug.WriteLine
        // writes only in debug builds, OnError always runs.
        OnError(ex);
      }
    }
  }

  public partial class SiCAPIMessageGUICADToolsLevel3
  {
    protected virtual unsafe void proxy(SiCRTMessageGUICADToolsLevel3* rMessage)
    {
      try
      {
        NativeConvert.CopyCADToolsMessage((SiCRTMessageGUICADToolsLevel3*)m_pMessage, rMessage);
        // Same chain as the set-value proxy, giving tool list data; a throw here skips
        // MessageArrived and leaves only the copy above done.
        Consts.SToolListMsgData kData = NativeConvert.ToManagedToolListMsgData(NativeConvert.GetCADToolsData(NativeConvert.GetCADToolsMessage(rMessage)));
        raise_MessageArrived(kData);
      }
      catch (Exception ex)
      {
        Debug.WriteLine(ex);
        OnError(ex);
      }
    }
  }

  public partial class SiCAPIMessageGUICAISetValueLevel3
  {
    protected virtual unsafe void proxy(SiCRTMessageGUICAISetValueLevel3* rMessage)
    {
      try
      {
        NativeConvert.CopyCAISetValueMessage((SiCRTMessageGUICAISetValueLevel3*)m_pMessage, rMessage);
        // The cast above reinterprets the handler's m_pMessage as this message type before the
        // incoming one is copied into it.
        Consts.SCAISetValueMsgData kData = NativeConvert.ToManagedCAISetValueMsgData(NativeConvert.GetCAISetValueData(NativeConvert.GetCAISetValueMessage(rMessage)));
        raise_MessageArrived(kData);
      }
      catch (Exception ex)
      {
        Debug.WriteLine(ex);
        OnError(ex);
      }
    }
  }

  public partial class SiCAPIMessageGUICAMSetValueLevel3
  {
    protected virtual unsafe void proxy(SiCRTMessageGUICAMSetValueLevel3* rMessage)
    {
      try
      {
        NativeConvert.CopyCAMSetValueMessage((SiCRTMessageGUICAMSetValueLevel3*)m_pMessage, rMessage);
        // Converted from the incoming message, not from m_pMessage, just as in the other proxies.
        Consts.SiSCAMSetValueMsgData kData = NativeConvert.ToManagedCAMSetValueMsgData(NativeConvert.GetCAMSetValueData(NativeConvert.GetCAMSetValueMessage(rMessage)));
        raise_MessageArrived(kData);
      }
      catch (Exception ex)
      {
        Debug.WriteLine(ex);
        OnError(ex);
      }
    }
  }

  public partial class SiCAPIMessageGUISetUIValueLevel3
  {
    protected virtual unsafe void proxy(SiCRTMessageGUISetUIValueLevel3* rMessage)
    {
      try
      {
        NativeConvert.CopySetUIValueMessage((SiCRTMessageGUISetUIValueLevel3*)m_pMessage, rMessage);
        // MessageArrived is raised only after both the copy and this conversion have succeeded.
        Consts.SiSSetUIValueMsgData kData = NativeConvert.ToManagedSetUIValueMsgData(NativeConvert.GetSetUIValueData(NativeConvert.GetSetUIValueMessage(rMessage)));
        raise_MessageArrived(kData);
      }
      catch (Exception ex)
      {
        Debug.WriteLine(ex);
        OnError(ex);
      }
    }
  }
}
