/*
 * Wraps native window calls behind managed signatures, converting handles and parameters into the
 * forms NativeMethods takes, and publishes window message, hit-test, menu and style constants.
 * HideFromAlTab reads and rewrites a window's extended style.
 */
using System;
using System.Text;

namespace ResxReader40
{
    /// <summary>
    /// Represents Win32api interaction.
    /// </summary>
    public static class Win32ApiInteraction
    {
        private const int GWL_EXSTYLE = -20;

        /// <summary>
        /// CS_NOCLOSE and WM_MOUSEMOVE share the value 0x0200 but belong to different sets, class
        /// style and message, so a value alone does not tell them apart.
        /// </summary>
        public const int CS_NOCLOSE = 0x0200; // enables/disables Close Btn in Sys Menu
        public const uint WM_MOUSEMOVE = 0x0200;
        public const uint WM_SETREDRAW = 0x000B;
        public const uint WM_NCHITTEST = 0x0084;
        public const uint HTRIGHT = 11;
        public const uint HTBOTTOM = 15;
        public const uint HTBOTTOMRIGHT = 17;
        public const int HTCAPTION = 2;
        public const int MF_BYCOMMAND = 0x00000000;
        public const int MF_DISABLED = 0x00000002;
        public const int MF_GRAYED = 0x00000001;
        public const int SC_MOVE = 0xF010;
        public const int WM_INITMENUPOPUP = 0x0117;
        public const int WM_KEYDOWN = 0x100;

        public const int WM_KEYUP = 257; // KeyUp
        public const int WM_LBUTTONDBLCLK = 0x0203;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_LBUTTONUP = 0x0202;
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int WM_SYSCOMMAND = 0x112;
        private const int WS_EX_APPWINDOW = 0x00040000;
        private const int WS_EX_TOOLWINDOW = 0x00000080;


        /// <summary>
        /// Get combobox edit handle
        /// </summary>
        public static IntPtr GetComboBoxEditBoxHandle(IntPtr HWndCombo)
        {
            return NativeMethods.GetComboBoxEditBoxHandle(HWndCombo);
        }
        
        public static bool BitBlt(IntPtr hdc, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop)
        {
            // The handle must fit in 32 bits: the explicit IntPtr-to-int conversion throws
            // OverflowException otherwise, and the int bits are then reinterpreted as uint.
            return NativeMethods.BitBlt((uint)(int)hdc, nXDest, nYDest, nWidth, nHeight, hdcSrc, nXSrc, nYSrc, dwRop);
        }
        
        public static int EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable)
        {
            return NativeMethods.EnableMenuItem((uint)(int)hMenu, uIDEnableItem, uEnable);
        }
        
        public static int SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam)
        {
            return NativeMethods.SendMessage((uint)(int)hWnd, Msg, (uint)wParam, (uint)lParam);
        }
        
        public static System.Drawing.Rectangle GetWindowRectangle(int handle)
        {
            NativeMethods.Win32RECT windowRect = new NativeMethods.Win32RECT();
            windowRect.GetWindowRect(handle);
            return new System.Drawing.Rectangle(windowRect.left,windowRect.top,windowRect.Width,windowRect.Height);
        }
        
        public static void HideFromAlTab(IntPtr handle)
        {
            // Sets WS_EX_TOOLWINDOW and clears WS_EX_APPWINDOW in one read-modify-write, keeping
            // every other extended style bit as it was.
            NativeMethods.SetWindowLong(handle, GWL_EXSTYLE, (NativeMethods.GetWindowLong(handle, GWL_EXSTYLE) | WS_EX_TOOLWINDOW) & ~WS_EX_APPWINDOW);
        }
        
        public static bool IsValidWindowHandle(int handle)
        {
            var str = new StringBuilder(WM_KEYDOWN);
            // WM_KEYDOWN's value, 256, serves as both the buffer capacity and the limit passed;
            // the result is true only when the call returns a positive count.
            return (NativeMethods.GetWindowText(handle, str, WM_KEYDOWN) > 0);
        }
    }
}
