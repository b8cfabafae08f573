using System.IO;
using System.Windows.Forms;

namespace net.zaltaro.common.ui.Tests
{
    /// <summary>
    /// Starts each test from an empty INI file.
    /// </summary>
    public abstract class EmptyIniFile
    {
        protected static readonly string iniPath = Path.Combine(Application.StartupPath, "config.ini");

        protected EmptyIniFile()
        {
            File.Delete(iniPath);
        }
    }
}
