using System;
using System.Windows.Forms;

namespace NetFormEditor
{
    internal static class Program
    {
        /// <summary>
        /// MainForm shows itself: standalone with Show, embedded with ShowDialog, which returns only
        /// when the form has closed. So the message loop runs only for a form that is still visible.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            var mainForm = new MainForm(args);
            if (mainForm.Visible)
            {
                Application.Run(mainForm);
            }
        }
    }
}
