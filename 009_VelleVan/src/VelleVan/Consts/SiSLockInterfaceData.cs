/*
 * Serializable lock request whose constructor defaults to locking without visualization and no
 * cursor delay, and records the Win32 id of the constructing thread.
 */
using System;
using System.Runtime.InteropServices;

namespace VelleVan.Consts
{
  [Serializable]
  public class SiSLockInterfaceData
  {
    public ELockInterfaceID eID;
    public ELockInterfaceMode eMode;
    public ELockInterfaceFlags eFlags;
    public uint uiThreadID;
    public int cursorDelayTime;

    public SiSLockInterfaceData()
    {
      eMode = ELockInterfaceMode.eLIFM_NoVisualize;
      eFlags = ELockInterfaceFlags.eLIFF_Lock;
      uiThreadID = GetCurrentThreadId();
      cursorDelayTime = 0;
    }

    [DllImport("kernel32.dll")]
    private static extern uint GetCurrentThreadId();
  }
}
