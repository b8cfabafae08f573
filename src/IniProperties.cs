using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace net.zaltaro.common.ui
{
    /// <summary>
    /// Keeps key=value lines under [section] lines in one UTF-8 INI file in the program's folder.
    /// Names are matched exactly, as they are written.
    /// </summary>
    class IniProperties
    {
        private static readonly string iniPath = Path.Combine(Application.StartupPath, "config.ini");

        /// <summary>
        /// Returns the value, or null where the file, the section or the key is missing.
        /// </summary>
        public static string getValue(string section, string key)
        {
            if (!File.Exists(iniPath)) return null;
            List<string> lines = new List<string>(File.ReadAllLines(iniPath, Encoding.UTF8));
            int sectionEnd;
            int index = findKey(lines, section, key, out sectionEnd);
            return index < 0 ? null : lines[index].Substring(key.Length + 1);
        }

        /// <summary>
        /// Replaces the key's value, or adds the key, and its section, where missing. Every other
        /// line stays as it was.
        /// </summary>
        public static void setValue(string section, string key, string value)
        {
            List<string> lines = File.Exists(iniPath) ? new List<string>(File.ReadAllLines(iniPath, Encoding.UTF8)) : new List<string>();
            int sectionEnd;
            int index = findKey(lines, section, key, out sectionEnd);
            if (index >= 0)
            {
                lines[index] = key + "=" + value;
            }
            else
            {
                if (sectionEnd < 0)
                {
                    lines.Add("[" + section + "]");
                    sectionEnd = lines.Count;
                }
                lines.Insert(sectionEnd, key + "=" + value);
            }
            File.WriteAllLines(iniPath, lines, new UTF8Encoding(false));
        }

        /// <summary>
        /// Returns the index of the key's line in the section, or -1. sectionEnd is the index after
        /// the section's last line, or -1 where the section is missing.
        /// </summary>
        private static int findKey(List<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i];
                if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                {
                    inSection = line == "[" + section + "]";
                    if (inSection) sectionEnd = i + 1;
                }
                else if (inSection)
                {
                    if (line.StartsWith(key + "=", StringComparison.Ordinal)) return i;
                    sectionEnd = i + 1;
                }
            }
            return -1;
        }
    }
}
