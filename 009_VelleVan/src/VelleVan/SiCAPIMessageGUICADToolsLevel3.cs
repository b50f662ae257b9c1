/*
 * Partial handler for CAD tool-list messages carrying SToolListMsgData; CreateProxy wraps proxy in
 * a MsgProxy delegate that receives a pointer to the native level-3 message.
 */
using System;
using VelleVan.Consts;

namespace VelleVan
{
//**************************************************************
public partial class SiCAPIMessageGUICADToolsLevel3 : SiCAPIMessageHandler<Consts.SToolListMsgData>
{ 
  //**************************************************************
  protected override unsafe Delegate CreateProxy()
  {
    return new MsgProxy(proxy); 
  }

  //**************************************************************
  unsafe public delegate void MsgProxy(SiCRTMessageGUICADToolsLevel3* rMessage);

}

} // namespace VelleVan
