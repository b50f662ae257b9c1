/*
 * Win32 calls for windows: window and client rectangles in screen coordinates, the windows of the application
 * in their z-order, and the system menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace FenraNo.Helpers
{
    public static class SiCWin32Helper
    {
        /// <summary>
        /// The GetWindow command for the window next below in z-order.
        /// </summary>
        private const uint GW_HWNDNEXT = 2;

        public static class Types
        {
            /// <summary>
            /// The Win32 RECT: the edges of a rectangle, in pixels.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct RECT
            {
                public int left;
                public int top;
                public int right;
                public int bottom;

                /// <summary>
                /// Width and height are clamped to 0 because Rect throws on negative sizes, which
                /// an inverted RECT would give.
                /// </summary>
                public Rect ToSystemWindowsRect()
                {
                    return new Rect(left, top, Math.Max(0, right - left), Math.Max(0, bottom - top));
                }

                /// <summary>
                /// Each edge rounds to the nearest integer with Math.Round's default to-even rule:
                /// a Left of 10.5 becomes 10, and one of 11.5 becomes 12.
                /// </summary>
                public static RECT FromSystemWindowsRect(Rect rect)
                {
                    RECT result;
                    result.left = (int)Math.Round(rect.Left);
                    result.top = (int)Math.Round(rect.Top);
                    result.right = (int)Math.Round(rect.Right);
                    result.bottom = (int)Math.Round(rect.Bottom);
                    return result;
                }
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct POINT
            {
                public int x;
                public int y;
            }
        }

        /// <summary>
        /// The bounds of the window, maximised or minimised ones too, in device-independent units.
        /// </summary>
        public static Rect GetWindowRect(Window window)
        {
            // The handle is zero until the window's native window exists. In that case the WPF
            // properties are used, which are already in device-independent units.
            IntPtr handle = new WindowInteropHelper(window).Handle;
            Types.RECT rect;
            if (handle == IntPtr.Zero || !NativeMethods.GetWindowRect(handle, out rect))
                return new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight);

            Rect bounds = rect.ToSystemWindowsRect();
            PresentationSource source = PresentationSource.FromVisual(window);
            if (source != null && source.CompositionTarget != null)
            {
                // TransformFromDevice scales pixels to device-independent units. At 144 DPI, a
                // corner at 300 pixels maps to 200 units. Both corners are transformed, so the
                // position scales as well as the size.
                Matrix fromDevice = source.CompositionTarget.TransformFromDevice;
                bounds = new Rect(fromDevice.Transform(bounds.TopLeft), fromDevice.Transform(bounds.BottomRight));
            }
            return bounds;
        }

        /// <summary>
        /// The client area of the window in screen coordinates, in pixels.
        /// </summary>
        public static Types.RECT GetClientRectScreenCoords(IntPtr hwnd)
        {
            Types.RECT rect;
            // GetClientRect reports the client area with its origin at 0,0, so both corners are
            // then mapped to screen coordinates one by one.
            if (!NativeMethods.GetClientRect(hwnd, out rect))
                throw new Win32Exception(Marshal.GetLastWin32Error());

            var topLeft = new Types.POINT { x = rect.left, y = rect.top };
            var bottomRight = new Types.POINT { x = rect.right, y = rect.bottom };
            // The short-circuit means the second corner is not converted once the first conversion
            // fails.
            if (!NativeMethods.ClientToScreen(hwnd, ref topLeft) || !NativeMethods.ClientToScreen(hwnd, ref bottomRight))
                throw new Win32Exception(Marshal.GetLastWin32Error());

            rect.left = topLeft.x;
            rect.top = topLeft.y;
            rect.right = bottomRight.x;
            rect.bottom = bottomRight.y;
            return rect;
        }

        /// <summary>
        /// The windows, topmost first, in the z-order of the desktop. Windows without a handle yet come last, in
        /// the order given.
        /// </summary>
        public static List<Window> SortWindowsTopToBottom(IEnumerable<Window> windows)
        {
            // Materialised so the sequence is read only once but used three times below.
            var unsorted = windows.ToList();
            var byHandle = new Dictionary<IntPtr, Window>();
            var withoutHandle = new List<Window>();
            foreach (var window in unsorted)
            {
                IntPtr handle = new WindowInteropHelper(window).Handle;
                // A later entry whose handle was already seen is treated like a window without a
                // handle and goes to the end.
                if (handle == IntPtr.Zero || byHandle.ContainsKey(handle))
                    withoutHandle.Add(window);
                else
                    byHandle.Add(handle, window);
            }

            var sorted = new List<Window>(unsorted.Count);
            // GetTopWindow with a zero handle starts at the topmost top-level window. The walk
            // stops early once every listed window is found.
            for (IntPtr hwnd = NativeMethods.GetTopWindow(IntPtr.Zero);
                 hwnd != IntPtr.Zero && byHandle.Count > 0;
                 hwnd = NativeMethods.GetWindow(hwnd, GW_HWNDNEXT))
            {
                Window window;
                if (byHandle.TryGetValue(hwnd, out window))
                {
                    sorted.Add(window);
                    // Removing found windows leaves only the unreached ones in byHandle for the
                    // AddRange below, and lets the loop condition end the walk.
                    byHandle.Remove(hwnd);
                }
            }
            // windows the z-order walk did not reach keep their place in the given order
            sorted.AddRange(unsorted.Where(w => byHandle.ContainsValue(w)));
            sorted.AddRange(withoutHandle);
            return sorted;
        }

        /// <summary>
        /// Passes straight through to user32.
        /// </summary>
        public static IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert)
        {
            return NativeMethods.GetSystemMenu(hWnd, bRevert);
        }

        /// <summary>
        /// EnableMenuItem returns the item's previous state, or -1 when the menu has no such item.
        /// </summary>
        public static int EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable)
        {
            return NativeMethods.EnableMenuItem(hMenu, uIDEnableItem, uEnable);
        }

        /// <summary>
        /// Private, so user32 is reached only through the wrappers above.
        /// </summary>
        private static class NativeMethods
        {
            [DllImport("user32.dll", SetLastError = true)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool GetWindowRect(IntPtr hWnd, out Types.RECT lpRect);

            [DllImport("user32.dll", SetLastError = true)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool GetClientRect(IntPtr hWnd, out Types.RECT lpRect);

            [DllImport("user32.dll", SetLastError = true)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool ClientToScreen(IntPtr hWnd, ref Types.POINT lpPoint);

            [DllImport("user32.dll")]
            public static extern IntPtr GetTopWindow(IntPtr hWnd);

            [DllImport("user32.dll", SetLastError = true)]
            public static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

            [DllImport("user32.dll")]
            public static extern IntPtr GetSystemMenu(IntPtr hWnd, [MarshalAs(UnmanagedType.Bool)] bool bRevert);

            [DllImport("user32.dll")]
            public static extern int EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);
        }
    }
}
