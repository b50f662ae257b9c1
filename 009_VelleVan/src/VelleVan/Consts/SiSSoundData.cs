/*
 * Serializable sound request carrying a type, flags and thread id.
 */
using System;

namespace VelleVan.Consts
{
  [Serializable]
  public class SiSSoundData
  {
    public ESoundType eType;
    public ESoundFlags eFlags;
    public uint uiThreadID;

    public SiSSoundData()
    {
    }
  }
}
