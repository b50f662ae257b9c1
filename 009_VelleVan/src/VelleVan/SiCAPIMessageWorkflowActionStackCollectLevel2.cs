/*
 * Wraps a level-2 stack-collect workflow message: GetAction casts the native action to its enum,
 * and Post accepts only boxed values of exactly that enum type.
 */
using System;
using VelleVan.Consts;

namespace VelleVan
{
  unsafe public partial class SiCAPIMessageWorkflowActionStackCollectLevel2 : SiCAPIMessageBase
  {
    public EWorkflowMessageMapLevel2StackCollect GetAction()
    {
      return (EWorkflowMessageMapLevel2StackCollect)((SiCRTMessageWorkflowActionStackCollectLevel2*)m_pMessage)->_cb_GetAction();
    }

    public override void Post(Object obj)
    {
      if (obj.GetType() == typeof(EWorkflowMessageMapLevel2StackCollect))
      {
        Post((EWorkflowMessageMapLevel2StackCollect)obj);
      }
      else
      {
        throw new ArgumentException();
      }
    }
  }
}
