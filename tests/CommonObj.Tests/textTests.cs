/*
 * Checks the small text helpers: cutting text between markers, taking what follows a marker,
 * taking the character before a marker, parsing integers, and writing a text file.
 */
using System.IO;
using CommonObj.common;
using Xunit;

namespace CommonObj.Tests
{
    public class textTests
    {
        [Fact]
        public void cutsTextAroundMarkers()
        {
            Assert.Equal("1234", CommonFunction.subStrBetween("<id>1234</id>", "<id>", "</id>"));
            Assert.Equal("value", CommonFunction.stringRemoveFrom0ToString("key=value", "="));
            // With "key:value" and ":", the helper returns the one character just before the
            // marker, "y".
            Assert.Equal("y", CommonFunction.stringGet1CharFirstString("key:value", ":"));
            Assert.True(CommonFunction.IsNumber("-42"));
            Assert.False(CommonFunction.IsNumber("4 2"));
            // An 11-digit number, beyond Int32's 2,147,483,647, is refused just like text with a
            // space.
            Assert.False(CommonFunction.IsNumber("99999999999"));
        }

        [Fact]
        public void writesATextFileOrSaysItCannot()
        {
            string fileName = Path.Combine(Path.GetTempPath(), CommonFunction.getGuiId() + ".txt");
            Assert.True(CommonFunction.WriteTextFile(fileName, "line"));
            Assert.Equal("line", File.ReadAllText(fileName).TrimEnd());
            File.Delete(fileName);

            // The folder is named by a fresh GUID and does not exist, so the write must return
            // false instead of throwing.
            Assert.False(CommonFunction.WriteTextFile(Path.Combine(Path.GetTempPath(), CommonFunction.getGuiId(), "x.txt"), "line"));
        }
    }
}
