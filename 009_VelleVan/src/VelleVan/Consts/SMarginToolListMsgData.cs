/*
 * Serializable list of margin tool states; toolList starts null and must be assigned before items
 * are added.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{

//**************************************************************
[Serializable]
public class SMarginToolListMsgData
{
  public List<SMarginToolInfo> toolList;
}

} // namespace VelleVan.Consts
