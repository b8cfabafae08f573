/*
 * Tests for the hotkey dialog that drive it through reflection rather than real input: private
 * handlers are invoked by name, the entry text box is read from its field, and saved settings are
 * checked through IniProperties. Each test starts from the empty INI file set up by the
 * EmptyIniFile base. pressOk is needed because OK_Click shows a modal message box that would block
 * the test. It arms a timer that closes that box from inside its modal loop and hands back the
 * box's text.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace net.zaltaro.common.ui.Tests
{
    public class HotKeySetFormTests : EmptyIniFile
    {
        /// <summary>
        /// Lets a test check for a registration: the call returns false when the window holds no
        /// hotkey under that id, so it succeeds only if the form registered one.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// GetMethod returns null for a misspelled name, so Invoke then throws. Exceptions raised
        /// inside the handler arrive wrapped in TargetInvocationException.
        /// </summary>
        private static object call(HotKeySetForm form, string method, params object[] args)
        {
            return typeof(HotKeySetForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        private static TextBox textBox(HotKeySetForm form)
        {
            return (TextBox)typeof(HotKeySetForm).GetField("textBox1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void press(HotKeySetForm form, Keys keys)
        {
            // Modifiers travel as flags combined into the single Keys value, and the text box is
            // passed as sender.
            call(form, "ControlTextField_KeyDown", textBox(form), new KeyEventArgs(keys));
        }

        /// <summary>Presses OK and returns the text of the message box it shows, closing the box.</summary>
        private static string pressOk(HotKeySetForm form)
        {
            string shown = null;
            // This resolves to the Windows Forms timer, whose ticks run on the UI thread's message
            // loop. The modal message box pumps that loop, so a tick fires while OK_Click is still
            // blocked.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    // Forms without this field, the dialog under test among them, are skipped.
                    if (text == null) continue;
                    shown = (string)text.GetValue(open);
                    // The timer is stopped before the box closes so that a later tick cannot catch
                    // a different box.
                    timer.Stop();
                    open.Close();
                    return;
                }
            };
            timer.Start();
            call(form, "OK_Click", form, EventArgs.Empty);
            // If OK_Click showed no box, shown stays null and the timer is still running, so it is
            // stopped here to keep it from firing into later tests.
            timer.Stop();
            return shown;
        }

        [Fact]
        public void KeyDownShowsThePrefixesAndTheKey()
        {
            HotKeySetForm form = new HotKeySetForm(null);

            press(form, Keys.Control | Keys.K);
            Assert.Equal(ResourceStringLoader.GetString(417268296, 1938818194, 1782604287) + ResourceStringLoader.GetString(653890147, 1938818194, 1782604273) + ResourceStringLoader.GetString(1710773313, 1938818190, 1782604273) + "K", textBox(form).Text);

            // With only modifiers pressed, the text holds the prefixes and no key name. It also
            // replaces the earlier "K" text rather than appending to it.
            press(form, Keys.ShiftKey | Keys.Control | Keys.Shift);
            Assert.Equal(ResourceStringLoader.GetString(417268296, 1938818194, 1782604287) + ResourceStringLoader.GetString(653890147, 1938818194, 1782604273) + ResourceStringLoader.GetString(1793202080, 1938818238, 1782604257), textBox(form).Text);
        }

        [Fact]
        public void OkSavesAndRegistersThePressedCombination()
        {
            HotKeySetForm form = new HotKeySetForm(null);
            press(form, Keys.Control | Keys.Shift | Keys.K);

            Assert.Equal(ResourceStringLoader.GetString(650024197, 1938818542, 1782604283), pressOk(form));
            Assert.Equal(ResourceStringLoader.GetString(270692305, 1938818458, 1782604275), IniProperties.getValue(ResourceStringLoader.GetString(1490880474, 1938818160, 1782604283), ResourceStringLoader.GetString(1296681279, 1938818148, 1782604261)));
            Assert.Equal(ResourceStringLoader.GetString(909173133, 1938818492, 1782604275), IniProperties.getValue(ResourceStringLoader.GetString(1279432922, 1938818454, 1782604283), ResourceStringLoader.GetString(2070569688, 1938818488, 1782604263)));
            Assert.Equal(ResourceStringLoader.GetString(1978150351, 1938818518, 1782604275), IniProperties.getValue(ResourceStringLoader.GetString(433771923, 1938818474, 1782604283), ResourceStringLoader.GetString(1009114315, 1938818514, 1782604265)));
            // The key code is stored as its decimal integer: Keys.K is 75, so "75" is expected.
            Assert.Equal("" + (int)Keys.K, IniProperties.getValue(ResourceStringLoader.GetString(1212216465, 1938818508, 1782604283), ResourceStringLoader.GetString(1074376157, 1938818544, 1782604261)));

            // A dialog bound to another control cannot take the same combination.
            HotKeySetForm other = new HotKeySetForm(new Control());
            press(other, Keys.Control | Keys.Shift | Keys.K);
            // The combination registered by the first dialog's OK is still held, so this OK
            // reports a different message from the success text above.
            Assert.Equal(ResourceStringLoader.GetString(1199302586, 1938818532, 1782604283), pressOk(other));
        }

        [Fact]
        public void OkWithNoKeyPressedPromptsAndSavesNothing()
        {
            HotKeySetForm form = new HotKeySetForm(null);

            Assert.Equal(ResourceStringLoader.GetString(1955152897, 1938818170, 1782604287), pressOk(form));
            // No INI file appearing shows that nothing at all was written.
            Assert.False(File.Exists(iniPath));
            // Reading Handle creates the window if needed. The false result shows that id 1 was
            // never registered for it.
            Assert.False(UnregisterHotKey(form.Handle, 1));
        }

        [Fact]
        public void OpeningShowsTheSavedCombination()
        {
            HotKeySetForm empty = new HotKeySetForm(null);
            // Show raises Load, which fills the text box from the saved settings. With none saved,
            // the text is empty.
            empty.Show();
            Assert.Equal("", textBox(empty).Text);
            empty.Close();

            // Saved under the names, and with the values, that HotKeySetForm_Load reads: Alt and Shift with A.
            IniProperties.setValue(ResourceStringLoader.GetString(509655153, 1938818228, 1782604283), ResourceStringLoader.GetString(262891344, 1938818264, 1782604261), ResourceStringLoader.GetString(2134260743, 1938818110, 1782604275));
            IniProperties.setValue(ResourceStringLoader.GetString(1341050852, 1938818294, 1782604283), ResourceStringLoader.GetString(1422086590, 1938818078, 1782604265), ResourceStringLoader.GetString(427782209, 1938818136, 1782604275));
            // Keys.A is 65, so the key code is saved as "65".
            IniProperties.setValue(ResourceStringLoader.GetString(376617233, 1938818068, 1782604283), ResourceStringLoader.GetString(1611280949, 1938818104, 1782604261), "" + (int)Keys.A);

            HotKeySetForm form = new HotKeySetForm(null);
            form.Show();
            Assert.Equal(ResourceStringLoader.GetString(97715614, 1938818090, 1782604285) + ResourceStringLoader.GetString(347545895, 1938818088, 1782604273) + ResourceStringLoader.GetString(448635571, 1938818120, 1782604257) + "A", textBox(form).Text);
            form.Close();
        }
    }
}
