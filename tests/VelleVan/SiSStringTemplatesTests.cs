/*
 * Tests the marker helpers of SiSStringTemplates: each matches only the whole marker, with case
 * counted, and null input must not throw.
 */
using VelleVan.Consts;
using Xunit;

namespace Tests.VelleVan
{
    public class SiSStringTemplatesTests
    {
        [Fact]
        public void StripIgnoreEmptiesOnlyTheExactIgnoreMarker()
        {
            Assert.Equal("", SiSStringTemplates.StripIgnore("##ignore##"));
            // A marker with text in front of it is not the exact marker, so it is returned
            // unchanged.
            Assert.Equal("a##ignore##", SiSStringTemplates.StripIgnore("a##ignore##"));
            Assert.Null(SiSStringTemplates.StripIgnore(null));
        }

        [Fact]
        public void MarkerChecksMatchTheWholeMarkerOnly()
        {
            Assert.True(SiSStringTemplates.IsControlSequence("##CTRL##"));
            Assert.False(SiSStringTemplates.IsControlSequence("##ctrl##"));
            Assert.True(SiSStringTemplates.IsGroupIdSeparator("##groupIdSeparator##"));
            Assert.False(SiSStringTemplates.IsIgnore(null));
        }
    }
}
