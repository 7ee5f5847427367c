using System;
using System.Windows.Forms;

namespace NetFormEditor
{
    /// <summary>
    /// The host window, given by its handle, as the owner of a dialog.
    /// </summary>
    public sealed class WindowWrapper : IWin32Window
    {
        private readonly IntPtr handle;

        public WindowWrapper(IntPtr handle)
        {
            this.handle = handle;
        }

        public IntPtr Handle
        {
            get { return handle; }
        }
    }
}
