/*
 * Partial handler for CAD set-value messages carrying SiSSetValueMsgData; CreateProxy wraps proxy
 * in a MsgProxy delegate that receives a pointer to the native level-3 message.
 */
using System;
using VelleVan.Consts;

namespace VelleVan
{
//**************************************************************
public partial class SiCAPIMessageGUICADSetValueLevel3 
   : SiCAPIMessageHandler<Consts.SiSSetValueMsgData>
{ 
  //**************************************************************
  protected override unsafe Delegate CreateProxy()
  {
    return new MsgProxy(proxy); 
  }

  //**************************************************************
  unsafe public delegate void MsgProxy(SiCRTMessageGUICADSetValueLevel3* rMessage);


}

} // namespace VelleVan
