/*
 * Serializable request and response payloads for CAM value updates; each pairs an
 * ECAMValueDataObject naming the target with a SiSCAMValueData value.
 */
using System;

namespace VelleVan.Consts
{
//**************************************************************
[Serializable]
public class SiSCAMSetValueMsgData
{
  public ECAMValueDataObject eDataObject;
  public SiSCAMValueData ValueData;
}

//**************************************************************
[Serializable]
public class SiSCAMSetValueResponse
{
  public ECAMValueDataObject eDataObject;
  public SiSCAMValueData ValueData;
}

} // namespace VelleVan.Consts
