using System;
using System.Reflection;
using VelsaRen;
using Xunit;

namespace Tests.VelsaRen
{
    // Through the CodeMeter stand-in no licence container is reachable: nothing is listed, read or activated.
    public class SiCASDongleTests
    {
        private const uint FirmCode = 100123;
        private const uint TestFirmCode = 100124;

        [Fact]
        public void RefusesActivation()
        {
            var container = ContainerAsListed(LicenseContainerType.CmAct);

            Assert.False(container.doActivateKey("update"));
            Assert.False(SiCASDongle.CreateContainer(Convert.ToBase64String(new byte[] { 1, 2, 3 })));
        }

        // The listing is the only way the code makes a container, and it lists none here: make one as it would.
        private static SiCASDongle ContainerAsListed(LicenseContainerType type)
        {
            var ctor = typeof(SiCASDongle).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(LicenseContainerType), typeof(uint) }, null);
            return (SiCASDongle)ctor.Invoke(new object[] { type, FirmCode });
        }
    }
}
