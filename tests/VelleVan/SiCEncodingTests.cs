/*
 * Tests SiCEncoding.GetString, which reads a native zero-terminated string using the encoding
 * passed to the constructor.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using VelleVan;
using Xunit;

namespace Tests.VelleVan
{
    public class SiCEncodingTests
    {
        // GetString takes a native sbyte*; the test project has no unsafe code, so it calls through reflection.
        private static object GetString(SiCEncoding encoding, IntPtr native)
        {
            try
            {
                return typeof(SiCEncoding).GetMethod("GetString").Invoke(encoding, new object[] { native });
            }
            catch (TargetInvocationException e)
            {
                // Rethrowing the inner exception lets Assert.Throws see the ArgumentNullException
                // itself instead of a TargetInvocationException.
                throw e.InnerException;
            }
        }

        [Fact]
        public void GetStringReadsTheNativeStringUpToItsEndInTheGivenEncoding()
        {
            Encoding latin1 = Encoding.GetEncoding("iso-8859-1");
            // Latin-1 writes one byte per character, and the bytes go on past the first zero, so
            // the expected "Grüße" proves that reading stops at that zero.
            byte[] bytes = latin1.GetBytes("Grüße\0rest\0");
            IntPtr native = Marshal.AllocHGlobal(bytes.Length);
            Marshal.Copy(bytes, 0, native, bytes.Length);

            object text = GetString(new SiCEncoding(latin1), native);

            Marshal.FreeHGlobal(native);
            Assert.Equal("Grüße", text);
        }

        [Fact]
        public void GetStringRefusesANullString()
        {
            Assert.Throws<ArgumentNullException>(() => GetString(SiCEncoding.Default, IntPtr.Zero));
        }
    }
}
