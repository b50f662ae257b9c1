/*
 * Handler for CAI show-live-image messages. CreateProxy wraps proxy in a MsgProxy delegate that
 * takes the native message pointer. proxy assigns that message into the handler's own m_pMessage,
 * marshals its parameter block into SiSShowLiveImageParams and raises MessageArrived, and any
 * failure goes to debug output and OnError.
 */
using System;
using System.Diagnostics;
using VelleVan.Consts;

namespace VelleVan
{
//**************************************************************
public class SiCAPIMessageGUICAIShowLiveImageLevel3 
   : SiCAPIMessageHandler<Consts.SiSShowLiveImageParams>
{ 
  //**************************************************************
  protected override unsafe Delegate CreateProxy()
  {
    return new MsgProxy(proxy); 
  }

  //**************************************************************
  protected virtual unsafe void proxy(SiCRTMessageGUICAIShowLiveImageLevel3* rMessage)
  {
    try
    {
      // Assigns the incoming message into m_pMessage before marshalling, so the handler's stored
      // message matches the one just delivered even if marshalling later throws.
      Module1.AssignCAIShowLiveImageMessage((SiCRTMessageGUICAIShowLiveImageLevel3*)this.m_pMessage, rMessage);
      // Marshals from rMessage rather than m_pMessage: message data, then its parameter pointer,
      // then a managed copy; an exception anywhere in this chain lands in the catch below.
      Consts.SiSShowLiveImageParams Data = Module1.MarshalShowLiveImageParamsData(Module1.GetShowLiveImageParamsDataPointer(Module1.GetCAIShowLiveImageMessageData(rMessage)));

      raise_MessageArrived(Data);
    }
    catch(Exception e)
    {
       Debug.WriteLine(e);
       OnError(e);
    }
  }

  //**************************************************************
  unsafe public delegate void MsgProxy(SiCRTMessageGUICAIShowLiveImageLevel3* rMessage);
}

} // namespace VelleVan
