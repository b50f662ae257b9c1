/*
 * Partial handler for CAM set-value messages carrying SiSCAMSetValueMsgData; CreateProxy wraps
 * proxy in a MsgProxy delegate that receives a pointer to the native level-3 message.
 */
using System;
using VelleVan.Consts;

namespace VelleVan
{
//**************************************************************
public partial class SiCAPIMessageGUICAMSetValueLevel3 
   : SiCAPIMessageHandler<Consts.SiSCAMSetValueMsgData>
{ 
  //**************************************************************
  protected override unsafe Delegate CreateProxy()
  {
    return new MsgProxy(proxy); 
  }

  //**************************************************************
  unsafe public delegate void MsgProxy(SiCRTMessageGUICAMSetValueLevel3* rMessage);


}

} // namespace VelleVan
