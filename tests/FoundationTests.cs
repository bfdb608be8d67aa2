/*
 * Asserts that GetText, given a number and a default text, fills the arguments into that default
 * and returns it unformatted when none are passed, and that "ENGLISH" is a valid language code
 * while "XX" is not.
 */
using DradeVik.Resources;
using Xunit;

namespace TachoPlus.Tests
{
    public class TextResourcesTests
    {
        [Fact]
        public void GetTextReturnsTheDefaultTextWithTheArgumentsFilledIn()
        {
            Assert.Equal("Fahrer Max: 3 Tage", TextResources.GetText(1234, "Fahrer {0}: {1} Tage", "Max", 3));
            // Without arguments the text stands as it is, braces included.
            Assert.Equal("Wert {0}", TextResources.GetText(1235, "Wert {0}"));
            Assert.True(TextResources.IsLangCodeValid("ENGLISH"));
            Assert.False(TextResources.IsLangCodeValid("XX"));
        }
    }
}
