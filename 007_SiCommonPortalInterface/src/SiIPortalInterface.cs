using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace SiCommonPortalInterface
{
    /// <summary>
    /// Interface for the portal.
    /// </summary>
    public interface SiIPortalInterface
    {
        //--------------------------------------------------------------
        // Properties
        //--------------------------------------------------------------

        #region Properties

        /// <summary>
        /// Portal type.
        /// </summary>
        SiEPortalClientType Type { get; set; }

        /// <summary>
        /// The Portal client GUID.
        /// </summary>
        Guid ClientGuid { get; }

        #endregion Properties

        //--------------------------------------------------------------
        // Functions
        //--------------------------------------------------------------

        #region Interface functions

        /// <summary>
        /// This function will be called from the client portal to initialize
        /// the portal.
        /// The function get the portal GUIs from the container and set it inside
        /// the container.
        /// </summary>
        /// <param name="controlData">PortalControl data.</param>
        /// <param name="environmentData">Environment data.</param>
        /// <param name="clientId">clientId.</param>
        /// <param name="guiContainer">The portals GUI container.</param>
        /// <returns>True when success.</returns>
        bool Initialize(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData,
            Guid clientId, object guiContainer);

        /// <summary>
        /// Get the gui control from the Portal
        /// </summary>
        /// <returns>The portal gui.</returns>
        object GetGuiControl();

        /// <summary>
        /// This function will be called from the client to start the Portal.
        /// The optional additional information can be used to call a special portal builder function.
        /// </summary>
        /// <param name="order">Order data information (additional information) optional.</param>
        /// <param name="loginData">Login data to perform a user login.</param>
        /// <param name="additionalInformation">Additional information (e.g. for a portal builder method).</param>
        /// <returns>False in case of define active control not success, true otherwise.</returns>
        Task<bool> StartAsync(object order = null, SiCPortalUserLoginData loginData = null,
            object additionalInformation = null);

        /// <summary>
        /// Here we have to give the DMW a feedback if the portal is allowed to shutdown or not
        /// </summary>
        /// <param name="closeForced">If true, the case will be closed without any further questions, otherwise a question will be displayed.</param>
        /// <param name="disconnectFromServer">Indicates to disconnect from the server.</param>
        /// <returns>The response to the destroy request.</returns>
        Task<SiEPortalRequestToDestroyResponse> RequestToDestroyAsync(bool closeForced, bool disconnectFromServer);

        /// <summary>
        /// Portal client callback to create an order.
        /// </summary>
        /// <param name="order">The Order data.</param>
        /// <returns>True if successful.</returns>
        Task<bool> AddNewOrderAsync(object order);

        /// <summary>
        /// Call this function if the show button was clicked.
        /// </summary>
        /// <param name="order">The order data to show.</param>
        /// <returns>True if successful.</returns>
        Task<bool> OpenOrderAsync(object order);

        /// <summary>
        /// Set portal visibility.
        /// </summary>
        /// <param name="mode">Mode for visibility.</param>
        /// <returns>True in case of state visible, false otherwise.</returns>
        bool SetVisibilityMode(SiEPortalVisibilityMode mode);

        /// <summary>
        /// Function to make a step menu item within a portal react to this incoming click.
        /// </summary>
        /// <param name="itemFunction">Enum for defining the stepmenu button clicked.</param>
        Task DoStepMenuItemFunctionAsync(SiEPortalStepMenuItemFunction itemFunction);

        /// <summary>
        /// Function to do a user login.
        /// </summary>
        /// <param name="loginData">Login data to perform the login.</param>
        /// <param name="isAutomaticLogin">True if the login is performed by the MIV.</param>
        Task DoUserLoginAsync(SiCPortalUserLoginData loginData, bool isAutomaticLogin);

        /// <summary>
        /// Function to do a user logout.
        /// </summary>
        /// <param name="doStateTransition">Do state transition only if shift end user logout is configured.</param>
        Task DoUserLogoutAsync(bool doStateTransition = false);

        /// <summary>
        /// Returns true if the client is logged in.
        /// </summary>
        /// <returns>True if logged in, false if not.</returns>
        bool IsClientLoggedIn();

        /// <summary>
        /// Get user name.
        /// </summary>
        /// <returns>User name.</returns>
        string GetCurrentUserName();

        /// <summary>
        /// Function to handle an order status change made by a client.
        /// </summary>
        /// <param name="status">Current order status.</param>
        void OrderStatusChanged(SiEPortalOrderStatus status);

        /// <summary>
        /// Function to handle an case state change made by a client.
        /// </summary>
        /// <param name="status">Current case status.</param>
        void CaseStatusChanged(SiEPortalCaseStatus status);

        /// <summary>
        /// Function to handle an 3d model status change made by a client.
        /// </summary>
        /// <param name="status">Current 3d model status.</param>
        Task Preview3DModelStatusChangedAsync(SiEPortal3DModelStatus status);

        /// <summary>
        /// Perform a client clean up.
        /// </summary>
        void CleanUp();

        /// <summary>
        /// Function to handle incoming environment data.
        /// </summary>
        /// <param name="environmentData">Environment data information.</param>
        Task SetEnvironmentDataAsync(SiCPortalEnvironmentData environmentData);

        /// <summary>
        /// Set the flag to allow/disallow db accessing by clicking on the show button.
        /// </summary>
        /// <param name="showOrderEnabled">True to enable db write access, false to disable.</param>
        Task SetShowOrderFlagAsync(bool showOrderEnabled);
        #endregion Interface functions

        //--------------------------------------------------------------
        // Events
        //--------------------------------------------------------------

        #region Events

        /// <summary>
        /// Event that executes when the portal gets an new message from the DMW data transceiver.
        /// </summary>
        event Action<SiEPortalUserContextMessage, SiCPortalUserContextData> SetUserContextData;

        /// <summary>
        /// Event that executes when the portal gets an new message from the DMW data transceiver.
        /// </summary>
        event Action<SiEPortalCommonContextMessage, SiCPortalCommonContextData> SetCommonContextData;

        /// <summary>
        /// Action to request the vehicle order to open.
        /// </summary>
        event Action<string, string> OpenCaseFile;

        /// <summary>
        /// Request to transition the 3DModelPreview from visible to hidden.
        /// </summary>
        event Action<SiEPortalVisibilityMode, string> Request3DModelVisibility;

        /// <summary>
        /// Case file upload result.
        /// </summary>
        event Action<SiePortalCaseFileUploadResult, string> CaseFileUploaded;

        /// <summary>
        /// Event to request the portal visibility status.
        /// </summary>
        event Func<SiEPortalVisibilityMode, SiEPortalClientType, Task> RequestPortalVisibility;

        /// <summary>
        /// Event to request a shutdown and restart of a portal client.
        /// </summary>
        event Func<SiEPortalClientType, Task> RestartPortal;

        /// <summary>
        /// Event to request a shutdown of a portal client.
        /// </summary>
        event Action<SiEPortalClientType> ClosePortal;

        /// <summary>
        /// Event to request a shutdown of a portal client.
        /// </summary>
        event Func<bool, bool, SiEPortalClientType, Task<List<SiEPortalRequestToDestroyResponse>>> PortalCloseRequest;

        /// <summary>
        /// Event to request to set the portal client resources.
        /// </summary>
        event Action<ResourceDictionary> SetPortalClientResources;

        /// <summary>
        /// Event to request an update to install.
        /// </summary>
        event Action<byte[], string> AddUpdateToInstall;

        /// <summary>
        /// New order was created.
        /// </summary>
        event Func<object, SiEPortalClientType, Task> NewOrderCreated;

        /// <summary>
        /// Event to request open a new client.
        /// </summary>
        event Func<object, SiEPortalClientType, SiEPortalClientType, Task> ShowOrder;

        /// <summary>
        /// Event that is fired when a stepmenu action occurred
        /// </summary>
        event Action<SiCPortalStepMenuItem> OnStepMenuAction;

        /// <summary>
        /// Event that will be fired when the work indicator status changed
        /// </summary>
        event Action<SiCPortalWorkIndicatorMsgData> OnWorkIndicatorStatusChanged;

        /// <summary>
        /// Event to inform a MIV like instance about a user login.
        /// </summary>
        event Func<SiCPortalUserLoginData, SiEPortalClientType, Task> UserLoggedIn;

        /// <summary>
        /// Event to inform a MIV like instance about a user logout.
        /// </summary>
        event Action<SiCPortalLoggedOut> UserLoggedOut;

        /// <summary>
        /// Event to inform a MIV like instance about a workstation message.
        /// </summary>
        event Action<IxnoRexMessageBoxData, Delegate> WorkstationMessage;

        /// <summary>
        /// Event to request a portal icon change of an already opened portal.
        /// Set parameters to null to ignore setting it.
        /// </summary>
        event Action<bool?, double?, string> EditDockIcon;

        /// <summary>
        /// Event to inform a MIV like instance about unread messages.
        /// </summary>
        event Action<int> UnreadMessages;

        /// <summary>
        /// Event to set the common phase bar visibility.
        /// </summary>
        event Action<bool> TogglePhaseBar;

        /// <summary>
        /// Event to request closing the current case.
        /// </summary>
        event Action<SiEPortalClientType> CloseCase;

        /// <summary>
        /// Event to set the current order status.
        /// </summary>
        event Action<SiEPortalOrderStatus> ChangeOrderStatus;

        /// <summary>
        /// Event to request the status of the current case.
        /// </summary>
        event Func<SiEPortalCaseStatus> RequestCurrentCaseStatus;

        /// <summary>
        /// Event to request the information of the current case by DAM client.
        /// </summary>
        event Action RequestCurrentCaseInfo;

        /// <summary>
        /// Event to enable db access by Show button.
        /// </summary>
        event Func<bool, Task> EnableShowOrder;

        /// <summary>
        /// Event to request the information if db access by show button is enabled.
        /// </summary>
        event Func<bool> RequestEnableShowOrderFlag;

        /// <summary>
        /// Event to retrieve an integer portal configuration value.
        /// </summary>
        event Func<SiEPortalConfigScope, string, int, int> GetPortalConfigInt;

        /// <summary>
        /// Event to set an integer portal configuration value.
        /// </summary>
        event Action<SiEPortalConfigScope, string, int> SetPortalConfigInt;

        /// <summary>
        /// Event to retrieve a string portal configuration value.
        /// </summary>
        event Func<SiEPortalConfigScope, string, string, string> GetPortalConfigString;

        /// <summary>
        /// Event to set a string portal configuration value.
        /// </summary>
        event Action<SiEPortalConfigScope, string, string> SetPortalConfigString;

        /// <summary>
        /// Event to retrieve a boolean portal configuration value.
        /// </summary>
        event Func<SiEPortalConfigScope, string, bool, bool> GetPortalConfigBool;

        /// <summary>
        /// Event to set a bool portal configuration value.
        /// </summary>
        event Action<SiEPortalConfigScope, string, bool> SetPortalConfigBool;

        /// <summary>Event to log an enter call.</summary>
        event Action<string, object[]> OnLogPortalEnterCall;

        /// <summary>Event to log a leave call.</summary>
        event Action<string, object[]> OnLogPortalLeaveCall;

        /// <summary>Event to log a Debug message.</summary>
        event Action<object, Exception, string, string, int> OnLogPortalDebug;

        /// <summary>Event to log an Info message.</summary>
        event Action<object, Exception, string, string, int> OnLogPortalInfo;

        /// <summary>Event to log a Warn message.</summary>
        event Action<object, Exception, string, string, int> OnLogPortalWarn;

        /// <summary>Event to log an Error message.</summary>
        event Action<object, Exception, string, string, int> OnLogPortalError;

        /// <summary>Event to log a Fatal message.</summary>
        event Action<object, Exception, string, string, int> OnLogPortalFatal;

        /// <summary>Event to log a Debug message with a variable list of parameters.</summary>
        event Action<object, object[], Exception, string, string, int> OnLogPortalDebugFormat;

        /// <summary>Event to log an Info message with a variable list of parameters.</summary>
        event Action<object, object[], Exception, string, string, int> OnLogPortalInfoFormat;

        /// <summary>Event to log a Warn message with a variable list of parameters.</summary>
        event Action<object, object[], Exception, string, string, int> OnLogPortalWarnFormat;

        /// <summary>Event to log an Error message with a variable list of parameters.</summary>
        event Action<object, object[], Exception, string, string, int> OnLogPortalErrorFormat;

        /// <summary>Event to log a Fatal message with a variable list of parameters.</summary>
        event Action<object, object[], Exception, string, string, int> OnLogPortalFatalFormat;

        #endregion Events
    }
}
