/*
 * Serializable request and response payloads for CAI value updates; each pairs an
 * ECAIValueDataObject naming the target with an SCAIValueData holding the value.
 */
using System;

namespace VelleVan.Consts
{
//**************************************************************
[Serializable]
public class SCAISetValueMsgData
{
  public ECAIValueDataObject eDataObject;
  public SCAIValueData ValueData;
}

//**************************************************************
[Serializable]
public class SCAISetValueResponse
{
  public ECAIValueDataObject eDataObject;
  public SCAIValueData ValueData;
}

} // namespace VelleVan.Consts
