/*
 * Provides a static performance and memory probe API and a disposable scope object. Both enable
 * flags start false, every probe method returns without doing anything, and the scope object
 * stores no identifier. Creating, renaming, ignoring or disposing a scope therefore has no effect
 * beyond suppressing finalization.
 */
using System;
using VelleVan.Consts;
using NLog;

namespace VelleVan
{
  public static class SiCAPIPerformanceProbe
  {
    static SiCAPIPerformanceProbe()
    {
      IsMemoryProbeEnabled = false;
      IsPerformanceProbeEnabled = false;
    }

    public static bool IsPerformanceProbeEnabled;
    public static bool IsMemoryProbeEnabled;

    public static void Begin(ValueType rsID)
    {
    }


    public static void Begin(String rsID)
    {
    }


    public static void Begin(String rsID, ValueType bWithProcessMemory)
    {
    }


    public static void End(ValueType rsID)
    {
    }


    public static void End(String rsID)
    {
    }

    public static void End(String rsID, ValueType bAccumulate)
    {
    }


    public static void Ignore(String rsID)
    {
    }

    public static void Dump(String rsFileName)
    {
    }


    public static void Dump(String rsFileName, ValueType bClearData)
    {
    }

    /// <summary>
    /// Returns a frequency of 1 boxed as an unsigned long, so callers must unbox it as ulong;
    /// dividing a tick count by it leaves the count unchanged.
    /// </summary>
    public static ValueType GetPerformanceFrequency()
    {
      return (ValueType)1UL;
    }

    public static void InsertMemoryProbe(String rsID, ValueType managedMemProbe, ValueType unmanagedMemProbe)
    {
    }
  }

  unsafe public class SiCAPIPPAuto : IDisposable
  {
    public SiCAPIPPAuto(String rsID)
    {
    }

    public SiCAPIPPAuto(String rsID, ValueType bWithProcessMemory, ValueType bAccumulate)
    {
    }

    public void Ignore()
    {
    }

    public void SetID(String rsID)
    {
    }


    unsafe protected virtual void Dispose(bool bDispose)
    {
    }

    unsafe public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    
  }
}
