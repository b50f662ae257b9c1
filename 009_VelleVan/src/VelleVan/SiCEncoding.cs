using System;
using System.Text;
using System.Runtime.InteropServices;

namespace VelleVan
{
  unsafe internal class SiCEncoding
  {
    private Encoding encoding;

    public SiCEncoding(Encoding encoding)
    {
      this.encoding = encoding;
    }

    public SiCEncoding()
    {
      this.encoding = Encoding.Default;
    }

    public static readonly SiCEncoding Default = new SiCEncoding();
    public static readonly SiCEncoding Console = new SiCEncoding(System.Console.OutputEncoding);

    /// <summary>
    /// Frees a native string allocated on the global heap.
    /// </summary>
    /// <param name="bytes">Pointer to sbyte</param>
    public static void Free(sbyte* bytes)
    {
      IntPtr p = new IntPtr(bytes);
      Marshal.FreeHGlobal(p);
    }

    /// <summary>
    /// Copy a native Ascii string to a managed string
    /// </summary>
    /// <param name="string">A pointer to a native string</param>
    /// <returns>A managed string</returns>
    public string GetString(sbyte* @string)
    {
      if (@string == null)
      {
        throw new ArgumentNullException("string");
      }
      Byte[] bytes;
      int length = kernelDL.lstrlenA(@string);
      bytes = new Byte[length];
      IntPtr p = new IntPtr(@string);
      Marshal.Copy(p, bytes, 0, length);
      return encoding.GetString(bytes);
    }
  }
}
