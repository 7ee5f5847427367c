using System;
using System.Diagnostics;

namespace NetFormEditor
{
    /// <summary>
    /// Hands the mapping log to the user's mail program as a new message.
    /// </summary>
    public sealed class LogSender
    {
        public void Send(string log)
        {
            var info = new ProcessStartInfo();
            info.FileName = "mailto:?body=" + Uri.EscapeDataString(log);
            info.UseShellExecute = true;
            Process.Start(info);
        }
    }
}
