using System.IO;
using System.Linq;
using ConnectCenter;
using SiCommonGUI;
using SiCommonGUI.Managers;
using SiConfiguration;
using Tests.SiConfiguration;
using VelleVan.Consts;
using Xunit;

namespace Tests.PrepCheckGUI
{
    /// <summary>
    /// The configuration as the program's entry sets it up: InitInstance for prepCheck.exe, here through the
    /// fixture's UseProduct since the test runner's executable names no product.
    /// </summary>
    [Collection("SiConfiguration")]
    public class SiCConfigurationManagerTests : SiConfigurationTestBase
    {
        private const string PrepCheck = "ePROD_prepCheck";
        private const string Version = "5.0.1.225977";

        [Fact]
        public void TheLicenceAgreementCountsAsAcceptedSoTheStartNotificationForTheAutoUpdateIsSent()
        {
            UseProduct(PrepCheck, Version);
            SiCApplicationInformationManager.Instance.Product = EProduct.PREPCHECK;

            Assert.Same(SiCConfigurationManagerBase.Instance, SiCConfigurationManager.Instance);
            Assert.True(SiCConfigurationManager.Instance.GetLicenseAgreementAccepted());

            new SiConnectCenterNotificationController().SendStartNotificationForAutoUpdate();
            Assert.EndsWith("\tStartNotificationForAutoUpdate\t18\t" + Version, File.ReadLines(ConnectCenterService.NotificationFile).Last());
        }
    }
}
