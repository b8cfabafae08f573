/*
 * A small fixed dialog lets the user pick a global shortcut by pressing it in a text box. The
 * key-down handler shows the combination as text and keeps the last KeyEventArgs. OK turns that
 * event's Alt, Control and Shift flags into a modifier mask, saves the flags and key code through
 * IniProperties, and passes them to HotKeyUtil.registerHotKeyEx with the bound control. On load
 * the saved values are read back to show the current shortcut. Control names, captions and
 * settings keys all come from ResourceStringLoader.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace net.zaltaro.common.ui
{
    public class HotKeySetForm : Form
    {
    /// <summary>
    /// The control given here receives the hotkey registration; when it is null the form itself is
    /// used, so OK never passes null to registerHotKeyEx.
    /// </summary>
    public HotKeySetForm(Control control)
    {
      this.control = control;
      if (control == null) this.control = this;
      InitializeComponent();
    }

        /// <summary>
        /// Standard designer disposal: components is disposed only when disposing is true and the
        /// container exists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a group box holding a text box at (6, 20) and a button at (6, 61), and wires
        /// KeyDown, KeyUp, Click and Load to the handlers below. A fixed dialog border without
        /// maximize or minimize keeps the 235 by 123 client size.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HotKeySetForm));
            this.groupBox1 = new GroupBox();
            this.button1 = new Button();
            this.textBox1 = new TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = ResourceStringLoader.GetString(851489662, 1938818314, 1782604259);
            this.groupBox1.Size = new System.Drawing.Size(211, 100);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = ResourceStringLoader.GetString(565858544, 1938818364, 1782604263);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(6, 61);
            this.button1.Name = ResourceStringLoader.GetString(549313713, 1938818350, 1782604287);
            this.button1.Size = new System.Drawing.Size(189, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = ResourceStringLoader.GetString(1062300059, 1938818338, 1782604277);
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += this.OK_Click;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(6, 20);
            this.textBox1.Name = ResourceStringLoader.GetString(1660898728, 1938818386, 1782604257);
            this.textBox1.Size = new System.Drawing.Size(189, 21);
            this.textBox1.TabIndex = 4;
            this.textBox1.KeyDown += this.ControlTextField_KeyDown;
            this.textBox1.KeyUp += this.ControlTextField_KeyUp;
            // 
            // HotKeySetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(235, 123);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject(ResourceStringLoader.GetString(637403267, 1938818374, 1782604261))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceStringLoader.GetString(508673532, 1938818412, 1782604267);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ResourceStringLoader.GetString(1804101694, 1938818404, 1782604281);
            this.Load += this.HotKeySetForm_Load;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private IContainer components;
        private GroupBox groupBox1;
        private TextBox textBox1;
        private Button button1;
        //最新的按键事件
        private KeyEventArgs newEvent;
        //快捷键绑定的控件
        private Control control;

        /// <summary>
        /// The settings are written before registration, so the saved values stay even when
        /// registration fails. Any exception is shown in a message box.
        /// </summary>
        private void OK_Click(Object sender, EventArgs e)
        {
            // HotKeyUtil.registerHotKey(this) runs before the null check, so it is called even
            // when no key has been pressed yet; everything after the check needs newEvent set by
            // ControlTextField_KeyDown.
            try
            {
                HotKeyUtil.registerHotKey(this);

                if (newEvent == null)
                {
                    MessageBox.Show(ResourceStringLoader.GetString(1955152897, 1938818170, 1782604287));
                    return;
                }
                //保存快捷键信息
                IniProperties.setValue(ResourceStringLoader.GetString(1490880474, 1938818160, 1782604283), ResourceStringLoader.GetString(1296681279, 1938818148, 1782604261), newEvent.Alt ? ResourceStringLoader.GetString(351923635, 1938818456, 1782604275) : ResourceStringLoader.GetString(270692305, 1938818458, 1782604275));
                IniProperties.setValue(ResourceStringLoader.GetString(1279432922, 1938818454, 1782604283), ResourceStringLoader.GetString(2070569688, 1938818488, 1782604263), newEvent.Control ? ResourceStringLoader.GetString(909173133, 1938818492, 1782604275) : ResourceStringLoader.GetString(793183965, 1938818494, 1782604275));
                IniProperties.setValue(ResourceStringLoader.GetString(433771923, 1938818474, 1782604283), ResourceStringLoader.GetString(1009114315, 1938818514, 1782604265), newEvent.Shift ? ResourceStringLoader.GetString(1978150351, 1938818518, 1782604275) : ResourceStringLoader.GetString(1025726315, 1938818512, 1782604275));
                // The key code is stored as its decimal integer text, for example Keys.A as "65",
                // which HotKeySetForm_Load parses back with Int32.Parse.
                IniProperties.setValue(ResourceStringLoader.GetString(1212216465, 1938818508, 1782604283), ResourceStringLoader.GetString(1074376157, 1938818544, 1782604261), "" + (int)newEvent.KeyCode);
                
                //设置快捷键
                uint modKey = (uint)(newEvent.Alt ? 1 : 0) | (uint)(newEvent.Control ? 2 : 0) | (uint)(newEvent.Shift ? 4 : 0);
                // The modifier bits are Alt 1, Control 2 and Shift 4, so Ctrl+Shift gives 6. These
                // match the Win32 MOD_ALT, MOD_CONTROL and MOD_SHIFT flags. KeyCode is passed as the
                // virtual-key code: Mono's KeyValue keeps the modifier bits as well.
                bool isSuccess = HotKeyUtil.registerHotKeyEx(control, modKey, (uint)newEvent.KeyCode);
                // The result only chooses which message is shown; the values saved above are not
                // rolled back.
                if(isSuccess)
                {
                    MessageBox.Show(ResourceStringLoader.GetString(650024197, 1938818542, 1782604283));
                }
                else
                {
                    MessageBox.Show(ResourceStringLoader.GetString(1199302586, 1938818532, 1782604283));
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the settings store or from registration end up here, and the
                // dialog stays open.
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Reads the three modifier flags and the key code saved by OK_Click and rebuilds the text
        /// the key-down handler would show. The flags are compared with string ==, which compares
        /// contents rather than references.
        /// </summary>
        private void HotKeySetForm_Load(Object sender, EventArgs e)
        {
            try
            {
                String isAlt = IniProperties.getValue(ResourceStringLoader.GetString(509655153, 1938818228, 1782604283), ResourceStringLoader.GetString(262891344, 1938818264, 1782604261));
                String isControl = IniProperties.getValue(ResourceStringLoader.GetString(1574096998, 1938818262, 1782604283), ResourceStringLoader.GetString(1458679173, 1938818296, 1782604263));
                String isShift = IniProperties.getValue(ResourceStringLoader.GetString(1341050852, 1938818294, 1782604283), ResourceStringLoader.GetString(1422086590, 1938818078, 1782604265));
                String keyCode = IniProperties.getValue(ResourceStringLoader.GetString(376617233, 1938818068, 1782604283), ResourceStringLoader.GetString(1611280949, 1938818104, 1782604261));
                String preShortcutIndicate = isAlt == ResourceStringLoader.GetString(2134260743, 1938818110, 1782604275) ? ResourceStringLoader.GetString(97715614, 1938818090, 1782604285) : ResourceStringLoader.GetString(762423212, 1938818110, 1782604273);
                preShortcutIndicate += isControl == ResourceStringLoader.GetString(785367577, 1938818088, 1782604275) ? ResourceStringLoader.GetString(144616064, 1938818138, 1782604287) : ResourceStringLoader.GetString(347545895, 1938818088, 1782604273);
                preShortcutIndicate += isShift == ResourceStringLoader.GetString(427782209, 1938818136, 1782604275) ? ResourceStringLoader.GetString(448635571, 1938818120, 1782604257) : ResourceStringLoader.GetString(477584698, 1938818136, 1782604273);
                // Only codes at or above Keys.D0 (48) add the key's name, as the key-down handler
                // shows it. For example, code 65 is shown as "A" and code 112 as "F1".
                if (Int32.Parse(keyCode) >= (int)Keys.D0)
                {
                    preShortcutIndicate += ((Keys)Int32.Parse(keyCode)).ToString().ToUpper();
                }
                
                // Any failure before this point, such as a missing or non-numeric key code making
                // Int32.Parse throw, lands in the empty catch and leaves the text box as it was.
                this.textBox1.Text = preShortcutIndicate;
            }
            catch
            {

            }

        }

        /// <summary>
        /// Key releases are ignored, so newEvent keeps the last key-down, including its modifier
        /// flags.
        /// </summary>
        private void ControlTextField_KeyUp(Object sender, KeyEventArgs e)
        {
            //do nothing
        }

        /// <summary>
        /// Runs on every key-down in the text box, so holding Ctrl and then pressing A first stores
        /// the Ctrl event and then replaces it with Ctrl+A. Text is built in Control, Alt, Shift
        /// order, unlike the load handler, which uses Alt, Control, Shift.
        /// </summary>
        private void ControlTextField_KeyDown(Object sender, KeyEventArgs e)
        {
            try
            {
                String content = e.Control ? ResourceStringLoader.GetString(417268296, 1938818194, 1782604287) : ResourceStringLoader.GetString(1612229483, 1938818912, 1782604273);
                content += e.Alt ? ResourceStringLoader.GetString(1903295738, 1938818190, 1782604285) : ResourceStringLoader.GetString(653890147, 1938818194, 1782604273);
                content += e.Shift ? ResourceStringLoader.GetString(1793202080, 1938818238, 1782604257) : ResourceStringLoader.GetString(1710773313, 1938818190, 1782604273);
                // Modifier keys alone have codes below D0, for example ControlKey is 17, so
                // pressing only Ctrl adds no key name but still stores the event.
                if (e.KeyCode >= Keys.D0)
                {
                    content += e.KeyCode.ToString().ToUpper();
                }
                
                this.textBox1.Text = content;
                // OK_Click reads this field to build the modifier mask and the key code.
                this.newEvent = e;
            }
            catch
            {
            }

        }
    }
}
