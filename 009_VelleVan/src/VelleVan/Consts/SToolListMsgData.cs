/*
 * Serializable list of restoration tool states paired with a sliderInfo range record; toolList
 * starts null.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{

//**************************************************************
[Serializable]
public class SToolListMsgData
{
  public List<SToolInfo> toolList;
  public SiSRangeInfo    sliderInfo;
}

} // namespace VelleVan.Consts
