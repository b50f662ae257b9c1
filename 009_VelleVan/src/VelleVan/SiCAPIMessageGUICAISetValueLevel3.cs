/*
 * Partial handler for CAI set-value messages carrying SCAISetValueMsgData; CreateProxy wraps proxy
 * in a MsgProxy delegate that receives a pointer to the native level-3 message.
 */
using System;
using VelleVan.Consts;

namespace VelleVan
{
//**************************************************************
public partial class SiCAPIMessageGUICAISetValueLevel3 
   : SiCAPIMessageHandler<Consts.SCAISetValueMsgData>
{ 
  //**************************************************************
  protected override unsafe Delegate CreateProxy()
  {
    return new MsgProxy(proxy); 
  }

  //**************************************************************
  unsafe public delegate void MsgProxy(SiCRTMessageGUICAISetValueLevel3* rMessage);


}

} // namespace VelleVan
