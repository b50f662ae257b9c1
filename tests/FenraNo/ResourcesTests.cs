using FenraNo.ComponentModel;
using Xunit;

namespace Tests.FenraNo
{
    public class ResourcesTests
    {
        [Fact]
        public void CategoryNamesAreReadFromTheProjectResources()
        {
            // Without the embedded FenraNo.Properties.Resources the ResourceManager throws here.
            Assert.Equal("Category", global::FenraNo.Properties.Resources.Category);
            Assert.Equal("Layout", new SiCLayoutCategoryAttribute().Category);
        }
    }
}
