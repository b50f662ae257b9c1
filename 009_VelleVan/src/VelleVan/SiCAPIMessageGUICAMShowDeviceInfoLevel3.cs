/*
 * Handler for CAM show-device-info messages. CreateProxy wraps proxy in a MsgProxy delegate that
 * takes the native message pointer. proxy assigns that message into m_pMessage, marshals its
 * device info block into SiSDeviceInfo and raises MessageArrived, and any failure goes to debug
 * output and OnError.
 */
using System;
using System.Diagnostics;
using VelleVan.Consts;

namespace VelleVan
{
//**************************************************************
public class SiCAPIMessageGUICAMShowDeviceInfoLevel3 
   : SiCAPIMessageHandler<Consts.SiSDeviceInfo>
{ 
  //**************************************************************
  protected override unsafe Delegate CreateProxy()
  {
    return new MsgProxy(proxy); 
  }

  //**************************************************************
  protected virtual unsafe void proxy(SiCRTMessageGUICAMShowDeviceInfoLevel3* rMessage)
  {
    try
    {
      // Stores the incoming message in m_pMessage first, so the handler keeps it even if the
      // marshalling on the next line throws.
      Module1.AssignCAMShowDeviceInfoMessage((SiCRTMessageGUICAMShowDeviceInfoLevel3*)this.m_pMessage, rMessage);
      // Marshals from rMessage: message data, then the device info pointer, then a managed
      // SiSDeviceInfo copy.
      Consts.SiSDeviceInfo Data = Module1.MarshalDeviceInfoData(Module1.GetDeviceInfoDataPointer(Module1.GetCAMShowDeviceInfoMessageData(rMessage)));

      raise_MessageArrived(Data);
    }
    catch(Exception e)
    {
       Debug.WriteLine(e);
       OnError(e);
    }
  }

  //**************************************************************
  unsafe public delegate void MsgProxy(SiCRTMessageGUICAMShowDeviceInfoLevel3* rMessage);
}

} // namespace VelleVan
