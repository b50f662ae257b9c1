/*
 * Serializable generic value payloads: SiSValueData carries uiDataTypes with int, string and bool
 * slots, and the set-value message and its response each pair that value with an EValueDataObject
 * target.
 */
using System;

namespace VelleVan.Consts
{
//**************************************************************
[Serializable]
public class SiSValueData
{
  public uint      uiDataTypes;
  public int       iVal;
  public string    sVal;
  public bool      bVal;
}

//**************************************************************
[Serializable]
public class SiSSetValueMsgData
{
  public EValueDataObject eDataObject;
  public SiSValueData ValueData;
}

//**************************************************************
[Serializable]
public class SiSSetValueResponse
{
  public EValueDataObject eDataObject;
  public SiSValueData ValueData;
}

} // namespace VelleVan.Consts
