// Stand-in for SiEffects.SiCEffectsHelper of the outside effects library: the factors by which the system DPI
// scales device pixels against WPF's 96 units an inch.
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace SiEffects
{
    public static class SiCEffectsHelper
    {
        private const int LOGPIXELSX = 88;
        private const int LOGPIXELSY = 90;

        private static Point? _systemDpiFactors;

        /// <summary>System DPI divided by 96, for X and Y; 1 where the system DPI can't be read.</summary>
        public static Point SystemDpiFactors
        {
            get
            {
                if (_systemDpiFactors == null)
                    _systemDpiFactors = ReadSystemDpiFactors();
                return _systemDpiFactors.Value;
            }
        }

        private static Point ReadSystemDpiFactors()
        {
            try
            {
                IntPtr hdc = GetDC(IntPtr.Zero);
                if (hdc != IntPtr.Zero)
                {
                    try
                    {
                        return new Point(GetDeviceCaps(hdc, LOGPIXELSX) / 96d, GetDeviceCaps(hdc, LOGPIXELSY) / 96d);
                    }
                    finally
                    {
                        ReleaseDC(IntPtr.Zero, hdc);
                    }
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
            return new Point(1d, 1d);
        }

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
    }
}
