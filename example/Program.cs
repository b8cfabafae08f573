using System;
using System.Windows.Forms;
using net.zaltaro.common.ui;

namespace net.zaltaro.common.ui.example
{
    /// <summary>
    /// Opens the hotkey dialog as a host program would, bound to the dialog itself.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new HotKeySetForm(null));
        }
    }
}
