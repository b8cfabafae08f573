/*
 * Tests for HotKeyUtil registration on top of an empty INI file. They show that the same request
 * is refused to a second control while a first control holds it. When the holder asks for
 * something else, the old combination is freed. registerHotKey registers only once a combination
 * has been saved.
 */
using System.Windows.Forms;
using Xunit;

namespace net.zaltaro.common.ui.Tests
{
    public class HotKeyUtilTests : EmptyIniFile
    {
        [Fact]
        public void ControlHoldsOneCombinationThatNoOtherControlCanTake()
        {
            Control first = new Control();
            Control second = new Control();

            Assert.True(HotKeyUtil.registerHotKeyEx(first, 3, (uint)Keys.L));
            // The same two arguments from a different control are refused while the first control
            // holds them.
            Assert.False(HotKeyUtil.registerHotKeyEx(second, 3, (uint)Keys.L));

            // Re-registering the first control with P replaces its L registration, which is why
            // the second control can then take L.
            Assert.True(HotKeyUtil.registerHotKeyEx(first, 3, (uint)Keys.P));
            Assert.True(HotKeyUtil.registerHotKeyEx(second, 3, (uint)Keys.L));
        }

        [Fact]
        public void RegisterHotKeyRegistersTheSavedCombination()
        {
            Control control = new Control();
            // With nothing saved, there is no combination to register, so the call returns false.
            Assert.False(HotKeyUtil.registerHotKey(control));

            // Saved under the names, and with the values, that HotKeySetForm_Load reads.
            IniProperties.setValue(ResourceStringLoader.GetString(509655153, 1938818228, 1782604283), ResourceStringLoader.GetString(262891344, 1938818264, 1782604261), ResourceStringLoader.GetString(2134260743, 1938818110, 1782604275));
            IniProperties.setValue(ResourceStringLoader.GetString(1574096998, 1938818262, 1782604283), ResourceStringLoader.GetString(1458679173, 1938818296, 1782604263), ResourceStringLoader.GetString(785367577, 1938818088, 1782604275));
            IniProperties.setValue(ResourceStringLoader.GetString(1341050852, 1938818294, 1782604283), ResourceStringLoader.GetString(1422086590, 1938818078, 1782604265), "");
            IniProperties.setValue(ResourceStringLoader.GetString(376617233, 1938818068, 1782604283), ResourceStringLoader.GetString(1611280949, 1938818104, 1782604261), "" + (int)Keys.M);

            Assert.True(HotKeyUtil.registerHotKey(control));
            // Another control asking for 3 with Keys.M is refused, showing that the saved
            // combination is now held.
            Assert.False(HotKeyUtil.registerHotKeyEx(new Control(), 3, (uint)Keys.M));
        }
    }
}
