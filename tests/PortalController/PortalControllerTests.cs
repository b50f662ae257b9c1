using System;
using System.IO;
using System.Threading.Tasks;
using SiCommonPortalController;
using SiCommonPortalInterface;
using SiCommonPortalInterface.PortalOrder;
using Xunit;

namespace Tests.PortalController
{
    // The controller logs through NLog: run apart from the tests that capture NLog's events.
    [CollectionDefinition("PortalController", DisableParallelization = true)]
    public class PortalControllerCollection
    {
    }

    // Under Mono no portal client can be loaded (SiIPortalInterface names WPF's ResourceDictionary) and the registry
    // fallback fails (SiCPortalRegistryHelper shows WPF message boxes): these tests cover what runs without WPF.
    [Collection("PortalController")]
    public class PortalControllerTests
    {
        private const string ClientFile = "Evvovik.PortalClient.dll";

        // The controller looks for ConnectPortal beside its own assembly (the runner's shadow copy).
        private static readonly string connectPortal = Path.Combine(
            Path.GetDirectoryName(typeof(SiCPortalController).Assembly.Location), "ConnectPortal");

        private static SiCPortalController newController(string product)
        {
            return new SiCPortalController(
                new SiCPortalControlData.IxnoRexComProductInfo { m_sProduct = product, m_sVersion = "1.0" });
        }

        private static SiCPortalControlData controlData(SiCPortalControlData.SiEPortalClientModus mode, string clientId)
        {
            var data = new SiCPortalControlData { m_sPortalClientId = clientId };
            data.m_infoProduct.m_sProduct = "CEREC";
            data.m_infoConfigGui = new SiCPortalControlData.IxnoRexGuiConfigurationInfo
            {
                m_ePortalClientModus = mode,
                m_sDownloadFolderAssembly = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())
            };
            return data;
        }

        private static string pendingUpdate(string name, string content)
        {
            var folder = Path.Combine(connectPortal, name);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, ClientFile), content);
            return folder;
        }

        [Fact]
        public void StartingTheControllerInstallsThePendingClientUpdate()
        {
            try
            {
                Directory.CreateDirectory(connectPortal);
                File.WriteAllText(Path.Combine(connectPortal, ClientFile), "old client");
                File.WriteAllText(Path.Combine(connectPortal, "allowedUpdates.txt"), "");
                var update = pendingUpdate("Rev2", "new client");

                newController("CEREC");

                Assert.Equal("new client", File.ReadAllText(Path.Combine(connectPortal, ClientFile)));
                Assert.False(Directory.Exists(update));
                Assert.False(File.Exists(Path.Combine(connectPortal, "allowedUpdates.txt")));
            }
            finally
            {
                Directory.Delete(connectPortal, true);
            }
        }

        [Fact]
        public void AnUpdateWithAUserLogIsNotInstalled()
        {
            try
            {
                Directory.CreateDirectory(connectPortal);
                File.WriteAllText(Path.Combine(connectPortal, ClientFile), "old client");
                var update = pendingUpdate("Rev3", "new client");
                File.WriteAllText(Path.Combine(update, "user.log"), "<UpdateApproved>true");

                newController("CEREC");

                Assert.Equal("old client", File.ReadAllText(Path.Combine(connectPortal, ClientFile)));
                Assert.True(Directory.Exists(update));
            }
            finally
            {
                Directory.Delete(connectPortal, true);
            }
        }

        [Theory]
        [InlineData("CEREC", SiCPortalControlData.SiEPortalClientModus.ePCM_CreateOrder, SiEPortalClientType.CerecConnectOrder)]
        [InlineData("inLab", SiCPortalControlData.SiEPortalClientModus.ePCM_CreateOrder, SiEPortalClientType.InLabOrder)]
        [InlineData("CEREC", SiCPortalControlData.SiEPortalClientModus.ePCM_Configuration, SiEPortalClientType.CerecConfig)]
        [InlineData("inLab", SiCPortalControlData.SiEPortalClientModus.ePCM_ReceiveOrder, SiEPortalClientType.InLab)]
        [InlineData("CEREC", SiCPortalControlData.SiEPortalClientModus.ePCM_Chat, SiEPortalClientType.Chat)]
        public void TheProductChoosesTheClientForAMode(string product, SiCPortalControlData.SiEPortalClientModus mode,
            SiEPortalClientType expected)
        {
            Assert.Equal(expected, newController(product).ConvertClientModeToType(mode));
        }

        [Fact]
        public void AModeWithoutAClientIsRefused()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() =>
                newController("CEREC").ConvertClientModeToType(SiCPortalControlData.SiEPortalClientModus.ePCM_SingleOrder));
        }

        [Fact]
        public async Task OrderAndChatFailWithoutTheirClient()
        {
            var controller = newController("CEREC");

            Assert.Equal(SiEPortalOrderMessage.OrderMessageFailed, await controller.CreateOrderAsync(new SiCPortalOrder()));
            Assert.Equal(SiEPortalChatMessage.ChatMessageFailed, await controller.SendChatEntryPointAsync(new SiEPortalChatEntry()));
        }

        [Fact]
        public void InitializeWithoutAClientInTheFoldersReportsAnError()
        {
            var controller = newController("CEREC");

            var message = controller.Initialize(
                controlData(SiCPortalControlData.SiEPortalClientModus.ePCM_CreateOrder, "order-1"),
                new SiCPortalEnvironmentData(), null);

            Assert.Equal(SiEPortalControlMessage.ErrorUnknown, message);
            Assert.Null(controller.GetPortalClientId(SiEPortalClientType.CerecConnectOrder));
        }

        [Fact]
        public async Task TheCaseClientOpensTheCaseAndDeletingItClosesIt()
        {
            var controller = newController("CEREC");
            var data = controlData(SiCPortalControlData.SiEPortalClientModus.ePCM_CaseInfo, "case-1");

            Assert.Equal(SiEPortalControlMessage.Initialized, controller.Initialize(data, new SiCPortalEnvironmentData(), null));
            Assert.Equal("case-1", controller.GetPortalClientId(SiEPortalClientType.CaseInfo));
            Assert.Equal(SiEPortalCaseStatus.CaseOpen, controller.OnRequestCurrentCaseStatus());

            Assert.True(await controller.DeleteClientAsync(data));
            Assert.Null(controller.GetPortalClientId(SiEPortalClientType.CaseInfo));
            Assert.Equal(SiEPortalCaseStatus.CaseClosed, controller.OnRequestCurrentCaseStatus());
        }

        [Fact]
        public async Task DeletingAllClientsEmptiesTheController()
        {
            var controller = newController("CEREC");
            controller.Initialize(controlData(SiCPortalControlData.SiEPortalClientModus.ePCM_CaseInfo, "case-1"),
                new SiCPortalEnvironmentData(), null);

            Assert.True(await controller.DeleteAllClientsAsync(new SiCPortalControlData()));
            Assert.Null(controller.GetPortalClientId(SiEPortalClientType.CaseInfo));
        }

        [Fact]
        public void ConfigValuesGoToTheHostWhenItListens()
        {
            var controller = newController("CEREC");
            string written = null;
            controller.GetPortalConfigString += (scope, key, defaultValue) => scope + "/" + key;
            controller.SetPortalConfigInt += (scope, key, value) => written = scope + "/" + key + "=" + value;

            controller.SetConfigInt(SiEPortalConfigScope.User, "Zoom", 3);

            Assert.Equal("User/Zoom=3", written);
            Assert.Equal("System/WebServiceURL", controller.GetConfigString(SiEPortalConfigScope.System, "WebServiceURL", ""));
        }
    }
}
