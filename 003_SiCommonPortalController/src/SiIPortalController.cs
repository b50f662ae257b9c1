using SiCommonPortalInterface;
using SiCommonPortalInterface.PortalOrder;
using SiCommonPortalInterface.PortalReceiveOrder;
using System;
using System.Threading.Tasks;

namespace SiCommonPortalController
{
    /// <summary>
    /// The connection to start and manage SI-CONNECT portal clients from the calling client
    /// </summary>
    public interface SiIPortalController
    {

        /// <summary>
        /// Initialize the portal connection to the calling client and its own portal clients
        /// </summary>
        /// <param name="controlData">the needed data for initialization</param>
        /// <param name="guiContainer">The GUI container</param>
        SiEPortalControlMessage Initialize(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData, object guiContainer);

        /// <summary>
        /// Pass the visibility mode to one client
        /// </summary>
        /// <param name="mode">Show|Hide|ShowExtended</param>
        /// <param name="clientToInform">Wich client should get the visibility request</param>
        void PassVisibilityToClient(SiEPortalVisibilityMode mode, SiEPortalClientType clientToInform);

        Task<SiEPortalOrderMessage> CreateOrderAsync(SiCPortalOrder order);

        /// <summary>
        /// Sends the environemnt data for things like language, etc. to the client
        /// </summary>
        /// <param name="environmentData">Environment data for the user - i.e. set language</param>
        void PassEnvironmentDataToClient(SiCPortalEnvironmentData environmentData);

        Task<SiEPortalUserContextMessage> SendUserContextAsync(SiEPortalUserContextDataType type);

        Task<bool> DeleteAllClientsAsync(SiCPortalControlData data);

        Task<bool> CanClientBeDeletedAsync(SiCPortalControlData data);

        Task<bool> DeleteClientAsync(SiCPortalControlData data);

        /// <summary>
        /// Initiates the start of the messaging client
        /// </summary>
        Task<SiEPortalChatMessage> SendChatEntryPointAsync(SiEPortalChatEntry entryPoint);

        /// <summary>
        /// Passes the given SiCPortalCaseInfoData in the SiEPortalClientType.SiControlClient client 
        /// </summary>
        void SendCaseInfo(SiCPortalCaseInfoData caseInfoData);

        /// <summary>
        /// Initiates the start of the configuration client
        /// </summary>
        Task<SiEPortalConfigurationMessage> SendConfigurationEntryPointAsync(SiEPortalConfigurationEntry entryPoint);

        void DoSendCommonContextData(SiEPortalCommonContextDataType dataType, string data);

        /// <summary>
        /// Logout from portal all clients
        /// </summary>
        Task LogoutAllClientsAsync();

        /// <summary>
        /// Receive orders from the calling client
        /// </summary>
        /// <param name="receiveOrderData"></param>
        Task DoSendReceiveOrderAsync(SiCPortalReceiveOrder receiveOrderData);

        /// <summary>
        /// Pass the status to the interested clients
        /// </summary>
        Task Preview3DModelStatusChangedAsync(SiEPortal3DModelStatus status);

        /// <summary>
        /// Call function in client with "itemFunction"
        /// </summary>
        Task DoClientStepMenuItemFunctionAsync(SiEPortalStepMenuItemFunction itemFunction);

        /// <summary>
        /// Returns the client id used in this portalcontroller for the requested portal client type
        /// </summary>
        /// <param name="clientType">the requested portal client type</param>
        /// <returns>the client id</returns>
        string GetPortalClientId(SiEPortalClientType clientType);


        #region Events for calling  client - Control client only
            /// <summary>
            /// Called from the portal controller to add a new step menu (from settings)
            /// </summary>
        event Action<SiCPortalStepMenuItem> OnStepMenuAction;

        /// <summary>
        /// called from the portal controller to pass the control message returned from sending a portal action to back to the calling client
        /// </summary>
        event Action<SiEPortalControlMessage, string> OnSendControlResponse;

        /// <summary>
        /// called from the portal controller to pass the portal order message returned from sending a portal order
        /// </summary>
        event Action<SiEPortalOrderMessage, string> OnSendOrderResponse;

        /// <summary>
        /// called from the portal controller to pass the portal receive order message returned from sending a portal order message
        /// </summary>
        event Action<SiEPortalReceiveOrderMessage, string, string, string> OnSendReceiveOrderMessageResponse;

        /// <summary>
        /// called from the portal controller to pass the portal receive order message returned from receiving an order
        /// </summary>
        event Action<SiEPortalReceiveOrderMessage, string> OnSendReceiveOrderResponse;

        /// <summary>
        /// called from the portal controller to pass the portal configuration message returned from sending a portal configuration request
        /// </summary>
        event Action<SiEPortalConfigurationMessage, string> OnSendConfigurationResponse;

        /// <summary>
        /// called from the portal controller to pass the portal common context data message returned from sending a portal common context data msg
        /// </summary>
        event Action<SiEPortalCommonContextMessage, SiCPortalCommonContextData> OnSendCommonContextDataResponse;

        /// <summary>
        /// called from the portal controller to pass the work indicator data in order to visualize it in the calling client
        /// </summary>
        event Action<SiCPortalWorkIndicatorMsgData> OnWorkIndicatorChanged;

        /// <summary>
        /// called from the portal controller to pass the portal case info message returned from sending a portal case info request
        /// </summary>
        event Action<SiEPortalCaseInfoMessage, string> OnSendCaseInfoResponse;

        /// <summary>
        /// Receives the request to show a message box from sub clients and passes it to the controlling client
        /// </summary>
        event Action<IxnoRexMessageBoxData, Delegate> OnShowMessageBox;

        /// <summary>
        /// Reacts to starting a client from a subclient i.e. need the ccmessaging-client to start 
        /// because the user selected a company to start a chat. Start the messaging client in the control client
        /// and show its gui
        /// </summary>
        event Action StartClientInstance;

        /// <summary>
        ///  reacts to edit the content of the dock icon (i.e. show a badge for unread messages, etc.)
        /// </summary>
        event Action<bool?, double?, string> EditDockIcon;
       
        /// <summary>
        /// sets the number of unread chat messages in the control client
        /// </summary>
        event Action<int> UnreadMessages;
       
        event Action<SiEPortalUserContextMessage, SiCPortalUserContextData> OnSendUserContextDataResponse;

        event Action<SiCPortalLoggedOut> OnSendUserLoggedOutMessage;

        event Action<SiCPortalLoggedIn> OnSendUserLoggedInMessage;

        event Action<SiePortalCaseFileUploadResult, string> OnSendCaseFileUploaded;

        event Func<SiEPortalClientType, object> GetGuiControl;

        event Func<SiEPortalVisibilityMode, SiEPortalClientType, Task> RequestVisibility;

        event Func<SiEPortalConfigScope, string, bool, bool> GetPortalConfigBool;

        event Action<SiEPortalConfigScope, string, bool> SetPortalConfigBool;

        event Func<SiEPortalConfigScope, string, string, string> GetPortalConfigString;

        event Action<SiEPortalConfigScope, string, string> SetPortalConfigString;

        event Func<SiEPortalConfigScope, string, int, int> GetPortalConfigInt;

        event Action<SiEPortalConfigScope, string, int> SetPortalConfigInt;

        #endregion
    }
}
