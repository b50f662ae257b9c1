/*
 * Manages the portal client instances that a host application loads from a separate assembly. It
 * relays calls from the host to those clients and turns events from the clients into controller
 * events that the host subscribes to. Clients are kept as SiCPortalClientData entries in one
 * synchronized list and looked up by SiEPortalClientType, and a type that already has an entry is
 * reused rather than created again. Each instance created here gets all its events wired to
 * controller handlers, which either answer from state held by the controller or forward to the
 * host. That state covers the logged-in user, the case, order and 3D model status, the show-order
 * flag and a one-shot pending order, and it is pushed to clients when they start or when it
 * changes. Before any client exists, the constructor installs pending assembly updates found in
 * folders beside the executing assembly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using SiCommonPortalInterface;
using SiCommonPortalInterface.PortalOrder;
using SiCommonPortalInterface.PortalReceiveOrder;
using FenraNo.Manager;

namespace SiCommonPortalController
{
    /// <summary>
    /// Implements SiIPortalController. Host calls enter through the public Do*, Send*, Create* and
    /// Delete* methods, and client callbacks arrive through the On* handlers that AddEventHandlers
    /// attaches.
    /// </summary>
    public class SiCPortalController : SiIPortalController
    {
        /// <summary>
        /// Name of the marker file inside an update folder. executeUpdate reads it, when present,
        /// instead of copying the folder's assembly.
        /// </summary>
        private const string updateLogFileName       = "user.log";
        /// <summary>
        /// File name of the portal client assembly. It is loaded by the assembly manager, replaced
        /// by updates, deleted on a failed first initialization, and split into parts to build
        /// plugin file names.
        /// </summary>
        private const string portalClientAssemblyName = "Evvovik.PortalClient.dll";
        /// <summary>
        /// Subfolder name for the client assembly. The constructor and callCommonContextClient
        /// build the same folder name inline.
        /// </summary>
        private const string portalClientAssemblyFolder = "ConnectPortal";
        /// <summary>
        /// Only update subfolders whose names start with this prefix are taken into account by
        /// executeUpdate.
        /// </summary>
        private const string updatePrefix = "Rev";
        /// <summary>
        /// Product name and version supplied by the host. Its product string decides which order
        /// client type is used and is copied into the control data of the common-context client.
        /// </summary>
        private readonly SiCPortalControlData.IxnoRexComProductInfo productInfo;
        /// <summary>
        /// Created lazily by getOrCreatePortalClient on the first load and then shared by all later
        /// clients. Initialize sets it back to null before retrying after a version error, so the
        /// next load builds a fresh manager.
        /// </summary>
        private SiCPortalAssemblyManager AssemblyController { get; set; }
        /// <summary>
        /// All known clients, at most one reused entry per type. It is read from host calls, client
        /// events and background tasks, so compound read-then-modify steps lock its SyncRoot.
        /// </summary>
        private readonly SynchronizedCollection<SiCPortalClientData> portalClientList =
            new SynchronizedCollection<SiCPortalClientData>();
        /// <summary>
        /// Source URIs of resource dictionaries that have already been merged into the application.
        /// OnSetPortalClientResources checks this list so the same dictionary is never merged
        /// twice.
        /// </summary>
        private readonly List<Uri> addedResources = new List<Uri>(); 
        /// <summary>
        /// Queue of update payloads that clients report through OnAddUpdateToInstall. Nothing in
        /// this class reads it back.
        /// </summary>
        public List<PortalClientUpdate> PortalClientUpdates = new List<PortalClientUpdate>();
        /// <summary>
        /// Credentials of the user who is logged in, or null when no one is. It is passed to every
        /// client start, and a null value makes order and configuration starts hide a running chat
        /// first.
        /// </summary>
        private SiCPortalUserLoginData userLoginData;
        /// <summary>
        /// Once set to true, every later initialization marks its control data as update-forbidden.
        /// This class only ever sets it to true, either after the first successful client
        /// initialization or on a retry.
        /// </summary>
        private bool isUpdateForbiddenByHost;
        /// <summary>
        /// One-shot hand-off slot for an order. It is filled by OnShowOrderAsync or
        /// DoRestartPortalAsync, consumed by SendConfigurationEntryPointAsync or
        /// DoSendReceiveOrderAsync, and then cleared.
        /// </summary>
        private object currentClientOrder;
        /// <summary>
        /// Product string copied from productInfo in the constructor. It is tested by
        /// checkForClientUpdate and by the assembly manager choice, which both run before any
        /// client exists.
        /// </summary>
        private string currentProduct;

        /// <summary>
        /// Order number last received through SendCaseInfo. This class only stores it.
        /// </summary>
        public string OrderNumber { get; set; }

        /// <summary>
        /// Registry subkey used by the config fallbacks when no host handler is subscribed. It is
        /// combined with the current static basePath of SiCPortalRegistryHelper.
        /// </summary>
        private const string registryConnectPath = @"ConnectPortal";

        // add - extra for cerec/inlab case management
        private SiEPortalCaseStatus caseStatus = SiEPortalCaseStatus.CaseClosed;
        // add - extra for cerec/inlab 3d model status
        private SiEPortal3DModelStatus modelStatus;
        // add - order status
        private SiEPortalOrderStatus orderStatus;
        // show order flag
        private bool showOrderEnabled = true;
        // .ctor

        public SiCPortalController(SiCPortalControlData.IxnoRexComProductInfo info)
        {
            // Steps run in order: store product info, install pending assembly updates, pick the
            // registry base path, and start the date-time client. Any exception in these steps is
            // logged rather than thrown, so construction always succeeds.
            this.productInfo = info;

            try
            {
                // The update folders sit next to the executing assembly. Updates must be installed
                // before any load so that the new files are the ones picked up.
                var baseFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"ConnectPortal");
                currentProduct = this.productInfo.m_sProduct;
                // currentProduct has to be set before this call, because checkForClientUpdate
                // reads it to decide whether plugin update folders count.
                checkForClientUpdate(baseFolder);

                // The first base path is tried first. If its ConnectPortal key has no
                // WebServiceURL value, the other path is used for later config reads.
                SiCPortalRegistryHelper.basePath = @"Software/EVVOVIK Dental Systems/CADCAM/Cerec Connect/Settings/";
                if (
                    String.IsNullOrEmpty(
                        SiCPortalRegistryHelper.GetConfigString(
                            SiCPortalRegistryHelper.SiERegistryScope.System, "ConnectPortal",
                            "WebServiceURL", "")))
                {
                    SiCPortalRegistryHelper.basePath =
                        "Software/EVVOVIK Dental Systems/CADCAM/InLab/Settings/";
                }

                // The background date-time client is started only when no debugger is attached, so
                // a debugging session runs without it.
                if ((System.Diagnostics.Debugger.IsAttached == false))
                {
                    SiCPortalLogger.Instance.Debug("PortalClient will be loaded");
                    startDateTimeClient();
                }
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Warn("Initialization failed", ex);
            }
        }

        /// <summary>
        /// Fires callCommonContextClient on a thread-pool task and returns at once. The try only
        /// covers scheduling the task, because callCommonContextClient catches and logs its own
        /// failures.
        /// </summary>
        private void startDateTimeClient()
        {
            try
            {
                // start client without dependencies
                Task.Factory.StartNew(async () =>
                {
                    await this.callCommonContextClient(SiEPortalCommonContextDataType.DateTime);
                });
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Warn("Could not load PortalClient at startup", ex);
            }
        }

        /// <summary>
        /// Builds a control data object in common-context mode, using the host's product name and
        /// version and the assembly folder. It then gets or creates the CommonContext client and
        /// starts it for the requested data type.
        /// </summary>
        private async Task callCommonContextClient(SiEPortalCommonContextDataType type)
        {
            try
            {
                var controlData = new SiCPortalControlData();
                controlData.m_infoConfigGui = new SiCPortalControlData.IxnoRexGuiConfigurationInfo();
                controlData.m_infoConfigGui.m_ePortalClientModus = SiCPortalControlData.SiEPortalClientModus.ePCM_CommonContext;
                controlData.m_infoProduct.m_sProduct = this.productInfo.m_sProduct;
                controlData.m_infoProduct.m_sVersion = this.productInfo.m_sVersion;
                controlData.m_infoConfigGui.m_sDownloadFolderAssembly = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ConnectPortal");

                var env = new SiCPortalEnvironmentData();
                // CommonContext mode maps to SiEPortalClientType.CommonContext. A client is
                // therefore loaded only on the first call, and later calls reuse it.
                var clientData = this.getOrCreatePortalClient(controlData);
                clientData.PortalClient.Initialize(controlData, env, default(Guid), null);
                // This subscription comes in addition to the DoSendCommonContextDataResponse
                // handler that AddEventHandlers attaches. The start time is therefore both logged
                // here and forwarded to the host.
                clientData.PortalClient.SetCommonContextData += (message, data) =>
                {
                    SiCPortalLogger.Instance.Info(String.Format("DateTime service client started at {0} (UTC)", data.DataJson));
                };

                // start ContextClient to receive DateTime
                await clientData.PortalClient.StartAsync(null, null, type);
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Warn("Calling DateTime service failed", ex);
            }
        }
        /// <summary>
        /// Brings every listed client to the given user. A client logged in as someone else is
        /// logged out first, and any client that is not logged in is then logged in. The calls run
        /// one after another, in list order.
        /// </summary>
        private async Task loginClients(SiCPortalUserLoginData loginData, List<SiCPortalClientData> clientList)
        {

            foreach (SiCPortalClientData clientData in clientList)
            {
                // CaseInfo entries carry no client instance, and CommonContext clients run without
                // a user, so neither is logged in.
                if (clientData.ClientType == SiEPortalClientType.CaseInfo
                    || clientData.ClientType == SiEPortalClientType.CommonContext)
                {
                    continue;
                }
                // Example: a client logged in as "a" with loginData.Username "b" is logged out
                // here and then logged in as "b" by the next check. A client already logged in as
                // "b" is left untouched.
                if (clientData.PortalClient.IsClientLoggedIn() && clientData.PortalClient.GetCurrentUserName() != loginData.Username)
                {
                    await clientData.PortalClient.DoUserLogoutAsync(true);
                }
                if (!clientData.PortalClient.IsClientLoggedIn())
                {
                    await clientData.PortalClient.DoUserLoginAsync(loginData, true);
                }
            }
        }
        // Method

        public SiEPortalControlMessage Initialize(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData, object guiContainer)
        {
            // The first attempt allows assembly updates. It returns Initialized, ErrorUnknown or
            // the result of the CaseInfo branch.
            var retVal = initializePortalClientAssembly(controlData, environmentData, guiContainer, true);
            // These three results trigger a single retry. The loaded assembly manager is dropped
            // and the downloaded assembly file is deleted, so the next load has to fall back to
            // another copy.
            if (retVal == SiEPortalControlMessage.ErrorMixedVersion
                || retVal == SiEPortalControlMessage.ErrorAssemblyVersion
                || retVal == SiEPortalControlMessage.ErrorUnknown)
            {
                if (this.AssemblyController != null)
                {
                    AssemblyController.UsedAssembly = null;
                    AssemblyController = null;
                }

                // The file path is built with a backslash separator, so m_sDownloadFolderAssembly
                // is expected without a trailing separator.
                if (File.Exists(controlData.m_infoConfigGui.m_sDownloadFolderAssembly + "\\" + portalClientAssemblyName))
                {
                    File.Delete(controlData.m_infoConfigGui.m_sDownloadFolderAssembly + "\\" + portalClientAssemblyName);
                }

                // The retry passes checkForUpdate false, which forces the update-forbidden flags
                // so no update is attempted a second time. Its result is returned as it is.
                retVal = initializePortalClientAssembly(controlData, environmentData, guiContainer, false);
            }
            return retVal;
        }
        /// <summary>
        /// CaseInfo mode only records a placeholder entry and opens the case. Every other mode sets
        /// the registry base path from the product string, gets or creates the client and
        /// initializes it once, then brings it to the foreground.
        /// </summary>
        private SiEPortalControlMessage initializePortalClientAssembly(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData, object guiContainer, bool checkForUpdate)
        {
            var retVal = SiEPortalControlMessage.Initialized;

            // CaseInfo has no portal UI. Its entry exists so that case messages can carry the
            // host's portal client id.
            if (controlData.m_infoConfigGui.m_ePortalClientModus == SiCPortalControlData.SiEPortalClientModus.ePCM_CaseInfo)
            {
                // Reuses an existing CaseInfo entry, so a repeated initialization updates only the
                // id.
                var commonClient = this.getRunningPortalClient(SiEPortalClientType.CaseInfo);
                if (commonClient == null)
                {
                    commonClient = new SiCPortalClientData();
                    commonClient.ClientType = SiEPortalClientType.CaseInfo;
                    this.setIsInBackground(commonClient, false);
                    this.portalClientList.Add(commonClient);
                }
                // The id is refreshed on every call, because DoSendCaseInfoResponse sends the
                // latest id the host gave.
                commonClient.PortalClientId = controlData.m_sPortalClientId;
                CaseStatusChanged(SiEPortalCaseStatus.CaseOpen);
                retVal = SiEPortalControlMessage.Initialized;
            }
            else
            {
                try
                {
                    // ToLower makes the product test case-insensitive. A null product string
                    // throws here; that is logged and the base path is left unchanged.
                    if (controlData.m_infoProduct.m_sProduct.ToLower().Contains("cerec"))
                    {
                        SiCPortalRegistryHelper.basePath = @"Software/EVVOVIK Dental Systems/CADCAM/Cerec Connect/Settings/";
                    }
                    else if (controlData.m_infoProduct.m_sProduct.ToLower().Contains("inlab"))
                    {
                        SiCPortalRegistryHelper.basePath = @"Software/EVVOVIK Dental Systems/CADCAM/InLab/Settings/";
                    }
                }
                catch
                {
                    SiCPortalLogger.Instance.Warn("unhandled exception occured");
                }

                SiCPortalLogger.Instance.EnterCall("Start Initialize");

                try
                {
                        var clientData = this.getOrCreatePortalClient(controlData);
                        if (clientData.PortalClient == null)
                        {
                            retVal = SiEPortalControlMessage.ErrorUnknown;
                        }
                        else
                        {
                            // Updates are refused on the retry path, once the host state forbids
                            // them, or for the common-context client. Setting the field here makes
                            // the refusal stick for every later client.
                            if (checkForUpdate == false
                                || this.isUpdateForbiddenByHost
                                || controlData.m_infoConfigGui.m_ePortalClientModus ==
                                SiCPortalControlData.SiEPortalClientModus.ePCM_CommonContext)
                            {
                                controlData.m_infoConfigGui.m_bUpdateForbidden = true;
                                this.isUpdateForbiddenByHost = true;
                            }

                            // ControlData is null only for an entry that was just created. A
                            // reused client is not initialized again, and its stored control,
                            // environment and GUI data stay as they were.
                            if (clientData.ControlData == null)
                            {
                                clientData.PortalClient.Initialize(controlData, environmentData,
                                    default(Guid), guiContainer);
                                clientData.EnvironmentData = environmentData;
                                clientData.ControlData = controlData;
                                clientData.GuiControl = guiContainer;

                                // After the first full initialization, all further clients in this
                                // process run with updates forbidden.
                                this.isUpdateForbiddenByHost = true;
                            }
                        }
                        // Runs even when PortalClient is null. For main client types it pushes all
                        // other visible main clients into the background.
                        this.setIsInBackground(clientData, false);
                }
                catch (Exception ex)
                {
                    SiCPortalLogger.Instance.Error("Error unknown Initializing PortalClient Assemblies");
                    SiCPortalLogger.Instance.Error(ex);
                    SiCPortalLogger.Instance.LeaveCall("Start Initialize");
                    retVal = SiEPortalControlMessage.ErrorUnknown;
                }

            }
            return retVal;
        }

        /// <summary>
        /// Keeps at most one main client (CerecConfig, CerecConnectOrder, InLab or InLabOrder) in
        /// the foreground. Moving one forward moves every other visible main client back, and other
        /// types only get their own flag set.
        /// </summary>
        private void setIsInBackground(SiCPortalClientData clientData, bool isInBackground)
        {
            if (isInBackground == false)
            {
                if (clientData.ClientType == SiEPortalClientType.CerecConfig ||
                    clientData.ClientType == SiEPortalClientType.CerecConnectOrder ||
                    clientData.ClientType == SiEPortalClientType.InLab ||
                    clientData.ClientType == SiEPortalClientType.InLabOrder)
                {
                    // The query can include clientData itself if it is already visible. In that
                    // case it is briefly marked as in the background and then reset by the
                    // assignment at the end.
                    var otherMainClients = portalClientList.Where(p =>
                          (p.ClientType == SiEPortalClientType.CerecConfig ||
                           p.ClientType == SiEPortalClientType.CerecConnectOrder ||
                           p.ClientType == SiEPortalClientType.InLab ||
                           p.ClientType == SiEPortalClientType.InLabOrder)
                           && p.IsInBackground == false)
                           .ToList();

                    if (otherMainClients.Count > 1)
                    {
                        SiCPortalLogger.Instance.Warn("Multiple visible main clients found.");
                    }
                    foreach (var otherMainClient in otherMainClients)
                    {
                        otherMainClient.IsInBackground = true;
                    }
                }

            }
            // The flag of the target client is always written last, so it ends with the requested
            // value.
            clientData.IsInBackground = isInBackground;
        }

        /// <summary>
        /// Returns the first entry of the given type, or null. Callers use it both for existence
        /// checks and to get the client.
        /// </summary>
        private SiCPortalClientData getRunningPortalClient(
                SiEPortalClientType type)
        {
            return portalClientList
                .FirstOrDefault(
                    c => c.ClientType == type);
        }

        /// <summary>
        /// SingleOrDefault throws if more than one main client is visible. setIsInBackground
        /// maintains the one-visible rule that this lookup relies on.
        /// </summary>
        private SiCPortalClientData getCurrentStepMenuClient()
        {
            return portalClientList
                .SingleOrDefault(
                    c => (c.ClientType == SiEPortalClientType.CerecConfig ||
                          c.ClientType == SiEPortalClientType.CerecConnectOrder ||
                          c.ClientType == SiEPortalClientType.InLab ||
                          c.ClientType == SiEPortalClientType.InLabOrder) &&
                         c.IsInBackground == false);
        }

        /// <summary>
        /// Maps the control data mode to a client type and returns the existing entry of that type
        /// with its id refreshed. Otherwise it loads the assembly, creates an instance, registers
        /// it, wires its events and sets its type, id and registry base path. On a load failure it
        /// returns a new entry whose PortalClient is null.
        /// </summary>
        private SiCPortalClientData getOrCreatePortalClient(SiCPortalControlData controlData)
        {
            var mode = controlData.m_infoConfigGui.m_ePortalClientModus;
            SiCPortalClientData retVal = null;
            var clientType = ConvertClientModeToType(mode);

            try
            {
                bool found = false;
                // Holding SyncRoot keeps the find-or-create step atomic, so two callers asking for
                // the same type cannot both add an entry.
                lock (portalClientList.SyncRoot)
                {
                    // Only the type is compared, so the mode in controlData is otherwise ignored
                    // for a reused client.
                    retVal = portalClientList.FirstOrDefault(c => c.ClientType == clientType);
                    if (retVal != null)
                    {
                        retVal.PortalClientId = controlData.m_sPortalClientId;
                        found = true;
                        SiCPortalLogger.Instance.Debug(String.Format("Running client found in list of clients: '{0}', current list count: '{1}'", clientType.ToString(), portalClientList.Count));
                    }

                    if (!found)
                    {
                        SiCPortalLogger.Instance.Debug(String.Format("Client not found in list of clients, '{0}', current list count: '{1}'", clientType.ToString(), portalClientList.Count));
                        retVal = new SiCPortalClientData();

                        // The manager is created once and reused for every client type.
                        // isOrthoAssembly-style products get the constructor overload with the
                        // extra true argument.
                        if (this.AssemblyController == null)
                        {
                            SiCPortalLogger.Instance.Debug("Create AssemblyController");
                            // currentProduct must not be null here, since Contains is called on
                            // it.
                            AssemblyController = (currentProduct.Contains("Ortho") ? new SiCPortalAssemblyManager(controlData.m_infoConfigGui.m_sDownloadFolderAssembly, portalClientAssemblyName, true) : new SiCPortalAssemblyManager(controlData.m_infoConfigGui.m_sDownloadFolderAssembly, portalClientAssemblyName));
                        }
                        SiCPortalLogger.Instance.Debug("Load Assembly");
                        // Any result other than Successful returns the new entry without a
                        // PortalClient, and initializePortalClientAssembly reports that as
                        // ErrorUnknown.
                        var loadState = AssemblyController.LoadAssembly(controlData);
                        if (loadState == SiCPortalAssemblyManager.LoadAssemblyStates.Successful)
                        {
                            SiCPortalLogger.Instance.Debug("Load Assembly successful");
                            try
                            {
                                SiCPortalLogger.Instance.Info(String.Format("Create PortalClient Instance: '{0}'", clientType.ToString()));
                                // The instance is created by type name from the loaded assembly,
                                // and the as-cast then exposes it as SiIPortalInterface.
                                var client = AssemblyController.UsedAssembly.CreateInstance(SiCPortalAssemblyManager.PortalManagerHubName);
                                if (client == null)
                                {
                                    OnLogError("could not instanciate PortalClient", null, this.GetType().ToString(), this.AssemblyController.ToString(), 0);
                                    return null;
                                }
                                // The entry is added to the list and its events are wired before
                                // ClientType is set. All of this happens under the same lock, so
                                // no lookup sees it half-built.
                                retVal.PortalClient = (client as SiIPortalInterface);
                                this.portalClientList.Add(retVal);

                                // Every callback this controller handles is attached here.
                                // RemovePortalClient and DoRestartPortalAsync detach them again
                                // through RemoveEventHandlers.
                                this.AddEventHandlers(retVal.PortalClient);

                                retVal.ClientType = clientType;
                                retVal.PortalClient.Type = clientType;
                                retVal.PortalClientId = controlData.m_sPortalClientId;



                                SiCPortalLogger.Instance.Info(String.Format("Create PortalClient Instance successful: '{0}'", clientType.ToString()));
                            }
                            catch (Exception exp)
                            {
                                SiCPortalLogger.Instance.Warn(String.Format("Error unknown in Get PortalClient Assembly: {0}", exp));
                                SiCPortalLogger.Instance.LeaveCall("Start Initialize");
                                return retVal;
                            }

                            // Order and configuration client types move later registry reads to
                            // their product's settings path. Other types leave the base path
                            // unchanged.
                            if (clientType == SiEPortalClientType.CerecConfig ||
                                clientType == SiEPortalClientType.CerecConnectOrder)
                            {
                                SiCPortalRegistryHelper.basePath =
                                    @"Software/EVVOVIK Dental Systems/CADCAM/Cerec Connect/Settings/";
                            }
                            else if (clientType == SiEPortalClientType.InLab ||
                                clientType == SiEPortalClientType.InLabOrder)
                            {
                                SiCPortalRegistryHelper.basePath =
                                    @"Software/EVVOVIK Dental Systems/CADCAM/InLab/Settings/";
                            }
                        }
                        else if (loadState == SiCPortalAssemblyManager.LoadAssemblyStates.ErrorUnknown)
                        {
                            // ErrorUnknown, ErrorFileNotFound and any other load state all log,
                            // close the log call and return the entry without a client.
                            SiCPortalLogger.Instance.Error("Error unknown");
                            SiCPortalLogger.Instance.LeaveCall("Start Initialize");
                            return retVal;
                        }

                        else if (loadState == SiCPortalAssemblyManager.LoadAssemblyStates.ErrorFileNotFound)
                        {
                            SiCPortalLogger.Instance.Error("Error File not found");
                            SiCPortalLogger.Instance.LeaveCall("Start Initialize");
                            return retVal;
                        }
                        else
                        {
                            SiCPortalLogger.Instance.Error("Error unknown");
                            SiCPortalLogger.Instance.LeaveCall("Start Initialize");
                            return retVal;
                        }
                    }


                }

                // Reached both for a reused entry and after a successful creation.
                return retVal;
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Error("Error unknown");
                SiCPortalLogger.Instance.Error(ex);
                SiCPortalLogger.Instance.LeaveCall("Start Initialize");
                return retVal;

            }
        }

        /// <summary>
        /// Sorts the subfolders of baseFolder into base update folders, whose names have no '@',
        /// and plugin folders named prefix@plugin, which only count for isOrthoAssembly products.
        /// It applies the newest base update and then each plugin's update, and deletes
        /// allowedUpdates.txt when the last update step succeeded.
        /// </summary>
        private void checkForClientUpdate(string baseFolder)
        {
            if (Directory.Exists(baseFolder))
            {
                // Nothing happens when baseFolder is missing, so a first start without downloads
                // skips all of this.
                var allFolders = Directory.GetDirectories(baseFolder);
                var updateFolders_ortho = new List<string>();
                var loggedInPluginNames_ortho = new List<string>();
                var subFolders_base = new List<string>();
                var isOrthoAssembly = currentProduct.Contains("Ortho");
                foreach (var folder in allFolders)
                {
                    var folderInfo = new DirectoryInfo(folder);
                    // Example: "Rev7" splits into one part and goes to subFolders_base.
                    // "Rev7@PlugA" splits into two parts and records "PlugA" as a plugin name when
                    // isOrthoAssembly is true.
                    var folderNameSplit = folderInfo.Name.Split('@');
                    if (folderNameSplit.Count() == 1)
                    {
                        subFolders_base.Add(folder);
                    }
                    else if (isOrthoAssembly)
                    {
                        updateFolders_ortho.Add(folder);
                        loggedInPluginNames_ortho.Add(folderNameSplit[1]);
                    }
                }

                bool updateSucceed = false;

                // The base assembly is updated first. Plugin updates are attempted only if that
                // step reports success.
                updateSucceed = executeUpdate(subFolders_base, baseFolder);
                //when it was possible to update it, then for ortho update also the PlugIn-PortalClient
                if (updateSucceed && isOrthoAssembly)
                {
                    // Every plugin pass scans all plugin folders but keeps only those ending with
                    // that plugin's name. updateSucceed ends with the result of the last plugin
                    // processed.
                    foreach (var pluginName in loggedInPluginNames_ortho)
                    {
                        updateSucceed = executeUpdate(updateFolders_ortho, baseFolder, pluginName);
                    }
                }

                // The file is removed only when it exists and updateSucceed is true. A failed
                // update leaves it in place.
                var updateForbiddenFile = Path.Combine(baseFolder, "allowedUpdates.txt");
                if (File.Exists(updateForbiddenFile) & updateSucceed)
                {
                    File.Delete(updateForbiddenFile);
                }
            }
        }

        /// <summary>
        /// Among the subfolders that start with the prefix (and, given a plugin name, end with it),
        /// keeps the newest by creation time and deletes the older ones. It then copies the
        /// assembly out of the newest folder unless that folder holds the log file, and returns
        /// whether the install counts as successful.
        /// </summary>
        private bool executeUpdate(List<string> subFolders, string baseFolder, string pluginName = null)
        {
            DirectoryInfo latestUpdate = null;
            foreach (var subFolder in subFolders)
            {
                var directoryInfo = new DirectoryInfo(subFolder);
                // A null pluginName matches every folder. Example: with pluginName "PlugA",
                // "Rev3@PlugA" matches and "Rev3@PlugB" does not.
                bool nameOfSubfolderContainsPluginName = pluginName == null || directoryInfo.Name.EndsWith(pluginName);
                if (directoryInfo.Name.StartsWith(updatePrefix)
                    && nameOfSubfolderContainsPluginName)
                {
                    // Example: with Rev1 created before Rev2, Rev1 is kept first. When Rev2 is
                    // seen it is newer, so Rev1 is deleted and Rev2 is kept.
                    if (latestUpdate == null)
                    {
                        latestUpdate = directoryInfo;
                    }
                    else
                    {
                        try
                        {
                            // Delete failures are logged and the scan goes on. The folder kept may
                            // then differ from the newest one, and older folders may remain on
                            // disk.
                            if (new DirectoryInfo(subFolder).CreationTime > latestUpdate.CreationTime)
                            {
                                Directory.Delete(latestUpdate.FullName, true);
                                latestUpdate = new DirectoryInfo(subFolder);
                            }
                            else
                            {
                                Directory.Delete(subFolder, true);
                            }
                        }
                        catch (Exception ex)
                        {
                            SiCPortalLogger.Instance.Warn("An error occurred while while deleting obsolete update-directories.", ex);
                        }
                    }
                }
            }
            // The result starts as true, so having no matching update folder counts as success.
            var installUpdateSucceed = true;
            if (latestUpdate != null)
            {
                // If the newest folder holds the log file, nothing is copied and the result comes
                // from the log text alone.
                var updateLogFilePath = Path.Combine(latestUpdate.FullName, updateLogFileName);
                if (!File.Exists(updateLogFilePath))
                {
                    try
                    {
                        // The plugin file name is built from the assembly name, so every plugin
                        // update folder is expected to contain a file named that way.
                        if (pluginName != null)//HACK: all Plugins are stored in one directory, so all of them will potentially get updated. We have to take care that only the latest and assigned plugin-update will get loaded.
                        {
                            var spl = portalClientAssemblyName.Split('.');
                            var newPluginName = spl[0] + "." + spl[1] + "@" + pluginName + "." +
                                                spl[2];
                            installUpdateSucceed = InstallClientUpdate(Path.Combine(latestUpdate.FullName, newPluginName), Path.Combine(baseFolder, newPluginName));
                        }
                        else
                        {
                            installUpdateSucceed = InstallClientUpdate(Path.Combine(latestUpdate.FullName, portalClientAssemblyName), Path.Combine(baseFolder, portalClientAssemblyName));
                        }
                        // The update folder is deleted only after a successful copy. A failed copy
                        // leaves the folder for the next start to retry.
                        if (installUpdateSucceed)
                        {
                            Directory.Delete(latestUpdate.FullName, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        SiCPortalLogger.Instance.Warn("An error occurred while updating PortalClient-Assembly-Files.", ex);
                    }
                }
                else
                {
                    // The result is true only when the log text contains the exact marker string
                    // tested here.
                    var contents = File.ReadAllText(updateLogFilePath);
                    installUpdateSucceed = contents.Contains("<UpdateApproved>false");
                }
            }

            return installUpdateSucceed;
        }

        /// <summary>
        /// Asks the client whether it can be destroyed without forcing. If it agrees, or the user
        /// confirms the reason it gives, the client is logged out, destroyed by force and removed
        /// from the list. A refusal leaves it logged in and listed.
        /// </summary>
        private async Task logoutAndDestroyClient(SiCPortalClientData client)
        {
            var currentResponse = await client.PortalClient.RequestToDestroyAsync(false, false);
            // The first RequestToDestroyAsync(false, false) only asks, and the second call with
            // (true, true) carries out the destroy.
            if (currentResponse == SiEPortalRequestToDestroyResponse.CanBeDestroyed)
            {
                await client.PortalClient.DoUserLogoutAsync(false);
                await client.PortalClient.RequestToDestroyAsync(true, true);
                this.RemovePortalClient(client.ClientType);
            }
            else if (askUserToClose(currentResponse))
            {
                await client.PortalClient.DoUserLogoutAsync(false);
                await client.PortalClient.RequestToDestroyAsync(true, true);
                this.RemovePortalClient(client.ClientType);
            }
        }

        /// <summary>
        /// Calls SetVisibilityMode on the running client of the named type. A request for InLab
        /// goes to InLabOrder when that type is running, and a missing client is only logged.
        /// </summary>
        public void PassVisibilityToClient(SiEPortalVisibilityMode mode, SiEPortalClientType clientTypeToInform)
        {
            SiCPortalClientData clientData;
            // InLabOrder takes priority so the host can keep addressing the InLab type while an
            // order client handles the view.
            if (clientTypeToInform == SiEPortalClientType.InLab)
            {
                clientData = getRunningPortalClient(SiEPortalClientType.InLabOrder) ?? getRunningPortalClient(SiEPortalClientType.InLab); ;
            }
            else
            {
                clientData = getRunningPortalClient(clientTypeToInform);
            }

            // PortalClient can be null, for instance on a CaseInfo placeholder, so the ?. skips
            // the call instead of failing.
            if (clientData != null)
            {
                clientData.PortalClient?.SetVisibilityMode(mode);
            }
            else
            {
                SiCPortalLogger.Instance.Warn(String.Format("Trying to pass visibility to non-existent client, mode: '{0}', client: '{1}'", mode, clientTypeToInform));
            }
        }

        /// <summary>
        /// Sends the environment data to every client that has an instance, each on its own
        /// thread-pool task.
        /// </summary>
        public void PassEnvironmentDataToClient(SiCPortalEnvironmentData environmentData)
        {
            var taskList = new List<Task>();
            using (var enumerator = portalClientList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var clientData = enumerator.Current;
                    if (clientData.PortalClient != null)
                    {
                        // clientData is declared inside the loop, so each lambda captures its own
                        // client rather than the last one.
                        taskList.Add(Task.Factory.StartNew(() => clientData.PortalClient.SetEnvironmentDataAsync(environmentData)));
                    }
                }
            }
            // Blocks the caller until every SetEnvironmentDataAsync call has been started and has
            // returned its task.
            Task.WaitAll(taskList.ToArray());
        }

        //add - method
        public void CaseStatusChanged(SiEPortalCaseStatus status)
        {
            // Only InLab and InLabOrder clients receive case changes. The status is stored
            // afterwards so that OnRequestCurrentCaseStatus can report it later.
            var clientDataList = portalClientList
                .Where(x => x.ClientType == SiEPortalClientType.InLab || x.ClientType == SiEPortalClientType.InLabOrder);
            foreach (var clientData in clientDataList)
            {
                clientData.PortalClient.CaseStatusChanged(status);
            }
            // Assigned after the loop, so a client that throws during notification leaves the
            // stored status unchanged.
            caseStatus = status;
        }
        // Add - event hook for core
        public event Action<SiEPortalReceiveOrderMessage, string, string, string> OnSendReceiveOrderMessageResponse;

        /// <summary>
        /// Forwards a receive-order message to the host through OnSendReceiveOrderMessageResponse.
        /// With no subscriber only the log lines are written.
        /// </summary>
        public void DoSendReceiveOrderMessage(SiEPortalReceiveOrderMessage message, string portalClientId, string fileName, string orderNumber = null)
        {
            SiCPortalLogger.Instance.EnterCall("Start to Core: ReceiveOrderMessage " + message + " " + fileName);

            if (OnSendReceiveOrderMessageResponse != null)
            {
                OnSendReceiveOrderMessageResponse(message, portalClientId, fileName, orderNumber);
            }

            SiCPortalLogger.Instance.LeaveCall("Start to Core: ReceiveOrderMessage " + message + " " + fileName);
        }
        // Add - event to open the case and open 3d model without order 
        public void OnOpenCaseFile(string fileName, string orderNumber)
        {
            // InLabOrder is preferred over InLab. The load request carries that client's id, and
            // the client is then hidden so the host can show the opened case.
            var clientData = getRunningPortalClient(SiEPortalClientType.InLabOrder) ?? getRunningPortalClient(SiEPortalClientType.InLab);
            if (clientData != null)
            {
                this.DoSendReceiveOrderMessage(SiEPortalReceiveOrderMessage.LoadFile, clientData.PortalClientId, fileName, orderNumber);
                // The raised task is not awaited, and RequestVisibility must have a subscriber
                // here.
                RequestVisibility(SiEPortalVisibilityMode.Hidden, clientData.ClientType);
            }
            else
            {
                SiCPortalLogger.Instance.Error("No inlabClient started to Load ReceiveOrder");
            }
        }

        // Add - event to switch between the 3D model and the portal view
        public void OnRequest3DModelVisibility(SiEPortalVisibilityMode visibility, string fileNameRestoration)
        {
            // The incoming mode is the current state to toggle. Hidden shows the client and sends
            // Preview3DModel with an empty file name, while Visible hides it and sends Hide3DModel
            // with the restoration file name.
            SiCPortalLogger.Instance.EnterCall("Start to Core: ReceiveOrderMessage Preview3DModel  " + fileNameRestoration);
            var clientData = getRunningPortalClient(SiEPortalClientType.InLabOrder) ?? getRunningPortalClient(SiEPortalClientType.InLab);
            if (clientData != null)
            {
                // Any other visibility value throws ArgumentOutOfRangeException. That skips the
                // LeaveCall log line at the end.
                switch (visibility)
                {
                    case SiEPortalVisibilityMode.Hidden:
                        this.RequestVisibility(SiEPortalVisibilityMode.Visible, clientData.ClientType);
                        this.DoSendReceiveOrderMessage(SiEPortalReceiveOrderMessage.Preview3DModel, clientData.PortalClientId, String.Empty);

                        break;
                    case SiEPortalVisibilityMode.Visible:
                        this.RequestVisibility(SiEPortalVisibilityMode.Hidden, clientData.ClientType);
                        this.DoSendReceiveOrderMessage(SiEPortalReceiveOrderMessage.Hide3DModel, clientData.PortalClientId, fileNameRestoration);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("visibility");
                }
            }
            else
            {
                SiCPortalLogger.Instance.Error("OnRequest3DModel called from non-inLab-Client");
            }
            SiCPortalLogger.Instance.LeaveCall("Start to Core: ReceiveOrderMessage Preview3DModel  " + fileNameRestoration);
        }
        // Add - method to create order
        public async Task<SiEPortalOrderMessage> CreateOrderAsync(SiCPortalOrder order)
        {
            // Starts an order on the order client that fits the product. On success it stores the
            // order and sets the order status to OrderIsBeingCreated, which is also pushed to a
            // running chat.
            SiCPortalLogger.Instance.EnterCall("Start to PortalClient: CreateOrder");
            try
            {
                // A product string containing the lowercase tag tested here selects InLabOrder,
                // and any other product selects CerecConnectOrder. The same choice is made in
                // ConvertClientModeToType and DoClientCreateOrderAsync.
                var clientData = (productInfo.m_sProduct.ToLower().Contains("inlab")) ? getRunningPortalClient(SiEPortalClientType.InLabOrder) : getRunningPortalClient(SiEPortalClientType.CerecConnectOrder);
                if (clientData == null)
                {
                    SiCPortalLogger.Instance.Error("CreateOrder OrderFailed");
                    SiCPortalLogger.Instance.LeaveCall("Start to PortalClient: CreateOrder");
                    return SiEPortalOrderMessage.OrderMessageFailed;

                }

                // A running chat is hidden when no user is logged in, which the same rule applies
                // in SendConfigurationEntryPointAsync and DoSendReceiveOrderAsync.
                // OnRequestPortalVisibilityAsync does not close a hidden chat.
                if (getRunningPortalClient(SiEPortalClientType.Chat) != null && userLoginData == null)
                {
                    await OnRequestPortalVisibilityAsync(SiEPortalVisibilityMode.Hidden, SiEPortalClientType.Chat);
                }

                // A false result and an exception both end in OrderMessageFailed. An exception is
                // also logged.
                var resultOk = await clientData.PortalClient.StartAsync(order, userLoginData, null);

                if (resultOk)
                {
                    clientData.Order = order;
                    OnChangeOrderStatus(SiEPortalOrderStatus.OrderIsBeingCreated);
                    return SiEPortalOrderMessage.OrderCreated;
                }
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Error("CreateOrder OrderFailed");
                SiCPortalLogger.Instance.Error(ex);
                SiCPortalLogger.Instance.LeaveCall("Start to PortalClient: CreateOrder");
            }

            // Reached after a false start result or after a caught exception.
            return SiEPortalOrderMessage.OrderMessageFailed;
        }
        // Add - method to show the changed status of the 3D Model

        public async Task Preview3DModelStatusChangedAsync(SiEPortal3DModelStatus status)
        {
            // The status is stored first so that a chat started later gets it through
            // SendChatEntryPointAsync. It is then pushed to the Chat, InLab and InLabOrder clients
            // one after another.
            modelStatus = status;
            var chatClient = this.getRunningPortalClient(SiEPortalClientType.Chat);
            if (chatClient != null)
            {
                await chatClient.PortalClient.Preview3DModelStatusChangedAsync(modelStatus);
            }
            var shellClient = this.getRunningPortalClient(SiEPortalClientType.InLab);
            if (shellClient != null)
            {
                await shellClient.PortalClient.Preview3DModelStatusChangedAsync(modelStatus);
            }
            var previewModelClient = this.getRunningPortalClient(SiEPortalClientType.InLabOrder);
            if (previewModelClient != null)
            {
                await previewModelClient.PortalClient.Preview3DModelStatusChangedAsync(modelStatus);
            }
        }

        // Add - Method to connect with studengs dynamic configuration
        #region --- Helper Steps Logic ---
        public async Task<SiEPortalConfigurationMessage> SendConfigurationEntryPointAsync(SiEPortalConfigurationEntry entryPoint)
        {
            // Starts the CerecConfig client with the pending order and the entry point. The
            // pending order is cleared whether or not the start worked.
            SiCPortalLogger.Instance.EnterCall("Start to PortalClient: SendConfigurationEntryPoint");
            var retMessage = SiEPortalConfigurationMessage.ConfigurationMessageFailed;

            var clientData = getRunningPortalClient(SiEPortalClientType.CerecConfig);
            if (clientData != null)
            {
                try
                {
                    if (getRunningPortalClient(SiEPortalClientType.Chat) != null && userLoginData == null)
                    {
                        await OnRequestPortalVisibilityAsync(SiEPortalVisibilityMode.Hidden, SiEPortalClientType.Chat);
                    }
                    // currentClientOrder may be null, in which case the configuration starts
                    // without an order. On success that same object is stored as the client's
                    // Order.
                    var result = await clientData.PortalClient.StartAsync(currentClientOrder, userLoginData, entryPoint);
                    if (result == true)
                    {
                        clientData.Order = (currentClientOrder as SiCPortalOrder);
                        retMessage = SiEPortalConfigurationMessage.ConfigurationConfirmed;
                    }
                }
                catch
                {

                    // Any exception makes the controller ask the host to close this client's
                    // portal, and the method then reports ConfigurationMessageFailed.
                    this.DoRequestClosePortal(clientData.PortalClientId);
                }

            }
            else
            {
                SiCPortalLogger.Instance.Error("no client initialized");
                retMessage = SiEPortalConfigurationMessage.ConfigurationMessageFailed;
            }
            // Clearing the order keeps it from leaking into the next configuration or
            // receive-order start.
            currentClientOrder = null;
            return retMessage;
        }
        #endregion
        // Add - Method to connect with portal Chat
        #region --- Portal_Chat ---

        public async Task<SiEPortalChatMessage> SendChatEntryPointAsync(SiEPortalChatEntry entryPoint)
        {
            // Starts the Chat client with the current user and the entry point. An exception asks
            // the host to close the chat portal and returns ChatMessageFailed.
            SiCPortalLogger.Instance.EnterCall("Start to PortalChat: SendChatEntryPoint");
            var clientData = this.getRunningPortalClient(SiEPortalClientType.Chat);

            try
            {
                if (clientData == null)
                {
                    SiCPortalLogger.Instance.Error("No client initialized");
                    return SiEPortalChatMessage.ChatMessageFailed;
                }

                // The stored order status, 3D model status and show-order flag are pushed before
                // the start, so a new chat begins in step with the controller.
                clientData.PortalClient.OrderStatusChanged(orderStatus);
                await clientData.PortalClient.Preview3DModelStatusChangedAsync(modelStatus);
                await clientData.PortalClient.SetShowOrderFlagAsync(showOrderEnabled);
                // The chat is started without an order. Orders reach it later through
                // OpenOrderAsync in OnShowOrderAsync.
                var result = await clientData.PortalClient.StartAsync(
                    null, userLoginData, entryPoint);
                return (result == true)
                    ? SiEPortalChatMessage.ChatConfirmed
                    : SiEPortalChatMessage.ChatMessageFailed;
            }
            catch
            {
                if (clientData != null)
                {
                    DoRequestClosePortal(clientData.PortalClientId);
                }
                return SiEPortalChatMessage.ChatMessageFailed;

            }
        }
        #endregion
        // Add - Method connect with dragon UserContext
        #region --- UserContext ---

        public async Task<SiEPortalUserContextMessage> SendUserContextAsync(SiEPortalUserContextDataType type)
        {
            // Starts the UserContext client for the given data type. It returns StartupFailed when
            // no such client exists or the start returns false, and exceptions are not caught
            // here.
            SiCPortalLogger.Instance.EnterCall("Start to PortalChat: SendChatEntryPoint");

            var clientData = this.getRunningPortalClient(SiEPortalClientType.UserContext);

            var message = SiEPortalUserContextMessage.StartupFailed;
            if (clientData != null)
            {
                var result = await clientData.PortalClient.StartAsync(
                   null, userLoginData, type);
                if (result == true)
                {
                    message = SiEPortalUserContextMessage.StartedSuccessfully;
                }
            }

            return message;
        }

        #endregion
        // Add - SiIPortalController  Interface ---

        #region --- SiIPortalController Interface ---

        // eventhook to send messages to core
        public void AddEventHandlers(SiIPortalInterface client)
        {
            // Every event a client exposes is mapped to a handler on this controller. A client
            // created by getOrCreatePortalClient has no other route to the host.
            SiCPortalLogger.Instance.EnterCall("Start AddEventHandlers");
            try
            {
                client.OnLogPortalEnterCall += OnLogEnterCall;
                client.OnLogPortalLeaveCall += OnLogLeaveCall;
                client.OnLogPortalInfo += OnLogInfo;
                client.OnLogPortalDebug += OnLogDebug;
                client.OnLogPortalWarn += OnLogWarn;
                client.OnLogPortalError += OnLogError;
                client.OnLogPortalFatal += OnLogFatal;
                client.OnLogPortalInfoFormat += OnLogInfoFormat;
                client.OnLogPortalDebugFormat += OnLogDebugFormat;
                client.OnLogPortalWarnFormat += OnLogWarnFormat;
                client.OnLogPortalErrorFormat += OnLogErrorFormat;
                client.OnLogPortalFatalFormat += OnLogFatalFormat;
                client.OnWorkIndicatorStatusChanged += WorkIndicatorStatusChanged;
                client.AddUpdateToInstall += OnAddUpdateToInstall;
                // event for Step-Menu_Item
                client.OnStepMenuAction += StepMenuAction;
                client.SetPortalConfigBool += SetConfigBool;
                client.SetPortalConfigInt += SetConfigInt;
                client.SetPortalConfigString += SetConfigString;
                client.GetPortalConfigBool += GetConfigBool;
                client.GetPortalConfigInt += GetConfigInt;
                client.GetPortalConfigString += GetConfigString;

                client.RequestPortalVisibility += OnRequestPortalVisibilityAsync;
                client.UserLoggedIn += OnUserLoggedInAsync;
                client.UserLoggedOut += OnUserLoggedOut;
                client.ClosePortal += OnClosePortal;
                client.PortalCloseRequest += OnPortalCloseRequestAsync;
                client.WorkstationMessage += OnWorkstationMessage;
                // add for common context
                client.SetCommonContextData += DoSendCommonContextDataResponse;
                client.SetUserContextData += DoSendUserContextDataResponse;

                client.ShowOrder += OnShowOrderAsync;
                client.SetPortalClientResources += this.OnSetPortalClientResources;
                client.RestartPortal += this.DoRestartPortalAsync;

                client.NewOrderCreated += this.OnNewOrderCreatedAsync;
                client.EditDockIcon += this.OnEditDockIcon;

                client.OpenCaseFile += this.OnOpenCaseFile;
                client.Request3DModelVisibility += this.OnRequest3DModelVisibility;
                client.UnreadMessages += this.OnUnreadMessagesReceived;
                client.CloseCase += this.OnCloseCase;

                // Add - case management
                client.ChangeOrderStatus += OnChangeOrderStatus;
                client.RequestCurrentCaseStatus += OnRequestCurrentCaseStatus;
                client.RequestCurrentCaseInfo += OnRequestCurrentCaseInfo;

                // Add - event for Show order setting
                client.EnableShowOrder += OnEnableShowOrderAsync;
                client.RequestEnableShowOrderFlag += OnRequestShowOrderFlag;

                // Add - show file uploaded message
                client.CaseFileUploaded += OnSendCaseFileUploaded;
            }
            catch (Exception)
            {
                SiCPortalLogger.Instance.Error("Could initiate all EventHandlers");
                // The exception is rethrown after logging, so getOrCreatePortalClient's catch logs
                // it and returns the entry.
                throw;
            }
            SiCPortalLogger.Instance.LeaveCall("Start AddEventHandlers");

        }
        // eventhook to remove messages to core
        public void RemoveEventHandlers(SiIPortalInterface client)
        {
            // Mirrors AddEventHandlers. Each subscription there needs a matching removal here, or
            // a removed client would keep reaching this controller. Failures are logged and not
            // thrown.
            try
            {
                SiCPortalLogger.Instance.EnterCall("Start RemoveEventHandlers");
                client.OnLogPortalEnterCall -= OnLogEnterCall;
                client.OnLogPortalLeaveCall -= OnLogLeaveCall;
                client.OnLogPortalInfo -= OnLogInfo;
                client.OnLogPortalDebug -= OnLogDebug;
                client.OnLogPortalWarn -= OnLogWarn;
                client.OnLogPortalError -= OnLogError;
                client.OnLogPortalFatal -= OnLogFatal;
                client.OnLogPortalInfoFormat -= OnLogInfoFormat;
                client.OnLogPortalDebugFormat -= OnLogDebugFormat;
                client.OnLogPortalWarnFormat -= OnLogWarnFormat;
                client.OnLogPortalErrorFormat -= OnLogErrorFormat;
                client.OnLogPortalFatalFormat -= OnLogFatalFormat;
                client.OnWorkIndicatorStatusChanged -= WorkIndicatorStatusChanged;
                client.AddUpdateToInstall -= OnAddUpdateToInstall;

                client.OnStepMenuAction -= StepMenuAction;
                client.SetPortalConfigBool -= SetConfigBool;
                client.SetPortalConfigInt -= SetConfigInt;
                client.SetPortalConfigString -= SetConfigString;
                client.GetPortalConfigBool -= GetConfigBool;
                client.GetPortalConfigInt -= GetConfigInt;
                client.GetPortalConfigString -= GetConfigString;

                client.RequestPortalVisibility -= OnRequestPortalVisibilityAsync;
                client.UserLoggedIn -= OnUserLoggedInAsync;
                client.UserLoggedOut -= OnUserLoggedOut;
                client.ClosePortal -= OnClosePortal;
                client.PortalCloseRequest -= OnPortalCloseRequestAsync;
                client.WorkstationMessage -= OnWorkstationMessage;
                // add for common context
                client.SetUserContextData -= DoSendUserContextDataResponse;
                client.SetCommonContextData -= DoSendCommonContextDataResponse;

                client.ShowOrder -= OnShowOrderAsync;
                client.SetPortalClientResources -= this.OnSetPortalClientResources;
                client.RestartPortal -= this.DoRestartPortalAsync;

                client.NewOrderCreated -= this.OnNewOrderCreatedAsync;
                client.EditDockIcon -= this.OnEditDockIcon;

                client.OpenCaseFile -= this.OnOpenCaseFile;
                client.Request3DModelVisibility -= this.OnRequest3DModelVisibility;
                client.UnreadMessages -= this.OnUnreadMessagesReceived;
                client.CloseCase -= this.OnCloseCase;

                // Add - case management
                client.ChangeOrderStatus -= OnChangeOrderStatus;
                client.RequestCurrentCaseStatus -= OnRequestCurrentCaseStatus;
                client.RequestCurrentCaseInfo -= OnRequestCurrentCaseInfo;
                // Add - event for Show order setting
                client.EnableShowOrder -= OnEnableShowOrderAsync;
                client.RequestEnableShowOrderFlag -= OnRequestShowOrderFlag;

                // Add - show file uploaded message
                client.CaseFileUploaded -= OnSendCaseFileUploaded;
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Error(ex);
            }

            SiCPortalLogger.Instance.LeaveCall("Start RemoveEventHandlers");

        }
        // to bind Delegate of Portal SiIPortalInterface to Controller SiIPortalController
        public void AddPortalClientDelegate(string methodName, ref Delegate delegateToBind, Type delegateType, object portalClient)
        {
            // Binds delegateToBind to the public instance method named methodName on portalClient,
            // found by reflection.
            try
            {
                // GetMethod throws when the name is overloaded. That exception is logged by the
                // catch, and delegateToBind keeps its old value.
                MethodInfo method = portalClient.GetType().GetMethod(methodName);

                if (method != null)
                    delegateToBind = Delegate.CreateDelegate(delegateType, portalClient, method);
                else
                {
                    SiCPortalLogger.Instance.Error("Problem with Delegate " + methodName);
                }
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Error(ex);
            }
        }
        // to unbind Delegate
        public void RemovePortalClientDelegate(string methodName, ref Delegate delegateToRemove, Type delegateType, object portalClient)
        {
            // Builds a delegate equal to the one that AddPortalClientDelegate would bind, so that
            // Delegate.RemoveAll can match it.
            if (portalClient != null)
            {
                MethodInfo method = portalClient.GetType().GetMethod(methodName);

                if (method != null)
                {
                    var del = Delegate.CreateDelegate(delegateType, portalClient, method);
                    // RemoveAll drops every occurrence of that target and method from the
                    // invocation list. It yields null when nothing else is left.
                    delegateToRemove = Delegate.RemoveAll(delegateToRemove, del);
                }
            }
        }
        // Can be used if you want to passed back a message to the InLab instance that bases on a portal  task execution
        public string GetPortalClientId(SiEPortalClientType clientType)
        {
            // Returns the id of the first client of the given type, or null when the list is empty
            // or holds no such type.
            string retVal = null;
            if (this.portalClientList.Count > 0)
            {
                foreach (var portalClient in this.portalClientList)
                {
                    if (portalClient.ClientType == clientType)
                    {
                        retVal = portalClient.PortalClientId;
                        return retVal;
                    }
                }
            }
            return retVal;
        }

        // Portal to main interactions for Login and Logout
        #region login and logout

        // handle the incoming event for the login message
        public event Action<SiCPortalLoggedIn> OnSendUserLoggedInMessage;
        /// <summary>
        /// Forwards the login result to the host through OnSendUserLoggedInMessage. With no
        /// subscriber only the log lines are written.
        /// </summary>
        public void DoSendPortalLoggedInMessage(SiCPortalLoggedIn message)
        {
            SiCPortalLogger.Instance.EnterCall("Start to Core: OnSendUserLoggedInMessage " + message);

            if (OnSendUserLoggedInMessage != null)
                OnSendUserLoggedInMessage(message);

            SiCPortalLogger.Instance.LeaveCall("End to Core: OnSendUserLoggedInMessage " + message);
        }

        // portalclient will receive the login message if successfull
        public async Task OnUserLoggedInAsync(SiCPortalUserLoginData loginData, SiEPortalClientType clientType)
        {
            // Repeated events carrying data equal to the stored login are ignored, and so is null
            // data. Only a new or changed login is handled and reported to the host.
            if (loginData != null && (userLoginData == null || userLoginData.Equals(loginData) == false))
            {
                var msg = new SiCPortalLoggedIn();
                msg.bSuccess = loginData.Success;
                msg.sErrorMessage = loginData.ErrorMessage;

                // A failed login is still reported to the host. It does not replace the stored
                // login and does not touch other clients.
                if (loginData.Success)
                {
                    userLoginData = loginData;
                    msg.sCredentialsBlob = loginData.createCredentialsBlob(1);
                    // Every other client is logged in with the same credentials. The client type
                    // that raised the event is left out because it is already logged in.
                    await loginClients(loginData, this.portalClientList.Where(clientData => clientData.ClientType != clientType).ToList());
                }
                DoSendPortalLoggedInMessage(msg);

            }
        }

        // event from portalclient when case is closed
        public void OnCloseCase(SiEPortalClientType clientType)
        {
            // Sends CloseCase using the id of the CaseInfo placeholder. Nothing is sent when no
            // case is registered.
            SiCPortalLogger.Instance.Info(string.Format("PortalClient of type {0} requested to close the opened case", clientType));
            var clientData = getRunningPortalClient(SiEPortalClientType.CaseInfo);

            if (clientData != null)
            {
                DoSendCaseInfoResponse(SiEPortalCaseInfoMessage.CloseCase, clientData.PortalClientId);
            }

        }

        // event from portalclient to get the current case status
        public SiEPortalCaseStatus OnRequestCurrentCaseStatus()
        {
            // Returns the last status stored by CaseStatusChanged. The initial value is
            // CaseClosed.
            return this.caseStatus;
        }

        // event from portalclient to get the current case info
        public void OnRequestCurrentCaseInfo()
        {

            // The request goes to the host through DoSendCaseInfoResponse under the CaseInfo id.
            // It is skipped when no CaseInfo entry exists.
            var clientData = getRunningPortalClient(SiEPortalClientType.CaseInfo);

            if (clientData != null)
            {
                DoSendCaseInfoResponse(SiEPortalCaseInfoMessage.RequestCaseInfo, clientData.PortalClientId);
            }
        }

        // event from portalclient when getting the show order flag
        public bool OnRequestShowOrderFlag()
        {
            // Returns the flag last set by OnEnableShowOrderAsync. It starts as true.
            return showOrderEnabled;
        }

        // event from portalclient when setting the show order flag
        public async Task OnEnableShowOrderAsync(bool showOrderEnabled)
        {
            // Stores the flag and pushes it to a running chat. A chat started later receives it
            // through SendChatEntryPointAsync.
            this.showOrderEnabled = showOrderEnabled;
            var clientData = getRunningPortalClient(SiEPortalClientType.Chat);
            if (clientData != null)
            {
                await clientData.PortalClient.SetShowOrderFlagAsync(this.showOrderEnabled);
            }
        }

        // event from portalclient when changing order status message
        public void OnChangeOrderStatus(SiEPortalOrderStatus status)
        {
            // Stores the status for later chat starts and pushes it to a running chat at once.
            this.orderStatus = status;
            var clientData = getRunningPortalClient(SiEPortalClientType.Chat);
            if (clientData != null)
            {
                clientData.PortalClient.OrderStatusChanged(status);
            }
        }

        // handle the incoming event for the logout message
        public event Action<SiCPortalLoggedOut> OnSendUserLoggedOutMessage;
        /// <summary>
        /// Forwards the logout result to the host through OnSendUserLoggedOutMessage. With no
        /// subscriber only the log lines are written.
        /// </summary>
        public void DoSendPortalLoggedOutMessage(SiCPortalLoggedOut message)
        {
            SiCPortalLogger.Instance.EnterCall("Start to Core: OnSendUserLoggedOutMessage " + message);

            if (OnSendUserLoggedOutMessage != null)
                OnSendUserLoggedOutMessage(message);

            SiCPortalLogger.Instance.LeaveCall("End to Core: OnSendUserLoggedOutMessage " + message);
        }

        // portalclient receive the logout message if successfull
        public async void OnUserLoggedOut(SiCPortalLoggedOut msg)
        {
            // A logout is handled only while a login is stored, so a repeated logout event is not
            // reported to the host again.
            if (this.userLoginData != null)
            {
                // Only a successful logout clears the login and tears down clients. A failed one
                // is just reported.
                if (msg.bSuccess)
                {
                    this.userLoginData = null;

                    // The list is copied first because logoutAndDestroyClient removes entries
                    // while the loop runs.
                    List<SiCPortalClientData> backgroundPortalClients = this.portalClientList.Where(clientData => clientData.IsInBackground == true).ToList();

                    foreach (var backgroundClient in backgroundPortalClients)
                    {
                        if ((backgroundClient.PortalClient?.IsClientLoggedIn() ?? false))
                        {
                            await this.logoutAndDestroyClient(backgroundClient);
                        }
                    }
                }
                // The host hears about the logout whether it succeeded or not, as long as a login
                // was stored.
                DoSendPortalLoggedOutMessage(msg);

            }


        }
        #endregion

        // browser visibility -----------------------------------------------
        public event Func<SiEPortalVisibilityMode, SiEPortalClientType, Task
        > RequestVisibility;
        /// <summary>
        /// Only acts when the host subscribes to RequestVisibility and a client of the type exists.
        /// It marks the client's background state, lets the host change the view, and then asks the
        /// host to close any hidden client other than the chat.
        /// </summary>
        public async Task OnRequestPortalVisibilityAsync(SiEPortalVisibilityMode mode, SiEPortalClientType clientType)
        {
            // With no subscriber, nothing changes, including the client's background flag.
            if (RequestVisibility != null)
            {
                var clientData = getRunningPortalClient(clientType);

                if (clientData != null)
                {
                    // The background flag is set before the host is awaited, so lookups made
                    // during the host call already see the new foreground client.
                    this.setIsInBackground(clientData, mode == SiEPortalVisibilityMode.Hidden);

                    await RequestVisibility(mode, clientType);
                    // A hidden chat stays alive so it can be shown again, while other hidden
                    // clients have their portal closed by the host.
                    if (mode == SiEPortalVisibilityMode.Hidden && clientType != SiEPortalClientType.Chat)
                    {
                        DoRequestClosePortal(clientData.PortalClientId);
                    }
                }
            }
        }

        // portalclient to receive an installupdate for next portalclient instance ------------------------
        public void OnAddUpdateToInstall(byte[] rawData, string filePath)
        {
            // Clears the loaded assembly reference on the manager and queues the update bytes with
            // their target path. AssemblyController must already exist, which holds once any
            // client has been created.
            this.AssemblyController.UsedAssembly = null;
            this.PortalClientUpdates.Add(new PortalClientUpdate() { RawData = rawData, FilePath = filePath });
        }

        // add all ResourceDictionaries from Portalclient for later use in following Portal-Instances
        public void OnSetPortalClientResources(ResourceDictionary resourceDict)
        {
            // Merges a client's resource dictionary into the application's resources once per
            // Source URI. Dictionaries without a Source are rejected with a warning.
            SiCPortalLogger.Instance.EnterCall("Start SetPortalClientResources");

            if (resourceDict != null && resourceDict.Source != null)
            {
                // Uri.Equals compares the URIs by value, so two dictionaries loaded from the same
                // source count as duplicates.
                bool resourceAlreadyIncluded = false;
                foreach (var source in addedResources)
                {
                    if (source.Equals(resourceDict.Source))
                    {
                        resourceAlreadyIncluded = true;
                        break;
                    }
                }
                if (!resourceAlreadyIncluded)
                {
                    // The source is recorded before the merge, so a failing merge still marks the
                    // dictionary as included.
                    addedResources.Add(resourceDict.Source);
                    //Only style resources (not bitmaps) can be used because of Application.Current are used. 
                    System.Windows.Application.Current.Resources.MergedDictionaries.Add(resourceDict);
                }
            }
            else
            {
                SiCPortalLogger.Instance.Warn("Empty ResourceDictionary received from PortalClient");
            }

            SiCPortalLogger.Instance.LeaveCall("Start SetPortalClientResources");
        }

        /// <summary>
        /// Hands the new order to every client that has an instance, one after another, including
        /// the client that created it.
        /// </summary>
        public async Task OnNewOrderCreatedAsync(object order, SiEPortalClientType clientType)
        {
            SiCPortalLogger.Instance.EnterCall("NewOrderCreated");
            // Iterates the live list. A handler that adds or removes clients during an await can
            // disturb the enumeration.
            foreach (SiCPortalClientData clientData in portalClientList)
            {
                if (clientData.PortalClient != null)
                {
                    await clientData.PortalClient.AddNewOrderAsync(order);
                }
            }
            SiCPortalLogger.Instance.LeaveCall("NewOrderCreated");
        }

        // asks the core to close the portal of the given client
        public void DoRequestClosePortal(string portalClientId)
        {
            SiCPortalLogger.Instance.EnterCall("Start RequestClosePortal");
            // A close request is sent as ClientBeDestroyed through DoSendControlResponse.
            DoSendControlResponse(SiEPortalControlMessage.ClientBeDestroyed, portalClientId);
            SiCPortalLogger.Instance.LeaveCall("End RequestClosePortal");
        }

        // event to be raised when window should close. hooked by GUI-Layer
        public event Action ClosePortal;

        /// <summary>
        /// Raises ClosePortal when the host subscribes and returns true if the handler returns
        /// normally. With no subscriber it asks the host to close through a control message and
        /// returns true.
        /// </summary>
        public bool DoClosePortal(string portalClientId)
        {
            var retVal = false;
            if (this.ClosePortal != null)
            {
                try
                {
                    // If the handler throws while the caller is off the UI thread, it is queued
                    // once more on the application dispatcher. The method then returns false.
                    this.ClosePortal();
                    retVal = true;
                }
                catch
                {

                    if ((Application.Current != null) && Application.Current != null && (!Application.Current.Dispatcher.CheckAccess()))
                        Application.Current.Dispatcher.BeginInvoke(
                          DispatcherPriority.Normal,
                          new Action(() =>
                          {
                              this.ClosePortal();

                          }));
                }

            }
            else
            {
                // Without a ClosePortal subscriber, the request is routed through
                // DoSendControlResponse under this portal client id.
                this.DoRequestClosePortal(portalClientId);
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Tears down the client of the given type and creates it again from its stored control,
        /// environment and GUI data. It then repeats the start that fits the type and shows the
        /// client again. Types outside the switch throw after the teardown.
        /// </summary>
        public async Task DoRestartPortalAsync(SiEPortalClientType clientType)
        {
            SiCPortalClientData clientData = this.getRunningPortalClient(clientType);

            if (clientData != null)
            {
                // The old entry object stays referenced after removal, so its Order, ControlData,
                // EnvironmentData and GUI container remain available for the new instance.
                object currentGuiContainer = clientData.GuiControl;

                // Handlers are detached and the instance reference is cleared first, so
                // RemovePortalClient drops the entry without running CleanUp or detaching handlers
                // again.
                this.RemoveEventHandlers(clientData.PortalClient);
                clientData.PortalClient = null;
                this.RemovePortalClient(clientData.ClientType);
                await this.OnRequestPortalVisibilityAsync(SiEPortalVisibilityMode.Hidden, clientData.ClientType);
                //Restart Client
                this.Initialize(clientData.ControlData, clientData.EnvironmentData, currentGuiContainer);

                // Each type replays its own start. Order types call CreateOrderAsync with the old
                // order, CerecConfig and InLab put the old order back in currentClientOrder before
                // starting, and Chat starts with a blank entry point.
                switch (clientType)
                {
                    case SiEPortalClientType.InLabOrder:
                    case SiEPortalClientType.CerecConnectOrder:
                        await this.CreateOrderAsync((SiCPortalOrder)clientData.Order);
                        break;
                    case SiEPortalClientType.CerecConfig:
                        currentClientOrder = clientData.Order;
                        await SendConfigurationEntryPointAsync(new SiEPortalConfigurationEntry());
                        break;
                    case SiEPortalClientType.InLab:
                        currentClientOrder = clientData.Order;
                        await DoSendReceiveOrderAsync(new SiCPortalReceiveOrder());
                        break;
                    case SiEPortalClientType.Chat:
                        await SendChatEntryPointAsync(new SiEPortalChatEntry());
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("clientType");
                }
                //Set Client visibility again Visible
                await this.OnRequestPortalVisibilityAsync(SiEPortalVisibilityMode.Visible, clientData.ClientType);
                SiCPortalLogger.Instance.LeaveCall("Start RestartPortal");
            }
            else
            {
                SiCPortalLogger.Instance.Warn("DoRestartPortal: Client not found");
            }
            SiCPortalLogger.Instance.EnterCall("Start RestartPortal");
        }

        /// <summary>
        /// Copies the file at sourceFilePath over destinationFilePath, creating or truncating it.
        /// It returns false, and logs the error, when reading or writing fails.
        /// </summary>
        public bool InstallClientUpdate(string sourceFilePath, string destinationFilePath)
        {
            SiCPortalLogger.Instance.EnterCall("Start InstallClientUpdate");
            var retVal = true;
            try
            {
                var messages = File.ReadAllBytes(sourceFilePath);
                // FileMode.Create truncates an existing file, so a partial write leaves the
                // destination incomplete.
                using (var fileStream = new FileStream(destinationFilePath, FileMode.Create, FileAccess.ReadWrite))
                {
                    fileStream.Write(messages, 0, messages.Length);
                    fileStream.Close();
                }
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Error(ex);
                retVal = false;
            }
            SiCPortalLogger.Instance.LeaveCall("Start InstallClientUpdates");
            return retVal;
        }
        // Response actions to core
        // to send controlmessages from controller to core (key event for portal handling from the portalclient. the answer from the core is just an acknowledgement)
        public event Action<SiEPortalControlMessage, string> OnSendControlResponse;
        /// <summary>
        /// Raises OnSendControlResponse when the host subscribes. Without a subscriber,
        /// DeleteRequest and ClientBeDestroyed fall back to DoClosePortal, and other messages are
        /// dropped.
        /// </summary>
        public void DoSendControlResponse(SiEPortalControlMessage state, string portalClientId)
        {
            SiCPortalLogger.Instance.EnterCall("DoSendControlResponse " + state);

            // DoClosePortal itself routes back here when ClosePortal has no subscriber either, so
            // at least one of the two events needs a host handler.
            if (OnSendControlResponse != null)
                OnSendControlResponse(state, portalClientId);
            else if (state == SiEPortalControlMessage.DeleteRequest || state == SiEPortalControlMessage.ClientBeDestroyed)
                DoClosePortal(portalClientId);

            SiCPortalLogger.Instance.LeaveCall("DoSendControlResponse " + state);
        }
        // to send order messages from controller to core
        public event Action<SiEPortalOrderMessage, string> OnSendOrderResponse;
        /// <summary>
        /// Forwards an order message to the host. It is dropped when no handler is subscribed.
        /// </summary>
        public void DoSendOrderResponse(SiEPortalOrderMessage state, string portalClientId)
        {
            SiCPortalLogger.Instance.EnterCall("DoSendOrderResponse " + state);

            if (OnSendOrderResponse != null)
                OnSendOrderResponse(state, portalClientId);

            SiCPortalLogger.Instance.LeaveCall("DoSendOrderResponse " + state);
        }
        /// <summary>
        /// The receive-order response event carries only the state and the client id.
        /// DoSendReceiveOrderMessage uses a separate event that also carries a file name and an
        /// order number.
        /// </summary>
        public event Action<SiEPortalReceiveOrderMessage, string> OnSendReceiveOrderResponse;
        public void DoSendReceiveOrderResponse(SiEPortalReceiveOrderMessage state, string portalClientId)
        {
            SiCPortalLogger.Instance.EnterCall("DoSendReceiveOrderResponse " + state);

            if (OnSendReceiveOrderResponse != null)
                OnSendReceiveOrderResponse(state, portalClientId);

            SiCPortalLogger.Instance.LeaveCall("DoSendReceiveOrderResponse " + state);
        }
        // to send configurationmessages from controller to core
        public event Action<SiEPortalConfigurationMessage, string> OnSendConfigurationResponse;
        /// <summary>
        /// Forwards a configuration message to the host. Nothing is logged and nothing happens
        /// without a subscriber.
        /// </summary>
        public void DoSendConfigurationResponse(SiEPortalConfigurationMessage state, string portalClientId)
        {
            if (OnSendConfigurationResponse != null)
                OnSendConfigurationResponse(state, portalClientId);

        }
        // to send chatmessages from controller to core
        public event Action<SiEPortalChatMessage> OnSendChatResponse;
        /// <summary>
        /// Forwards a chat message to the host. There is no client id, since the chat is addressed
        /// by its type.
        /// </summary>
        public void DoSendChatResponse(SiEPortalChatMessage state)
        {
            if (OnSendChatResponse != null)
                OnSendChatResponse(state);

        }
        // to send caseinfo from controller to core
        public event Action<SiEPortalCaseInfoMessage, string> OnSendCaseInfoResponse;
        /// <summary>
        /// Forwards a case-info message under the CaseInfo placeholder's id. OnCloseCase and
        /// OnRequestCurrentCaseInfo use it.
        /// </summary>
        public void DoSendCaseInfoResponse(SiEPortalCaseInfoMessage state, string portalClientId)
        {

            if (OnSendCaseInfoResponse != null)
                OnSendCaseInfoResponse(state, portalClientId);
        }

        // to send commoncontextdata from controller to core
        public event Action<SiEPortalCommonContextMessage, SiCPortalCommonContextData> OnSendCommonContextDataResponse;
        /// <summary>
        /// Attached to every client's SetCommonContextData in AddEventHandlers, so common-context
        /// data from any client reaches the host through this event.
        /// </summary>
        public void DoSendCommonContextDataResponse(SiEPortalCommonContextMessage message, SiCPortalCommonContextData data)
        {

            if (OnSendCommonContextDataResponse != null)
                OnSendCommonContextDataResponse(message, data);
        }
        // to send usercontextdata from controller to core
        public event Action<SiEPortalUserContextMessage, SiCPortalUserContextData> OnSendUserContextDataResponse;
        /// <summary>
        /// Attached to every client's SetUserContextData, and forwards user-context data to the
        /// host.
        /// </summary>
        public void DoSendUserContextDataResponse(SiEPortalUserContextMessage message, SiCPortalUserContextData data)
        {

            if (OnSendUserContextDataResponse != null)
                OnSendUserContextDataResponse(message, data);
        }

        // Helper Method to handle file system events
        public event Action<SiePortalCaseFileUploadResult, string> OnSendCaseFileUploaded;
        /// <summary>
        /// Relays a client's case-file upload result and error text to the host.
        /// </summary>
        public void DoSendCaseFileUploaded(SiePortalCaseFileUploadResult state, string errorMessage)
        {
            if (OnSendCaseFileUploaded != null)
                OnSendCaseFileUploaded(state, errorMessage);
        }

        /// <summary>
        /// Writes the WPF dialog result into the message data. None maps to Ok, and results not
        /// listed leave eResult unchanged.
        /// </summary>
        public static void ConvertMessageWindowsToCerec(IxnoRexMessageBoxData msgUnmanaged, MessageBoxResult msgResult)
        {
            try
            {
                switch (msgResult)
                {
                    case MessageBoxResult.Cancel:
                        msgUnmanaged.eResult = IxnoRexMessageBoxData.EPortalMessageBoxResult.eMBR_Cancel;
                        break;
                    case MessageBoxResult.No:
                        msgUnmanaged.eResult = IxnoRexMessageBoxData.EPortalMessageBoxResult.eMBR_No;
                        break;
                    // None comes back when the dialog is closed without a button choice, and it is
                    // reported as Ok.
                    case MessageBoxResult.None:
                        msgUnmanaged.eResult = IxnoRexMessageBoxData.EPortalMessageBoxResult.eMBR_Ok;
                        break;
                    case MessageBoxResult.OK:
                        msgUnmanaged.eResult = IxnoRexMessageBoxData.EPortalMessageBoxResult.eMBR_Ok;
                        break;
                    case MessageBoxResult.Yes:
                        msgUnmanaged.eResult = IxnoRexMessageBoxData.EPortalMessageBoxResult.eMBR_Yes;
                        break;
                }
            }
            catch
            {
                msgUnmanaged.eResult = IxnoRexMessageBoxData.EPortalMessageBoxResult.eMBR_Ok;
            }
        }
        /// <summary>
        /// When the host subscribes here, it shows the message and must call the delegate with the
        /// data once the result is known.
        /// </summary>
        public event Action<IxnoRexMessageBoxData, Delegate> OnShowMessageBox;

        /// <summary>This method is responding to the PortalController-event "WorkstationMessage".</summary>
        /// <param name="msgData">Object containing all the message content.</param>
        /// <param name="returnMessageResult">Optional delegate that will be triggered, as soon as the result is known.</param>
        public void OnWorkstationMessage(IxnoRexMessageBoxData msgData, Delegate returnMessageResult)
        {
            // The host handler takes over completely. Otherwise the built-in WPF message box is
            // shown on the calling thread.
            if (OnShowMessageBox != null)
            {
                OnShowMessageBox(msgData, returnMessageResult);
            }
            else
            {
                showWindowsMessageBox(msgData, returnMessageResult);
            }
        }
        #endregion

        /// <summary>
        /// Shows a blocking WPF message box for the client's message. It writes the result into
        /// msgData and then invokes the optional callback with msgData.
        /// </summary>
        private void showWindowsMessageBox(IxnoRexMessageBoxData msgData, Delegate returnMessageResult)
        {
            MessageBoxButton kind;
            // eMBT_IconQuestionYesNo shares the YesNo buttons. Information, exclamation, error and
            // unlisted types get only OK.
            switch (msgData.eType)
            {
                case IxnoRexMessageBoxData.EPortalMessageBoxType.eMBT_OkCancel:
                    kind = MessageBoxButton.OKCancel;

                    break;
                case IxnoRexMessageBoxData.EPortalMessageBoxType.eMBT_YesNo:
                    kind = MessageBoxButton.YesNo;

                    break;
                case IxnoRexMessageBoxData.EPortalMessageBoxType.eMBT_IconQuestionYesNo:
                    kind = MessageBoxButton.YesNo;

                    break;
                case IxnoRexMessageBoxData.EPortalMessageBoxType.eMBT_YesNoCancel:
                    kind = MessageBoxButton.YesNoCancel;

                    break;
                case IxnoRexMessageBoxData.EPortalMessageBoxType.eMBT_IconInformation:
                    kind = MessageBoxButton.OK;
                    break;
                default:
                    kind = MessageBoxButton.OK;
                    break;
            }

            // Extra information in product support message
            if (msgData.eType == IxnoRexMessageBoxData.EPortalMessageBoxType.eMBT_IconExclamation ||
                msgData.eType == IxnoRexMessageBoxData.EPortalMessageBoxType.eMBT_IconError)
            {
                // The extra text is appended to msgData.sText itself, so the caller's object keeps
                // the longer text afterwards.
                msgData.sText = new StringBuilder(msgData.sText)
                                    .Append(Environment.NewLine)
                                    .Append(Environment.NewLine)
                                    .Append(SiCLanguageManager.TranslateString("IDS_Portal_ProblemPersists_Contact"))
                                    .ToString();
            }

            //Search for a browser window as the owner of the message box
            Window window = null;
            object guiControl = null;
            // When several main clients exist, the last one in the list supplies the GUI control
            // used for the owner window.
            foreach (var client in this.portalClientList)
            {
                if (client.ClientType == SiEPortalClientType.CerecConfig ||
                    client.ClientType == SiEPortalClientType.CerecConnectOrder ||
                    client.ClientType == SiEPortalClientType.InLab ||
                    client.ClientType == SiEPortalClientType.InLabOrder)
                {
                    guiControl = client.PortalClient.GetGuiControl();
                }
            }

            // The owner is looked up only when the control is a Panel. If the window found has an
            // owner of its own, that outer window is used instead.
            if (guiControl is Panel)
            {
                window = Window.GetWindow(guiControl as Panel);
                if (window != null && window.Owner != null)
                {
                    window = window.Owner;//Dialog: take option dialog as owner
                }
            }

            // The icon is always Exclamation, whatever the message type is.
            MessageBoxResult dlgResult = window != null
                ? MessageBox.Show(window, msgData.sText, msgData.sCaption, kind, MessageBoxImage.Exclamation)
                : MessageBox.Show(msgData.sText, msgData.sCaption, kind, MessageBoxImage.Exclamation);
            // The result must be written before the callback runs, because askUserToClose reads
            // eResult inside that callback.
            ConvertMessageWindowsToCerec(msgData, dlgResult);

            if (returnMessageResult != null)
            {
                // DynamicInvoke passes msgData as the only argument, so the delegate must take
                // exactly one IxnoRexMessageBoxData parameter.
                returnMessageResult.DynamicInvoke(msgData);
            }
        }

        #region Log-Functions

        /// <summary>
        /// The log handlers below pass client log calls, with their caller details, on to the
        /// controller's logger unchanged.
        /// </summary>
        public void OnLogEnterCall(string methodName, params object[] args)
        {
            SiCPortalLogger.Instance.EnterCall(methodName, args);
        }
        public void OnLogLeaveCall(string methodName, params object[] args)
        {
            SiCPortalLogger.Instance.LeaveCall(methodName, args);
        }

        public void OnLogDebug(object logMessage, Exception ex, string callerMember, string callerFile, int callerLineNumber)
        {
            SiCPortalLogger.Instance.Debug(logMessage, ex, callerMember, callerFile, callerLineNumber);
        }

        public void OnLogInfo(object logMessage, Exception ex, string callerMember, string callerFile, int callerLineNumber)
        {
            SiCPortalLogger.Instance.Info(logMessage, ex, callerMember, callerFile, callerLineNumber);
        }

        public void OnLogWarn(object logMessage, Exception ex, string callerMember, string callerFile, int callerLineNumber)
        {
            SiCPortalLogger.Instance.Warn(logMessage, ex, callerMember, callerFile, callerLineNumber);
        }

        public void OnLogError(object logMessage, Exception ex, string callerMember, string callerFile, int callerLineNumber)
        {
            SiCPortalLogger.Instance.Error(logMessage, ex, callerMember, callerFile, callerLineNumber);
        }
        public void OnLogFatal(object logMessage, Exception ex, string callerMember, string callerFile, int callerLineNumber)
        {
            SiCPortalLogger.Instance.Fatal(logMessage, ex, callerMember, callerFile, callerLineNumber);
        }

        public void OnLogDebugFormat(object logMessage, object[] args, Exception ex, string callerMember, string callerFile, int callerLineNumber)
        {
            SiCPortalLogger.Instance.DebugFormat(logMessage, args, ex, callerMember, callerFile, callerLineNumber);
        }

        public void OnLogInfoFormat(object logMessage, object[] args, Exception ex, string callerMember, string callerFile, int callerLineNumber)
        {
            SiCPortalLogger.Instance.InfoFormat(logMessage, args, ex, callerMember, callerFile, callerLineNumber);
        }

        public void OnLogWarnFormat(object logMessage, object[] args, Exception ex, string callerMember, string callerFile, int callerLineNumber)
        {
            SiCPortalLogger.Instance.WarnFormat(logMessage, args, ex, callerMember, callerFile, callerLineNumber);
        }

        public void OnLogErrorFormat(object logMessage, object[] args, Exception ex, string callerMember, string callerFile, int callerLineNumber)
        {
            SiCPortalLogger.Instance.ErrorFormat(logMessage, args, ex, callerMember, callerFile, callerLineNumber);
        }
        public void OnLogFatalFormat(object logMessage, object[] args, Exception ex, string callerMember, string callerFile, int callerLineNumber)
        {
            SiCPortalLogger.Instance.FatalFormat(logMessage, args, ex, callerMember, callerFile, callerLineNumber);
        }
        #endregion

        #region GetConfiguration-Value

        // Get Value routines for configurations

        public event Func<SiEPortalConfigScope, string, int, int> GetPortalConfigInt;
        /// <summary>
        /// Reads an int setting from the host when GetPortalConfigInt has a subscriber. Otherwise
        /// it reads the ConnectPortal key under the current registry base path, returning
        /// defaultValue when the value is absent.
        /// </summary>
        public int GetConfigInt(SiEPortalConfigScope scope, string key, int defaultValue)
        {
            SiCPortalLogger.Instance.EnterCall("Start GetConfigInt " + key);

            // The leave log line is written before the host call, so it does not cover the time
            // the host spends.
            if (GetPortalConfigInt != null)
            {
                SiCPortalLogger.Instance.LeaveCall("Start GetConfigInt " + key);
                return GetPortalConfigInt(scope, key, defaultValue);
            }
            else
            {
                SiCPortalLogger.Instance.LeaveCall("Start GetConfigInt " + key);
                // The scope is cast by numeric value, so SiEPortalConfigScope and SiERegistryScope
                // must keep matching values.
                return SiCPortalRegistryHelper.GetConfigInt((SiCPortalRegistryHelper.SiERegistryScope)scope, registryConnectPath, key, defaultValue);
            }
        }

        /// <summary>
        /// Stores an int setting through the host, or in the registry when no host handler is
        /// subscribed. The parameter named defaultValue is the value written.
        /// </summary>
        public event Action<SiEPortalConfigScope, string, int> SetPortalConfigInt;
        public void SetConfigInt(SiEPortalConfigScope scope, string key, int defaultValue)
        {

            SiCPortalLogger.Instance.EnterCall("Start SetConfigInt " + key);

            if (SetPortalConfigInt != null)
            {
                SetPortalConfigInt(scope, key, defaultValue);
            }
            else
            {
                SiCPortalRegistryHelper.SetConfigInt((SiCPortalRegistryHelper.SiERegistryScope)scope, registryConnectPath, key, defaultValue);
            }

            SiCPortalLogger.Instance.LeaveCall("Start SetConfigInt " + key);
        }


        /// <summary>
        /// Reads a string setting from the host handler when one is subscribed, and otherwise from
        /// the registry, using the same scope cast as the int version.
        /// </summary>
        public event Func<SiEPortalConfigScope, string, string, string> GetPortalConfigString;
        public string GetConfigString(SiEPortalConfigScope scope, string key, string defaultValue)
        {

            SiCPortalLogger.Instance.EnterCall("Start GetConfigString " + key);

            if (GetPortalConfigString != null)
            {
                SiCPortalLogger.Instance.LeaveCall("Start GetConfigString " + key);
                return GetPortalConfigString(scope, key, defaultValue);
            }
            else
            {
                SiCPortalLogger.Instance.LeaveCall("Start GetConfigString " + key);
                return SiCPortalRegistryHelper.GetConfigString((SiCPortalRegistryHelper.SiERegistryScope)scope, registryConnectPath, key, defaultValue);
            }
        }

        /// <summary>
        /// Writes a string setting through the host handler when one is subscribed, and otherwise
        /// to the registry.
        /// </summary>
        public event Action<SiEPortalConfigScope, string, string> SetPortalConfigString;
        public void SetConfigString(SiEPortalConfigScope scope, string key, string defaultValue)
        {

            SiCPortalLogger.Instance.EnterCall("Start SetConfigString " + key);

            if (SetPortalConfigString != null)
            {
                SetPortalConfigString(scope, key, defaultValue);
            }
            else
            {
                SiCPortalRegistryHelper.SetConfigString((SiCPortalRegistryHelper.SiERegistryScope)scope, registryConnectPath, key, defaultValue);
            }
            SiCPortalLogger.Instance.LeaveCall("Start setConfigString " + key);

        }

        /// <summary>
        /// Reads a bool setting from the host handler when one is subscribed, and otherwise from
        /// the registry fallback.
        /// </summary>
        public event Func<SiEPortalConfigScope, string, bool, bool> GetPortalConfigBool;
        public bool GetConfigBool(SiEPortalConfigScope scope, string key, bool defaultValue)
        {

            SiCPortalLogger.Instance.EnterCall("Start GetConfigBool " + key);

            if (GetPortalConfigBool != null)
            {

                SiCPortalLogger.Instance.LeaveCall("Start GetConfigBool " + key);
                return GetPortalConfigBool(scope, key, defaultValue);
            }
            else
            {
                SiCPortalLogger.Instance.LeaveCall("Start GetConfigBool " + key);
                return SiCPortalRegistryHelper.GetConfigBool((SiCPortalRegistryHelper.SiERegistryScope)scope, registryConnectPath, key, defaultValue);
            }
        }

        /// <summary>
        /// Writes a bool setting through the host handler when one is subscribed, and otherwise to
        /// the registry.
        /// </summary>
        public event Action<SiEPortalConfigScope, string, bool> SetPortalConfigBool;
        public void SetConfigBool(SiEPortalConfigScope scope, string key, bool defaultValue)
        {
            SiCPortalLogger.Instance.EnterCall("Start SetConfigBool " + key);

            if (SetPortalConfigBool != null)
            {
                SetPortalConfigBool(scope, key, defaultValue);
            }
            else
            {
                SiCPortalRegistryHelper.SetConfigBool((SiCPortalRegistryHelper.SiERegistryScope)scope, registryConnectPath, key, defaultValue);
            }
            SiCPortalLogger.Instance.LeaveCall("Start SetConfigBool " + key);
        }

        #endregion

        #region workIndicatorChanged-Values

        /// <summary>
        /// Relays a client's work-indicator change to the host. It is dropped when the host has not
        /// subscribed.
        /// </summary>
        public event Action<SiCPortalWorkIndicatorMsgData> OnWorkIndicatorChanged;
        public void WorkIndicatorStatusChanged(SiCPortalWorkIndicatorMsgData portalWorkIndicatorMsgData)
        {
            if (OnWorkIndicatorChanged != null)
            {
                OnWorkIndicatorChanged(portalWorkIndicatorMsgData);
            }
        }
        #endregion

        #region StepMenuChanged-Values

        /// <summary>
        /// Relays a client's step-menu item to the host. It is dropped when the host has not
        /// subscribed.
        /// </summary>
        public event Action<SiCPortalStepMenuItem> OnStepMenuAction;
        public void StepMenuAction(SiCPortalStepMenuItem item)
        {
            if (this.OnStepMenuAction != null)
            {
                this.OnStepMenuAction(item);
            }
        }
        #endregion

        #region GetChangedConfigValues
        /// <summary>
        /// Starts an order on the product's order client, like CreateOrderAsync. It does not hide
        /// the chat or change the order status, returns false when no client exists, and rethrows
        /// exceptions after logging.
        /// </summary>
        public async Task<bool> DoClientCreateOrderAsync(SiCPortalOrder orderToSend)
        {
            SiCPortalLogger.Instance.EnterCall("Start to PortalClient DoClientCreateOrder");
            try
            {
                bool returnValue = false;
                // The client type is chosen the same way as in CreateOrderAsync.
                var clientData = (productInfo.m_sProduct.ToLower().Contains("inlab")) ? getRunningPortalClient(SiEPortalClientType.InLabOrder) : getRunningPortalClient(SiEPortalClientType.CerecConnectOrder);
                if (clientData != null)
                {
                    //ContextClients are Order Management process specific
                    var result = await clientData.PortalClient.StartAsync(
                        orderToSend, userLoginData, null);
                    if (result == true)
                    {
                        clientData.Order = orderToSend;
                        returnValue = true;
                    }
                }
                else
                {
                    SiCPortalLogger.Instance.Warn("No client initialized");
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Error(ex);
                SiCPortalLogger.Instance.LeaveCall("Start to PortalClient DoClientCreateOrder");
                // Unlike CreateOrderAsync, failures reach the caller as exceptions instead of a
                // failure result.
                throw;
            }
        }

        /// <summary>
        /// Unboxes obj to the step-menu enum, which throws InvalidCastException when obj is not a
        /// boxed value of that exact enum type.
        /// </summary>
        private async Task onOwnStepMenuItemFunctionAsync(object obj)
        {
            await this.DoClientStepMenuItemFunctionAsync((SiEPortalStepMenuItemFunction)obj);
        }

        /// <summary>
        /// Relays dock icon changes (enabled state, progress and description) from clients to the
        /// host. A warning is logged when nobody has subscribed.
        /// </summary>
        public event Action<bool?, double?, string> EditDockIcon;

        public void OnEditDockIcon(bool?enabled, double?progress, string description)
        {
            if (EditDockIcon != null)
            {
                EditDockIcon(enabled, progress, description);
            }
            else
            {
                SiCPortalLogger.Instance.Warn("event EditDockIcon is null");
            }
        }

        /// <summary>
        /// Relays the chat's unread message count to the host. A warning is logged when nobody has
        /// subscribed.
        /// </summary>
        public event Action<int> UnreadMessages;

        public void OnUnreadMessagesReceived(int unreadMessagesCount)
        {
            if (UnreadMessages != null)
            {
                UnreadMessages(unreadMessagesCount);
            }
            else
            {
                SiCPortalLogger.Instance.Warn("event UnreadMessages is null");
            }
        }

        /// <summary>
        /// Sends the step-menu action to the single visible main client. Exceptions thrown by the
        /// client are logged rather than propagated.
        /// </summary>
        public async Task DoClientStepMenuItemFunctionAsync(SiEPortalStepMenuItemFunction itemFunction)
        {
            // This lookup throws if more than one main client is visible, and it does so outside
            // the try below.
            var clientData = getCurrentStepMenuClient();
            if (clientData != null)
            {
                try
                {
                    await clientData.PortalClient.DoStepMenuItemFunctionAsync(itemFunction);
                }
                catch (Exception ex)
                {
                    SiCPortalLogger.Instance.Error(String.Format("DoStepMenuItemfunction threw an exception {0}", ex));
                }
            }
            else
            {
                SiCPortalLogger.Instance.Warn("DoClientStepMenuItemFunction called with no initialized StepMenuClient");
            }
        }
        /// <summary>
        /// Opens an order in the client of the requested type. For InLab and CerecConfig, a running
        /// order client is preferred, and if the target is missing or in the background the order
        /// is parked while the host starts a new instance. For Chat, the order opens in the running
        /// chat, or a chat is created, started with the order and shown.
        /// </summary>
        public async Task OnShowOrderAsync(object order, SiEPortalClientType callingClientType, SiEPortalClientType clientType)
        {
            SiCPortalLogger.Instance.EnterCall("Start to PortalClient DoOpenOrder");
            SiCPortalClientData sourceCLient = this.getRunningPortalClient(callingClientType);
            // The calling client must be registered and have ControlData, because its control and
            // environment data seed any new chat.
            SiCPortalControlData controlData = sourceCLient.ControlData;

            // This flag is written into the calling client's own control data, which the chat copy
            // below also inherits.
            controlData.m_infoConfigGui.m_bUpdateForbidden = true;
            try
            {

                var environmentData = sourceCLient.EnvironmentData;

                //Client are running?

                SiCPortalClientData targetClient = null;
                // Example: a request for InLab while both InLab and InLabOrder run goes to
                // InLabOrder. If only InLab runs, it goes to InLab.
                if (clientType == SiEPortalClientType.InLab)
                {
                    targetClient = this.getRunningPortalClient(SiEPortalClientType.InLabOrder) ?? this.getRunningPortalClient(clientType);
                }

                else if (clientType == SiEPortalClientType.CerecConfig)
                {
                    targetClient = this.getRunningPortalClient(SiEPortalClientType.CerecConnectOrder) ?? this.getRunningPortalClient(clientType);
                }
                else
                {
                    targetClient = this.getRunningPortalClient(clientType);
                }

                switch (clientType)
                {
                    case SiEPortalClientType.InLab:
                    case SiEPortalClientType.CerecConfig:
                        // A missing or background target cannot take the order directly. The order
                        // waits in currentClientOrder for the start that StartClientInstance
                        // triggers in the host.
                        if (targetClient == null || targetClient.IsInBackground == true)
                        {
                            // The order must be stored before the host is asked to start an
                            // instance, because that start consumes currentClientOrder.
                            currentClientOrder = order;
                            doStartClientInstance();
                        }
                        else
                        {
                            // A visible target opens the order itself, and the slot is cleared so
                            // no later start picks it up.
                            await targetClient.PortalClient.OpenOrderAsync(order);
                            currentClientOrder = null;
                        }

                        break;
                    case SiEPortalClientType.Chat:
                        // The running chat is looked up again directly, without the order-client
                        // fallback used above.
                        var chatClient = this.getRunningPortalClient(clientType);
                        if (chatClient != null)
                        {
                            await chatClient.PortalClient.OpenOrderAsync(order);
                        }
                        else
                        {
                            // The chat gets a copy: the calling client keeps its own control data and mode.
                            controlData = new SiCPortalControlData
                            {
                                m_sPortalClientId = controlData.m_sPortalClientId,
                                m_infoConfig = controlData.m_infoConfig,
                                m_infoLogin = controlData.m_infoLogin,
                                m_infoProduct = controlData.m_infoProduct,
                                m_guiLogininfo = controlData.m_guiLogininfo,
                                m_infoConfigGui = new SiCPortalControlData.IxnoRexGuiConfigurationInfo
                                {
                                    m_sDownloadFolderAssembly = controlData.m_infoConfigGui.m_sDownloadFolderAssembly,
                                    m_sWebServiceURL = controlData.m_infoConfigGui.m_sWebServiceURL,
                                    m_sSecurityIdentity = controlData.m_infoConfigGui.m_sSecurityIdentity,
                                    m_sUpdateServiceURL = controlData.m_infoConfigGui.m_sUpdateServiceURL,
                                    m_bUpdateForbidden = controlData.m_infoConfigGui.m_bUpdateForbidden
                                }
                            };
                            // Only the copy is switched to chat mode, so getOrCreatePortalClient
                            // creates or reuses a Chat entry and leaves the caller's mode alone.
                            controlData.m_infoConfigGui.m_ePortalClientModus = SiCPortalControlData.SiEPortalClientModus.ePCM_Chat;
                            //AddNewClient
                            var newClientData = this.getOrCreatePortalClient(controlData);
                            // ControlData is set before Initialize, so a later
                            // initializePortalClientAssembly call sees this chat as already
                            // initialized.
                            newClientData.ControlData = controlData;
                            newClientData.EnvironmentData = environmentData;
                            // The GUI container comes from the host's GetGuiControl handler, or is
                            // null when none is subscribed.
                            newClientData.PortalClient.Initialize(controlData, environmentData, default(Guid), this.doGetGuiControl(clientType));

                            await newClientData.PortalClient.StartAsync(order, this.userLoginData, null);

                        }

                        // Every Chat request ends by asking the host to show the chat, whether it
                        // was reused or newly started.
                        await this.OnRequestPortalVisibilityAsync(SiEPortalVisibilityMode.Visible, clientType);
                        break;
                    // CommonContext and every other type cannot show orders, so the request is
                    // only logged.
                    case SiEPortalClientType.CommonContext:
                    default:
                        SiCPortalLogger.Instance.Warn(String.Format("cannot show order in {0}-Mode", clientType.ToString()));
                        break;
                }

            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Warn(String.Format("Exception occured sending new Order to a PortalClient instance. \nException: {0}", ex));
            }
            SiCPortalLogger.Instance.LeaveCall("Start to PortalClient DoOpenOrder");
        }

        /// <summary>
        /// Forwards a non-None model request as a status change first. It then starts the
        /// InLab-side client with the pending order and the receive-order data, and clears the
        /// pending order.
        /// </summary>
        public async Task DoSendReceiveOrderAsync(SiCPortalReceiveOrder receiveOrderData)
        {
            SiCPortalLogger.Instance.EnterCall("Start to PortalClient DoSendReceiveOrder");
            // The model status is updated before the start, so Chat, InLab and InLabOrder all see
            // it by the time the client starts.
            if (receiveOrderData != null && receiveOrderData.m_eOrderRequest != SiEPortal3DModelStatus.None)
            {
                await Preview3DModelStatusChangedAsync(receiveOrderData.m_eOrderRequest);
            }
            try
            {
                // InLabOrder is preferred over InLab, as in the other receive-order paths.
                var clientData = getRunningPortalClient(SiEPortalClientType.InLabOrder) ?? getRunningPortalClient(SiEPortalClientType.InLab);
                if (clientData != null)
                {
                    if (getRunningPortalClient(SiEPortalClientType.Chat) != null && userLoginData == null)
                    {
                        await OnRequestPortalVisibilityAsync(SiEPortalVisibilityMode.Hidden, SiEPortalClientType.Chat);
                    }
                    //Order is not necessary as ShellClient participating in Order-Management
                    //Bugfix - ClientSide should not be able to overwrite Order
                    var resultOk = await clientData.PortalClient.StartAsync(currentClientOrder , userLoginData, receiveOrderData);
                    // Only a true result stores the pending order on the client. A null pending
                    // order is stored as null.
                    if (resultOk)
                    {
                        clientData.Order = (currentClientOrder as SiCPortalOrder);
                    }
                }
                else
                {
                    SiCPortalLogger.Instance.Error("No instance of inLab-PortalClient found");
                }
                // Cleared even when no client was found. An exception skips the clear and is
                // rethrown after logging.
                currentClientOrder = null;
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Error(ex);
                SiCPortalLogger.Instance.LeaveCall("Start to PortalClient DoClientCreateOrder");
                throw;
            }
            SiCPortalLogger.Instance.LeaveCall("Start to PortalClient DoSendReceiveOrder");
        }

        /// <summary>
        /// Starts the CommonContext client for the given data type without waiting for it to
        /// finish. The result arrives later through SetCommonContextData.
        /// </summary>
        public void DoSendCommonContextData(SiEPortalCommonContextDataType dataType, string data)
        {
            SiCPortalLogger.Instance.EnterCall("Start to PortalClient CommonContext");
            var clientData = getRunningPortalClient(SiEPortalClientType.CommonContext);
            if (clientData != null)
            {
                // The returned task is not awaited, so exceptions from the start do not reach this
                // method.
                clientData.PortalClient.StartAsync(null, null, dataType);
            }
            else
            {
                SiCPortalLogger.Instance.Warn("no client for CommonContext initialized");
            }

            SiCPortalLogger.Instance.LeaveCall("Start to PortalClient CommonContext");
        }

        /// <summary>
        /// Starts the UserContext client for the data type without awaiting it. Its data comes back
        /// through DoSendUserContextDataResponse.
        /// </summary>
        public void DoSendUserContextData(SiEPortalUserContextDataType dataType, string data)
        {
            SiCPortalLogger.Instance.EnterCall("Start to PortalClient UserContext");
            SiCPortalClientData clientData = getRunningPortalClient(SiEPortalClientType.UserContext);
            if (clientData != null)
            {
                clientData.PortalClient.StartAsync(null, null, dataType);
            }
            else
            {
                SiCPortalLogger.Instance.Warn("no client for UserContext initialized");
            }

            SiCPortalLogger.Instance.LeaveCall("Start to PortalClient UserContext");
        }

        /// <summary>
        /// Keeps only the order number of the case info in OrderNumber. No client is notified.
        /// </summary>
        public void SendCaseInfo(SiCPortalCaseInfoData caseInfoData)
        {
            SiCPortalLogger.Instance.EnterCall("Start to PortalClient DoSendCaseInfo");

            this.OrderNumber = caseInfoData.Ordernumber;

            SiCPortalLogger.Instance.LeaveCall("Leave to PortalClient DoSendCaseInfo");
        }

        /// <summary>
        /// Removes every client that allows it and returns true only when the list ends up empty.
        /// CaseInfo entries go at once, clients not logged in are destroyed next, and logged-in
        /// clients are logged out and destroyed last. A refusal the user does not override leaves
        /// that client in the list.
        /// </summary>
        public async Task<bool> DeleteAllClientsAsync(SiCPortalControlData data)
        {
            var clients = new List<SiCPortalClientData>();
            var clientsToLogoutAndDelete = new List<SiCPortalClientData>();
            // The list is partitioned under the lock, and all awaits happen afterwards, because C#
            // does not allow await inside a lock.
            lock (portalClientList.SyncRoot)
            {
                // add to work around to prevent an issue when stopping the portal before clients are Initialized
                for (int i = portalClientList.Count - 1; i >= 0; i--)
                {
                    var clientData = portalClientList[i];
                    // CaseInfo placeholders have no client instance, so they are removed before
                    // IsClientLoggedIn is called on the others.
                    if (clientData.ClientType == SiEPortalClientType.CaseInfo)
                    {
                        portalClientList.RemoveAt(i);
                        continue;
                    }

                    // Logged-in clients are collected separately so they can be logged out before
                    // they are destroyed.
                    if (clientData.PortalClient.IsClientLoggedIn())
                    {
                        clientsToLogoutAndDelete.Add(clientData);
                        continue;
                    }

                    clients.Add(clientData);
                }
            }
            // Each client is checked with Contains again, because event handlers may have removed
            // it since the snapshot was taken.
            foreach (var client in clients)
            {
                // The request is not forced first. Only a CanBeDestroyed answer, or the user's Yes
                // to the reason given, leads to the forced destroy and removal.
                if (portalClientList.Contains(client))
                {
                    var currentResponse = await client.PortalClient.RequestToDestroyAsync(false, false);
                    if (currentResponse == SiEPortalRequestToDestroyResponse.CanBeDestroyed)
                    {
                        await client.PortalClient.RequestToDestroyAsync(true, true);
                        this.RemovePortalClient(client.ClientType);
                    }
                    else if (askUserToClose(currentResponse))
                    {
                        await client.PortalClient.RequestToDestroyAsync(true, true);
                        this.RemovePortalClient(client.ClientType);
                    }
                }
            }
            // Logged-in clients go through logoutAndDestroyClient, which logs out only when
            // destruction is allowed.
            foreach (var clientData in clientsToLogoutAndDelete)
            {
                if (portalClientList.Contains(clientData))
                {
                    await logoutAndDestroyClient(clientData);
                }
            }
            // Example: three clients where one refuses and the user answers No leaves one entry,
            // so the method returns false.
            return portalClientList.Count == 0;
        }

        /// <summary>
        /// Asks the client for the mode in data whether it can be destroyed, without forcing. It
        /// returns true if it can or the user agrees, and false when no such client or instance
        /// exists.
        /// </summary>
        public async Task<bool> CanClientBeDeletedAsync(SiCPortalControlData data)
        {
            bool retVal = false;
            // ConvertClientModeToType throws for an unsupported mode, so an invalid mode surfaces
            // as an exception, not as false.
            var clientType = ConvertClientModeToType(data.m_infoConfigGui.m_ePortalClientModus);
            var clientData = getRunningPortalClient(clientType);
            if (clientData != null && clientData.PortalClient != null)
            {
                var destroyResponse = await clientData.PortalClient.RequestToDestroyAsync(false, false);
                // Nothing is destroyed here. The method only answers, possibly after asking the
                // user.
                if (destroyResponse == SiEPortalRequestToDestroyResponse.CanBeDestroyed || askUserToClose(destroyResponse))
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Removes the client for the mode in data. A CaseInfo entry closes the case, and a visible
        /// client is removed and logged out if no other client still shares the login. Background
        /// clients are kept, and the method always returns true.
        /// </summary>
        public async Task<bool> DeleteClientAsync(SiCPortalControlData data)
        {
            var clientType = ConvertClientModeToType(data.m_infoConfigGui.m_ePortalClientModus);
            var clientData = getRunningPortalClient(clientType);
            if (clientData != null)
            {

                var otherClientsLoggedin = false;
                lock (portalClientList.SyncRoot)
                {
                    // Removing the CaseInfo entry first marks the case closed for InLab clients
                    // and for later status requests.
                    if (clientData.ClientType == SiEPortalClientType.CaseInfo)
                    {
                        this.CaseStatusChanged(SiEPortalCaseStatus.CaseClosed);
                        portalClientList.Remove(clientData);
                    }
                    else
                    {
                        // A client in the background stays registered, so a later visibility
                        // request can still reach it.
                        if (clientData.IsInBackground == false)
                        {
                            if (clientData.PortalClient.IsClientLoggedIn())
                            {
                                // The loop stops at the first other client that is logged in.
                                // Clients without an instance, and the client being removed, are
                                // skipped.
                                foreach (var otherClient in portalClientList)
                                {
                                    if (otherClient.PortalClient != null && otherClient.ClientType != clientType)
                                    {
                                        otherClientsLoggedin = otherClient.PortalClient.IsClientLoggedIn();
                                    }
                                    if (otherClientsLoggedin)
                                    {
                                        break;
                                    }
                                }
                            }

                            // RemovePortalClient cleans up the instance and detaches handlers but
                            // keeps the object, which the logout check below still uses.
                            this.RemovePortalClient(clientType);
                        }

                    }
                }

                // The user is logged out only when no other client still shares the login, so
                // closing one view does not end another client's session.
                if (clientData.IsInBackground == false && (clientData.PortalClient?.IsClientLoggedIn() ?? false) && otherClientsLoggedin == false)
                {
                    await clientData.PortalClient.DoUserLogoutAsync(false);
                }
            }
            else
            {
                SiCPortalLogger.Instance.Warn(String.Format("Trying to delete non-existent client of type: '{0}'", clientType));
            }
            // The result is true even when no client of the type was found; that case is only
            // logged.
            return true;

        }

        /// <summary>
        /// Shows a yes/no question matching the reason a client gave for not being destroyed, and
        /// returns true only when the user answers Yes.
        /// </summary>
        private bool askUserToClose(SiEPortalRequestToDestroyResponse response)
        {
            var msg = "";

            // Download and upload responses for carts and orders share two texts, and
            // ShutdownShell has its own. Any other response leaves the text empty.
            switch (response)
            {
                case SiEPortalRequestToDestroyResponse.ShutdownCartDownload:
                    msg = SiCLanguageManager.TranslateString("IDS_Portal_CancelDownloadMessage");
                    break;
                case SiEPortalRequestToDestroyResponse.ShutdownCartUpload:
                    msg = SiCLanguageManager.TranslateString("IDS_Portal_CancelUploadMessage");
                    break;
                case SiEPortalRequestToDestroyResponse.ShutdownOrderDownload:
                    msg = SiCLanguageManager.TranslateString("IDS_Portal_CancelDownloadMessage");
                    break;
                case SiEPortalRequestToDestroyResponse.ShutdownOrderUpload:
                    msg = SiCLanguageManager.TranslateString("IDS_Portal_CancelUploadMessage");
                    break;
                case SiEPortalRequestToDestroyResponse.ShutdownShell:
                    msg = SiCLanguageManager.TranslateString("IDS_Portal_CancelCart");
                    break;

            }
            // The question type maps to Yes/No buttons in showWindowsMessageBox.
            var messageWindow = new IxnoRexMessageBoxData();
            messageWindow.eType = IxnoRexMessageBoxData.EPortalMessageBoxType.eMBT_IconQuestionYesNo;
            messageWindow.sText = msg;
            var messageResult = IxnoRexMessageBoxData.EPortalMessageBoxResult.eMBR_Cancel;

            // The lambda records the result when the callback runs. The value is read right after
            // the call, so only a handler that calls back before returning can produce a Yes.
            this.OnWorkstationMessage(messageWindow, new Action<IxnoRexMessageBoxData>(x => messageResult = x.eResult));

            // If the callback has not run, the result stays Cancel and the method returns false.
            return (messageResult == IxnoRexMessageBoxData.EPortalMessageBoxResult.eMBR_Yes);
        }

        /// <summary>
        /// Logs out every logged-in client, after one client has been asked whether destruction is
        /// allowed, or after the user agrees to the reason it gives. Nothing happens when no client
        /// is logged in.
        /// </summary>
        public async Task LogoutAllClientsAsync()
        {
            // Only clients with an instance are checked, which leaves out CaseInfo placeholders.
            var loggedInClients = this.portalClientList.Where(client => client.PortalClient != null && client.PortalClient.IsClientLoggedIn()).ToList();
            if (loggedInClients.Count == 0)
            {
                return;
            }

            // Main clients are asked first, so a pending transfer on one of them is what the user
            // is warned about.
            var clientsWithDownloads = loggedInClients.FindAll(client =>
            {
                if (client.ClientType == SiEPortalClientType.CerecConfig ||
                    client.ClientType == SiEPortalClientType.CerecConnectOrder ||
                    client.ClientType == SiEPortalClientType.InLabOrder ||
                    client.ClientType == SiEPortalClientType.InLab)
                {
                    return true;
                }
                return false;
            });
            // Only one client is asked. Its answer decides for all the others, which are logged
            // out without being asked.
            var currentResponse = await (clientsWithDownloads.Count > 0 ? clientsWithDownloads[0] : loggedInClients[0]).PortalClient.RequestToDestroyAsync(false, false);

            // Each client is logged out with argument true, one at a time and in list order. A
            // refusal the user does not override leaves everyone logged in.
            if (currentResponse == SiEPortalRequestToDestroyResponse.CanBeDestroyed)
            {
                for (int i = 0; i < loggedInClients.Count; i++)
                {
                    await loggedInClients[i].PortalClient.DoUserLogoutAsync(true);
                }
            }
            else if (askUserToClose(currentResponse))
            {
                for (int i = 0; i < loggedInClients.Count; i++)
                {
                    await loggedInClients[i].PortalClient.DoUserLogoutAsync(true);
                }
            }
        }

        /// <summary>
        /// The host supplies the GUI container for a client type. It is used when OnShowOrderAsync
        /// creates a chat.
        /// </summary>
        public event Func<SiEPortalClientType, object> GetGuiControl;

        /// <summary>
        /// Returns the host's container for the type, or null when no handler is subscribed.
        /// </summary>
        private object doGetGuiControl(SiEPortalClientType type)
        {
            if (GetGuiControl != null)
            {
                return this.GetGuiControl(type);
            }
            return null;
        }

        /// <summary>
        /// Passes a close request with the given flags to every other client that has an instance,
        /// and returns their answers. The client type that asked is left out.
        /// </summary>
        public async Task<List<SiEPortalRequestToDestroyResponse>> OnPortalCloseRequestAsync(bool closeForced, bool disconnectFromServer, SiEPortalClientType clientType)
        {
            var retList = new List<SiEPortalRequestToDestroyResponse>();

            var clientList = new List<SiCPortalClientData>();
            // The snapshot is taken under the lock and the calls are awaited afterwards. Because
            // the loop runs backward, answers come in reverse list order.
            lock (portalClientList.SyncRoot)
            {
                for (int i = portalClientList.Count - 1; i >= 0; i--)
                {
                    var clientData = portalClientList[i];

                    if (clientData.ClientType != clientType && clientData.PortalClient != null)
                    {
                        clientList.Add(clientData);
                    }
                }
            }

            // The clients are asked one after another, and an exception from any of them ends the
            // method.
            foreach (var clientData in clientList)
            {
                var destroyResult = await clientData.PortalClient.RequestToDestroyAsync(closeForced, disconnectFromServer);
                retList.Add(destroyResult);

            }
            return retList;
        }

        /// <summary>
        /// Hides the client through the host. It then drops the chat or a background client
        /// outright, and asks the host to close the portal of any other client. Hiding an InLab
        /// client also resets a confirmed model preview.
        /// </summary>
        public void OnClosePortal(SiEPortalClientType clientType)
        {
            var clientData = this.getRunningPortalClient(clientType);

            if (clientData != null)
            {
                // RequestVisibility must have a subscriber here. The task it returns is not
                // awaited.
                this.RequestVisibility(SiEPortalVisibilityMode.Hidden, clientType);
                //client data-structure has to be kept if client is in background.  Needed for future serve visibility-signal towards client from preview-model-client
                if (clientType == SiEPortalClientType.InLab && this.modelStatus == SiEPortal3DModelStatus.Preview3DModelConfirm)
                {
                    this.modelStatus = SiEPortal3DModelStatus.None;
                }
                // A chat or background client is removed directly. A visible main client keeps its
                // entry until the host destroys it in answer to the close request.
                if (clientType == SiEPortalClientType.Chat || clientData.IsInBackground == true)
                {
                    this.RemovePortalClient(clientType);
                }
                else
                {
                    this.DoRequestClosePortal(clientData.PortalClientId);
                }
            }
            else
            {
                SiCPortalLogger.Instance.Warn(String.Format("Trying to delete non-existent PortalClient of type: '{0}'", clientType));
            }
        }

        /// <summary>
        /// Removes the first entry of the type, then cleans up its instance and detaches its
        /// handlers. A missing entry is only logged.
        /// </summary>
        public void RemovePortalClient(SiEPortalClientType clientType)
        {
            var clientData = this.getRunningPortalClient(clientType);

            if (clientData != null)
            {
                // The entry is removed from the list before CleanUp, so lookups made during
                // cleanup no longer find it.
                this.portalClientList.Remove(clientData);

                if (clientData.PortalClient != null)
                {
                    clientData.PortalClient.CleanUp();
                    this.RemoveEventHandlers(clientData.PortalClient);
                }

            }
            else
            {
                SiCPortalLogger.Instance.Warn(String.Format("Trying to delete non-existent PortalClient of type: '{0}'", clientType));
            }
        }
        /// <summary>
        /// Raised when OnShowOrderAsync needs a new client instance. The host must then start it so
        /// that currentClientOrder is consumed.
        /// </summary>
        public event Action StartClientInstance;


        /// <summary>
        /// Raises StartClientInstance when the host subscribes. Otherwise the parked order waits
        /// until some later start consumes it.
        /// </summary>
        private void doStartClientInstance()
        {
            if (this.StartClientInstance != null)
            {
                this.StartClientInstance();
            }
        }


        /// <summary>
        /// An update payload reported by a client: the file bytes and the path they belong to.
        /// </summary>
        public struct PortalClientUpdate
        {
            public string FilePath { get; set; }
            public byte[] RawData { get; set; }
        }
        /// <summary>
        /// Maps a client mode to the type used as the list key, and throws
        /// ArgumentOutOfRangeException after logging for any mode not listed.
        /// </summary>
        public SiEPortalClientType ConvertClientModeToType(SiCPortalControlData.SiEPortalClientModus clientMode)
        {
            SiEPortalClientType clientType;
            switch (clientMode)
            {
                case SiCPortalControlData.SiEPortalClientModus.ePCM_CaseInfo:
                    clientType = SiEPortalClientType.CaseInfo;
                    break;
                // CreateOrder depends on the product string. Example: a product containing the
                // lowercase tag tested here yields InLabOrder, and any other yields
                // CerecConnectOrder, matching CreateOrderAsync.
                case SiCPortalControlData.SiEPortalClientModus.ePCM_CreateOrder:
                    clientType = productInfo.m_sProduct.ToLower().Contains("inlab") ?
                        SiEPortalClientType.InLabOrder :
                        SiEPortalClientType.CerecConnectOrder;
                    break;
                case SiCPortalControlData.SiEPortalClientModus.ePCM_ReceiveOrder:
                    clientType = SiEPortalClientType.InLab;
                    break;
                case SiCPortalControlData.SiEPortalClientModus.ePCM_Configuration:
                    clientType = SiEPortalClientType.CerecConfig;
                    break;
                case SiCPortalControlData.SiEPortalClientModus.ePCM_CommonContext:
                    clientType = SiEPortalClientType.CommonContext;
                    break;
                case SiCPortalControlData.SiEPortalClientModus.ePCM_UserContext:
                    clientType = SiEPortalClientType.UserContext;
                    break;
                case SiCPortalControlData.SiEPortalClientModus.ePCM_Chat:
                    clientType = SiEPortalClientType.Chat;
                    break;
                // An unsupported mode throws here. That also aborts getOrCreatePortalClient and
                // the delete and can-delete checks for that mode.
                default:
                    SiCPortalLogger.Instance.Error(string.Format("Client Mode \"{0}\"not supported", clientMode.ToString()));
                    throw new ArgumentOutOfRangeException();
            }
            return clientType;
        }
        #endregion
    }
}
