/*
 * Tests the portal controller: building it, choosing a client type from product and mode, loading
 * the client assembly from a download folder, routing orders and chats to the loaded clients, and
 * deleting them again. A static constructor prepares shared state once per run, before any test: a
 * temporary registry home and a copy of the client assembly in the download folder. Tests that
 * load clients first build the controller through startedController and only then call Initialize.
 * Private controller and client fields are read by reflection, so renaming those fields breaks
 * these helpers and not the production code. A ConnectPortal folder beside the controller's
 * assembly is created and removed inside each update test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using SiCommonPortalController;
using SiCommonPortalInterface;
using SiCommonPortalInterface.PortalOrder;
using Tests.SiConfiguration;
using Xunit;

namespace Tests.PortalController
{
    // The controller logs through NLog: run apart from the tests that capture NLog's events.
    [CollectionDefinition("PortalController", DisableParallelization = true)]
    public class PortalControllerCollection
    {
    }

    // The portal client is the stand-in (stubs/PortalClient), built to PortalClient/ beside the tests. Under Mono the
    // PresentationFramework stand-in beside the tests lets the client and the registry helper load.
    [Collection("PortalController")]
    public class PortalControllerTests
    {
        /// <summary>
        /// The one client file name used both for the download-folder copy and for the installed
        /// and pending copies under ConnectPortal.
        /// </summary>
        private const string ClientFile = "Evvovik.PortalClient.dll";

        // The controller joins its download folder and the client's file name with "\": on Linux one file name
        // beside the folder. The stand-in client is put there once a run.
        private static readonly string downloadFolder =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PortalDownload");

        /// <summary>
        /// Runs once, before the first test of this class touches a static member. Every later test
        /// reads the download folder and the registry set up here.
        /// </summary>
        static PortalControllerTests()
        {
            // Done before the first controller is built anywhere in this class, so that no
            // controller config call runs without it.
            TemporaryRegistryHome.Use();
            Directory.CreateDirectory(downloadFolder);
            // The overwrite flag lets a second run replace the copy left by the first instead of
            // throwing.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PortalClient", ClientFile),
                downloadFolder + "\\" + ClientFile, true);
        }

        // The controller looks for ConnectPortal beside its own assembly (the runner's shadow copy).
        private static readonly string connectPortal = Path.Combine(
            Path.GetDirectoryName(typeof(SiCPortalController).Assembly.Location), "ConnectPortal");

        /// <summary>
        /// The version is fixed at "1.0". Building the controller is enough to install a pending
        /// client update, which the two update tests rely on.
        /// </summary>
        private static SiCPortalController newController(string product)
        {
            return new SiCPortalController(
                new SiCPortalControlData.IxnoRexComProductInfo { m_sProduct = product, m_sVersion = "1.0" });
        }

        // The controller starts its date-time client on the current task scheduler: built on an exclusive one, that
        // start is over when a task queued after it runs.
        private static async Task<SiCPortalController> startedController(string product)
        {
            // A new pair for each call, so nothing else is queued on this scheduler ahead of the
            // controller's work.
            var scheduler = new ConcurrentExclusiveSchedulerPair().ExclusiveScheduler;
            // Inside the lambda the current scheduler is this exclusive one, so the start the
            // constructor queues goes there too.
            var controller = await Task.Factory.StartNew(() => newController(product), CancellationToken.None,
                TaskCreationOptions.None, scheduler);
            // Awaiting this empty task is the wait itself; return before it and Initialize could
            // meet a date-time client that has not finished starting.
            await Task.Factory.StartNew(() => { }, CancellationToken.None, TaskCreationOptions.None, scheduler);
            return controller;
        }

        /// <summary>
        /// Replaces the random, never-created folder from controlData with the folder the static
        /// constructor filled, so Initialize finds the client file there.
        /// </summary>
        private static SiEPortalControlMessage initializeFromDownloadFolder(SiCPortalController controller,
            SiCPortalControlData.SiEPortalClientModus mode, string clientId)
        {
            var data = controlData(mode, clientId);
            data.m_infoConfigGui.m_sDownloadFolderAssembly = downloadFolder;
            // The message is returned unchecked, so callers assert it where it matters.
            return controller.Initialize(data, new SiCPortalEnvironmentData(), null);
        }

        private static SiIPortalInterface loadedClient(SiCPortalController controller, SiEPortalClientType type)
        {
            // A null from GetField, for example after a rename, ends in a NullReferenceException
            // here rather than in a failed assertion.
            var clients = (IEnumerable<SiCPortalClientData>)typeof(SiCPortalController)
                .GetField("portalClientList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
            // Single throws if no client of that type is loaded, or if more than one is.
            return clients.Single(c => c.ClientType == type).PortalClient;
        }

        // What the stand-in client of that type keeps from the controller's calls.
        private static object kept(SiCPortalController controller, SiEPortalClientType type, string field)
        {
            var client = loadedClient(controller, type);
            // Looked up on the client's runtime type, since the fields belong to the loaded client
            // class and not to the interface.
            return client.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
        }

        /// <summary>
        /// The default download folder is a fresh GUID under the temp path and is never created.
        /// Without initializeFromDownloadFolder, Initialize therefore finds no client file, which
        /// the error test at Initialize relies on. The product set here is on the control data and
        /// is separate from the controller's own product.
        /// </summary>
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

        /// <summary>
        /// The folder name stands for the update's revision. The returned path lets a test check
        /// afterwards whether the folder is still there.
        /// </summary>
        private static string pendingUpdate(string name, string content)
        {
            var folder = Path.Combine(connectPortal, name);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, ClientFile), content);
            return folder;
        }

        /// <summary>
        /// Sets up an installed client, an empty allowedUpdates.txt and one pending update. After
        /// construction the installed file holds the update's text, the update folder is gone and
        /// allowedUpdates.txt is removed.
        /// </summary>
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
                // Deletes recursively so that the next update test, or a rerun, starts without
                // this folder.
                Directory.Delete(connectPortal, true);
            }
        }

        /// <summary>
        /// The same setup as the installing test but with a user.log in the update folder. Its
        /// presence leaves the old client in place and keeps the update folder, even though its
        /// content reads as approved.
        /// </summary>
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

        /// <summary>
        /// Each row is product, mode and expected type. The create-order mode gives a different
        /// client type for each of the two products, while configuration, receive-order and chat
        /// each have their own type.
        /// </summary>
        [Theory]
        [InlineData("CEREC", SiCPortalControlData.SiEPortalClientModus.ePCM_CreateOrder, SiEPortalClientType.CerecConnectOrder)]
        [InlineData("inLab", SiCPortalControlData.SiEPortalClientModus.ePCM_CreateOrder, SiEPortalClientType.InLabOrder)]
        [InlineData("CEREC", SiCPortalControlData.SiEPortalClientModus.ePCM_Configuration, SiEPortalClientType.CerecConfig)]
        [InlineData("inLab", SiCPortalControlData.SiEPortalClientModus.ePCM_ReceiveOrder, SiEPortalClientType.InLab)]
        [InlineData("CEREC", SiCPortalControlData.SiEPortalClientModus.ePCM_Chat, SiEPortalClientType.Chat)]
        public void TheProductChoosesTheClientForAMode(string product, SiCPortalControlData.SiEPortalClientModus mode,
            SiEPortalClientType expected)
        {
            // ConvertClientModeToType only maps; it needs no Initialize and loads no client.
            Assert.Equal(expected, newController(product).ConvertClientModeToType(mode));
        }

        [Fact]
        public void AModeWithoutAClientIsRefused()
        {
            // The single-order mode has no client type, so the conversion throws rather than
            // returning some default.
            Assert.Throws<ArgumentOutOfRangeException>(() =>
                newController("CEREC").ConvertClientModeToType(SiCPortalControlData.SiEPortalClientModus.ePCM_SingleOrder));
        }

        [Fact]
        public async Task OrderAndChatFailWithoutTheirClient()
        {
            // Nothing is initialized here, so no order or chat client exists. Both calls return
            // their Failed values instead of throwing.
            var controller = newController("CEREC");

            Assert.Equal(SiEPortalOrderMessage.OrderMessageFailed, await controller.CreateOrderAsync(new SiCPortalOrder()));
            Assert.Equal(SiEPortalChatMessage.ChatMessageFailed, await controller.SendChatEntryPointAsync(new SiEPortalChatEntry()));
        }

        [Fact]
        public async Task InitializeLoadsTheClientFromTheDownloadFolder()
        {
            // Built through startedController because Initialize below loads a client from the
            // download folder.
            var controller = await startedController("CEREC");

            var message = initializeFromDownloadFolder(controller,
                SiCPortalControlData.SiEPortalClientModus.ePCM_CreateOrder, "order-1");

            Assert.Equal(SiEPortalControlMessage.Initialized, message);
            // The id given in the control data is what GetPortalClientId later returns for the
            // chosen type.
            Assert.Equal("order-1", controller.GetPortalClientId(SiEPortalClientType.CerecConnectOrder));
            // The client names itself by this type in the events it raises.
            Assert.Equal(SiEPortalClientType.CerecConnectOrder, loadedClient(controller, SiEPortalClientType.CerecConnectOrder).Type);
        }

        [Fact]
        public async Task OrderAndChatGoToTheClientsTheProductChooses()
        {
            // With this product the create-order mode maps to InLabOrder, so the order must arrive
            // there and the chat at the Chat client.
            var controller = await startedController("inLab");
            initializeFromDownloadFolder(controller, SiCPortalControlData.SiEPortalClientModus.ePCM_CreateOrder, "order-1");
            initializeFromDownloadFolder(controller, SiCPortalControlData.SiEPortalClientModus.ePCM_Chat, "chat-1");
            var order = new SiCPortalOrder();
            var entry = new SiEPortalChatEntry();

            Assert.Equal(SiEPortalOrderMessage.OrderCreated, await controller.CreateOrderAsync(order));
            Assert.Equal(SiEPortalChatMessage.ChatConfirmed, await controller.SendChatEntryPointAsync(entry));

            // Assert.Same checks the order and the entry reached the clients as the very instances
            // passed in, not as copies.
            Assert.Same(order, kept(controller, SiEPortalClientType.InLabOrder, "order"));
            Assert.Same(entry, kept(controller, SiEPortalClientType.Chat, "additionalInformation"));
        }

        [Fact]
        public async Task AnOrderShownInANewChatLeavesTheCallingClientItsMode()
        {
            // The control data is kept in a local because its mode is checked after the call.
            var controller = await startedController("CEREC");
            var data = controlData(SiCPortalControlData.SiEPortalClientModus.ePCM_CreateOrder, "order-1");
            data.m_infoConfigGui.m_sDownloadFolderAssembly = downloadFolder;
            controller.Initialize(data, new SiCPortalEnvironmentData(), null);

            // The first type names the calling client and the second names the client that shows
            // the order.
            await controller.OnShowOrderAsync(new SiCPortalOrder(), SiEPortalClientType.CerecConnectOrder, SiEPortalClientType.Chat);

            // The chat client gets the calling client's id, "order-1", not an id of its own.
            Assert.Equal("order-1", controller.GetPortalClientId(SiEPortalClientType.Chat));
            // The controller holds this same data object, so a mode rewritten for the chat would
            // show up here.
            Assert.Equal(SiCPortalControlData.SiEPortalClientModus.ePCM_CreateOrder, data.m_infoConfigGui.m_ePortalClientModus);
        }

        [Fact]
        public async Task ARestartedConfigurationClientGetsItsOrderAgain()
        {
            // The order is shown in the configuration type before that client is initialized. The
            // controller then has to hold it until the client exists and after it restarts.
            var controller = await startedController("CEREC");
            initializeFromDownloadFolder(controller, SiCPortalControlData.SiEPortalClientModus.ePCM_Chat, "chat-1");
            var order = new SiCPortalOrder();
            await controller.OnShowOrderAsync(order, SiEPortalClientType.Chat, SiEPortalClientType.CerecConfig);
            initializeFromDownloadFolder(controller, SiCPortalControlData.SiEPortalClientModus.ePCM_Configuration, "config-1");
            await controller.SendConfigurationEntryPointAsync(new SiEPortalConfigurationEntry());

            // After the restart the configuration client holds the same order instance again, so
            // the controller kept it across the restart.
            await controller.DoRestartPortalAsync(SiEPortalClientType.CerecConfig);

            Assert.Same(order, kept(controller, SiEPortalClientType.CerecConfig, "order"));
        }

        [Fact]
        public void AClientDelegateThatWasBoundCanBeUnbound()
        {
            var controller = newController("CEREC");
            var client = new object();
            Delegate bound = null;

            // Binds the named method on the given object to a delegate of the given type and
            // writes it through the ref argument. Calling the delegate returns the object's hash
            // code, which proves the object is its target.
            controller.AddPortalClientDelegate("GetHashCode", ref bound, typeof(Func<int>), client);
            Assert.Equal(client.GetHashCode(), ((Func<int>)bound)());

            // Unbinding the same method from the same object leaves the ref field null, since it
            // held only that one delegate.
            controller.RemovePortalClientDelegate("GetHashCode", ref bound, typeof(Func<int>), client);
            Assert.Null(bound);
        }

        [Fact]
        public void InitializeWithoutAClientInTheFoldersReportsAnError()
        {
            // A plain controller with the never-created download folder from controlData, so no
            // client file can be found.
            var controller = newController("CEREC");

            var message = controller.Initialize(
                controlData(SiCPortalControlData.SiEPortalClientModus.ePCM_CreateOrder, "order-1"),
                new SiCPortalEnvironmentData(), null);

            Assert.Equal(SiEPortalControlMessage.ErrorUnknown, message);
            // A failed Initialize registers no id for the type.
            Assert.Null(controller.GetPortalClientId(SiEPortalClientType.CerecConnectOrder));
        }

        [Fact]
        public async Task TheCaseClientOpensTheCaseAndDeletingItClosesIt()
        {
            // The case-info mode initializes without the download folder or startedController, so
            // this client needs no client file from the folder.
            var controller = newController("CEREC");
            var data = controlData(SiCPortalControlData.SiEPortalClientModus.ePCM_CaseInfo, "case-1");

            Assert.Equal(SiEPortalControlMessage.Initialized, controller.Initialize(data, new SiCPortalEnvironmentData(), null));
            Assert.Equal("case-1", controller.GetPortalClientId(SiEPortalClientType.CaseInfo));
            // The case counts as open while the case client exists.
            Assert.Equal(SiEPortalCaseStatus.CaseOpen, controller.OnRequestCurrentCaseStatus());

            // Deleting with the same control data removes the case client, clears its id and
            // closes the case.
            Assert.True(await controller.DeleteClientAsync(data));
            Assert.Null(controller.GetPortalClientId(SiEPortalClientType.CaseInfo));
            Assert.Equal(SiEPortalCaseStatus.CaseClosed, controller.OnRequestCurrentCaseStatus());
        }

        [Fact]
        public async Task DeletingAllClientsDestroysTheLoadedOnesAndTheCaseClient()
        {
            // One case client plus two loaded clients, so the deletion below has to cover both
            // kinds.
            var controller = await startedController("CEREC");
            controller.Initialize(controlData(SiCPortalControlData.SiEPortalClientModus.ePCM_CaseInfo, "case-1"),
                new SiCPortalEnvironmentData(), null);
            Assert.Equal(SiEPortalControlMessage.Initialized, initializeFromDownloadFolder(controller,
                SiCPortalControlData.SiEPortalClientModus.ePCM_CreateOrder, "order-1"));
            Assert.Equal(SiEPortalControlMessage.Initialized, initializeFromDownloadFolder(controller,
                SiCPortalControlData.SiEPortalClientModus.ePCM_Chat, "chat-1"));

            // An empty control data is enough, since all clients are deleted whatever it holds.
            Assert.True(await controller.DeleteAllClientsAsync(new SiCPortalControlData()));
            Assert.Null(controller.GetPortalClientId(SiEPortalClientType.CaseInfo));
            Assert.Null(controller.GetPortalClientId(SiEPortalClientType.CerecConnectOrder));
            Assert.Null(controller.GetPortalClientId(SiEPortalClientType.Chat));
        }

        [Fact]
        public void ConfigValuesGoToTheHostWhenItListens()
        {
            var controller = newController("CEREC");
            string written = null;
            // The getter ignores its default and returns "scope/key". A result in that form can
            // only come from this handler, not from storage.
            controller.GetPortalConfigString += (scope, key, defaultValue) => scope + "/" + key;
            controller.SetPortalConfigInt += (scope, key, value) => written = scope + "/" + key + "=" + value;

            controller.SetConfigInt(SiEPortalConfigScope.User, "Zoom", 3);

            // The scope enum is written by name, so User becomes "User" in the text.
            Assert.Equal("User/Zoom=3", written);
            Assert.Equal("System/WebServiceURL", controller.GetConfigString(SiEPortalConfigScope.System, "WebServiceURL", ""));
        }

        [Fact]
        public void WithoutAListeningHostConfigValuesAreKeptInTheRegistry()
        {
            // No handler is subscribed, so the value is stored. A second, new controller reading
            // it back shows it outlives the controller that wrote it.
            newController("CEREC").SetConfigString(SiEPortalConfigScope.User, "LastUser", "anna");

            Assert.Equal("anna", newController("CEREC").GetConfigString(SiEPortalConfigScope.User, "LastUser", ""));
        }
    }
}
