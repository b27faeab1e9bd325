/*
 * Checks that a shared resource string resolves to a non-empty value.
 */
using CommonResources;
using Xunit;

namespace BelreRo.Tests
{
    public class StringsTests
    {
        [Fact]
        public void StringIsLookedUpByItsProperty()
        {
            Assert.False(string.IsNullOrEmpty(QuavorixStrings.NO_PHOTOS_SELECTED));
        }
    }
}
