/*
 * Defines separator characters for identifier parts and a fluent identifier builder that keeps no
 * state. Every getter, including ToString, returns an empty string, and every setter overload
 * returns the same instance so calls can be chained. Disposal only suppresses finalization.
 */
using System;

namespace VelleVan
{
  public static class SiPPIdConsts
  {
    /// <summary>
    /// Each separator is a distinct ASCII control character below 0x20, so none matches printable
    /// text in a part. These fields are not readonly, so an assignment anywhere changes them for
    /// all users.
    /// </summary>
    public static char sepGrp = (char)0x1D;
    public static char sepCls = (char)0x11;
    public static char sepMth = (char)0x12;
    public static char sepId = (char)0x13;
    public static char sepPart = (char)0x14;
    public static char sepRE = (char)0x1E;
    public static char sepPath = (char)0x1C;
    public static char sepTid = (char)0x16;
    public static char sepEnd = (char)0x1F;
  }

  unsafe public class SiCPPIdAPI : IDisposable
  {
    public SiCPPIdAPI()
    {
    }

    unsafe public String Grp()
    {
      return String.Empty;
    }

    /// <summary>
    /// The bEraseExisting flag does not affect the result; the single-argument overload behaves the
    /// same way, returning this without storing the argument.
    /// </summary>
    unsafe public SiCPPIdAPI Grp(String rsArg, bool bEraseExisting)
    {
      return this;
    }

    unsafe public SiCPPIdAPI Grp(String rsArg)
    {
      return this;
    }

    unsafe public String Cls()
    {
      return String.Empty;
    }

    unsafe public SiCPPIdAPI Cls(String rsArg, bool bEraseExisting)
    {
      return this;
    }

    unsafe public SiCPPIdAPI Cls(String rsArg)
    {
      return this;
    }

    unsafe public String Mth()
    {
      return String.Empty;
    }

    unsafe public SiCPPIdAPI Mth(String rsArg, bool bEraseExisting)
    {
      return this;
    }

    unsafe public SiCPPIdAPI Mth(String rsArg)
    {
      return this;
    }

    unsafe public String Id()
    {
      return String.Empty;
    }

    unsafe public SiCPPIdAPI Id(String rsArg, bool bEraseExisting)
    {
      return this;
    }

    unsafe public SiCPPIdAPI Id(String rsArg)
    {
      return this;
    }

    unsafe public String Part()
    {
      return String.Empty;
    }

    unsafe public SiCPPIdAPI Part(String rsArg, bool bEraseExisting)
    {
      return this;
    }

    unsafe public SiCPPIdAPI Part(String rsArg)
    {
      return this;
    }

    unsafe public String RE()
    {
      return String.Empty;
    }

    unsafe public SiCPPIdAPI RE(String rsArg, bool bEraseExisting)
    {
      return this;
    }

    unsafe public SiCPPIdAPI RE(String rsArg)
    {
      return this;
    }

    unsafe public String Path()
    {
      return String.Empty;
    }

    unsafe public SiCPPIdAPI Path(String rsArg, bool bEraseExisting)
    {
      return this;
    }

    unsafe public SiCPPIdAPI Path(String rsArg)
    {
      return this;
    }

    unsafe public String Tid()
    {
      return String.Empty;
    }

    unsafe public SiCPPIdAPI Tid(String rsArg, bool bEraseExisting)
    {
      return this;
    }

    unsafe public SiCPPIdAPI Tid(String rsArg)
    {
      return this;
    }

    /// <summary>
    /// Returns an empty string whatever setters were called before, since none of them stores
    /// anything.
    /// </summary>
    unsafe public override String ToString()
    {
      return String.Empty;
    }


    /// <summary>
    /// Has no body, so Dispose only suppresses finalization.
    /// </summary>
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
