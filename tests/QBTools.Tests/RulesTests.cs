/*
 * Unit checks of two helpers: removeItemId on a spaceless string, and InvalidFile on colon, plain
 * and empty names.
 */
using QBTools.constants;
using QBTools.util;
using Xunit;

namespace QBTools.Tests
{
    public class RulesTests
    {
        [Fact]
        public void RemoveItemIdKeepsAStringWithNoSpaceWhole()
        {
            Assert.Equal("A100", QBUtil.removeItemId("A100"));
        }

        [Fact]
        public void InvalidFileRefusesPathCharactersButNotAPlainOrEmptyName()
        {
            Assert.True(XmlFormat.InvalidFile("out:1.iif"));
            Assert.False(XmlFormat.InvalidFile("items.iif"));
            // An empty name passing here means validFile lets it through to the writers.
            Assert.False(XmlFormat.InvalidFile(""));
        }
    }
}
