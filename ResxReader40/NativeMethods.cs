/*
 * Declares the user32 and gdi32 entry points and the structs they marshal. Win32RECT fills itself
 * from a window handle through the private GetWindowRect import. GetComboBoxEditBoxHandle wraps
 * GetComboBoxInfo so callers get the combo box's edit handle or IntPtr.Zero.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ResxReader40
{
    /// <summary>
    /// The Win32 declarations that Win32ApiInteraction calls.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Sequential layout keeps the four ints in the left, top, right, bottom order that the
        /// Win32 RECT uses.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Win32RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;

            /// <summary>
            /// Right and bottom lie one past the last pixel, so left 10 and right 110 give a width
            /// of 100.
            /// </summary>
            public int Width
            {
                get { return right - left; }
            }

            public int Height
            {
                get { return bottom - top; }
            }

            /// <summary>
            /// Fills this rectangle with the window's screen rectangle; an unknown window leaves it
            /// empty.
            /// </summary>
            public void GetWindowRect(int handle)
            {
                // The int handle is wrapped in an IntPtr, and the out parameter writes straight
                // into this struct.
                NativeMethods.GetWindowRect(new IntPtr(handle), out this);
            }
        }

        /// <summary>
        /// Field order follows the Win32 COMBOBOXINFO layout; hwndItem is the edit part's handle.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct ComboBoxInfo
        {
            public int cbSize;
            public Win32RECT rcItem;
            public Win32RECT rcButton;
            public int stateButton;
            public IntPtr hwndCombo;
            public IntPtr hwndItem;
            public IntPtr hwndList;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetWindowRect(IntPtr hWnd, out Win32RECT lpRect);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowText(int hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll")]
        public static extern int SendMessage(uint hWnd, uint Msg, uint wParam, uint lParam);

        [DllImport("user32.dll")]
        public static extern int EnableMenuItem(uint hMenu, int uIDEnableItem, int uEnable);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetComboBoxInfo(IntPtr hwndCombo, ref ComboBoxInfo pcbi);

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool BitBlt(uint hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop);

        /// <summary>
        /// The handle of the combo box's edit part.
        /// </summary>
        public static IntPtr GetComboBoxEditBoxHandle(IntPtr hWndCombo)
        {
            var info = new ComboBoxInfo();
            // GetComboBoxInfo needs cbSize set to the unmanaged size of the struct before the
            // call.
            info.cbSize = Marshal.SizeOf(info);
            // When the call fails, IntPtr.Zero is returned, so callers test for zero before using
            // the handle.
            return GetComboBoxInfo(hWndCombo, ref info) ? info.hwndItem : IntPtr.Zero;
        }
    }
}
