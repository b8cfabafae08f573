using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace net.zaltaro.common.ui
{
    /// <summary>
    /// Registers a system hotkey on a control's window. Each control holds at most one hotkey.
    /// </summary>
    class HotKeyUtil
    {
        // The one id under which a control's hotkey is registered.
        private const int HOTKEY_ID = 1;

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// Registers the saved hotkey on the control. Returns false, registering nothing, where no
        /// key code is saved or it is not a number.
        /// </summary>
        public static bool registerHotKey(Control control)
        {
            String isAlt = IniProperties.getValue(ResourceStringLoader.GetString(509655153, 1938818228, 1782604283), ResourceStringLoader.GetString(262891344, 1938818264, 1782604261));
            String isControl = IniProperties.getValue(ResourceStringLoader.GetString(1574096998, 1938818262, 1782604283), ResourceStringLoader.GetString(1458679173, 1938818296, 1782604263));
            String isShift = IniProperties.getValue(ResourceStringLoader.GetString(1341050852, 1938818294, 1782604283), ResourceStringLoader.GetString(1422086590, 1938818078, 1782604265));
            String keyCode = IniProperties.getValue(ResourceStringLoader.GetString(376617233, 1938818068, 1782604283), ResourceStringLoader.GetString(1611280949, 1938818104, 1782604261));
            uint keyValue;
            if (!UInt32.TryParse(keyCode, out keyValue)) return false;
            uint modKey = (uint)(isAlt == ResourceStringLoader.GetString(2134260743, 1938818110, 1782604275) ? 1 : 0)
                | (uint)(isControl == ResourceStringLoader.GetString(785367577, 1938818088, 1782604275) ? 2 : 0)
                | (uint)(isShift == ResourceStringLoader.GetString(427782209, 1938818136, 1782604275) ? 4 : 0);
            return registerHotKeyEx(control, modKey, keyValue);
        }

        /// <summary>
        /// Replaces the control's hotkey with modKey (MOD_ALT 1, MOD_CONTROL 2, MOD_SHIFT 4) and the
        /// virtual-key code. Returns false where the combination is taken.
        /// </summary>
        public static bool registerHotKeyEx(Control control, uint modKey, uint keyCode)
        {
            UnregisterHotKey(control.Handle, HOTKEY_ID);
            return RegisterHotKey(control.Handle, HOTKEY_ID, modKey, keyCode);
        }
    }
}
