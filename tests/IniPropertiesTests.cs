/*
 * Round-trip tests for IniProperties on an empty file. Test parallelization is disabled for the
 * whole assembly because every class shares the static IniProperties and the one INI file it
 * writes.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace net.zaltaro.common.ui.Tests
{
    public class IniPropertiesTests : EmptyIniFile
    {
        [Fact]
        public void SetValueWritesReplacesAndKeepsTheOtherKeys()
        {
            IniProperties.setValue("快捷键", "alt", "1");
            IniProperties.setValue("快捷键", "code", "75");
            IniProperties.setValue("other", "alt", "0");
            // Overwriting alt in the first section must leave its code key and the other section's
            // alt unchanged.
            IniProperties.setValue("快捷键", "alt", "0");

            Assert.Equal("0", IniProperties.getValue("快捷键", "alt"));
            Assert.Equal("75", IniProperties.getValue("快捷键", "code"));
            Assert.Equal("0", IniProperties.getValue("other", "alt"));
        }

        [Fact]
        public void GetValueAnswersNullWhereFileSectionOrKeyIsMissing()
        {
            // Before any write the file does not exist, and the lookup gives null rather than
            // throwing.
            Assert.Null(IniProperties.getValue("hotkey", "alt"));
            IniProperties.setValue("hotkey", "alt", "1");
            Assert.Null(IniProperties.getValue("missing", "alt"));
            Assert.Null(IniProperties.getValue("hotkey", "missing"));
        }
    }
}
