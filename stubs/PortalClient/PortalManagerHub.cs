/*
 * Stand-in for Evvovik.PortalClient.PortalManagerHub, the portal client that the portal controller (003) loads by
 * reflection from Evvovik.PortalClient.dll: outside this product, it talks to an order/sign-in server and shows the
 * portal pages. This one has no server and no pages. It keeps what the controller hands it, signs in whoever the
 * controller or the host's credentials name (and reports a sign-in of its own, so the controller shares it), answers
 * a start of a context client with its context data, and can always be destroyed, as nothing it does keeps a
 * transfer running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using SiCommonPortalInterface;

namespace Evvovik.PortalClient
{
    public class PortalManagerHub : SiIPortalInterface
    {
        /// <summary>
        /// The credentials blob of SiCPortalUserLoginData.createCredentialsBlob, as the host hands it back.
        /// </summary>
        [DataContract]
        private class Credentials
        {
            [DataMember(Name = "username")] public string Username { get; set; }
            [DataMember(Name = "passwordHash")] public string PasswordHash { get; set; }
            [DataMember(Name = "rememberPassword")] public bool RememberPassword { get; set; }
        }

        private SiCPortalControlData controlData;
        private SiCPortalEnvironmentData environmentData;
        private object guiContainer;
        private SiCPortalUserLoginData user;
        private object order;

        public SiEPortalClientType Type { get; set; }

        public Guid ClientGuid { get; private set; }

        public bool Initialize(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData,
            Guid clientId, object guiContainer)
        {
            this.controlData = controlData;
            this.environmentData = environmentData;
            this.ClientGuid = clientId;
            this.guiContainer = guiContainer;
            return true;
        }

        public object GetGuiControl()
        {
            return guiContainer;
        }

        public async Task<bool> StartAsync(object order = null, SiCPortalUserLoginData loginData = null,
            object additionalInformation = null)
        {
            if (order != null)
            {
                this.order = order;
            }

            if (loginData != null)
            {
                await DoUserLoginAsync(loginData, true);
            }
            else if (user == null)
            {
                // Sign in with the credentials the host kept from an earlier login, and tell the controller.
                var stored = readCredentials(controlData?.m_guiLogininfo?.m_sCredentialsBlob);
                if (stored != null)
                {
                    await DoUserLoginAsync(stored, true);
                    if (UserLoggedIn != null)
                    {
                        await UserLoggedIn(user, Type);
                    }
                }
            }

            if (additionalInformation is SiEPortalCommonContextDataType commonType)
            {
                SetCommonContextData?.Invoke(SiEPortalCommonContextMessage.Received, new SiCPortalCommonContextData
                {
                    Type = commonType,
                    DataJson = commonType == SiEPortalCommonContextDataType.DateTime
                        ? "\"" + DateTime.UtcNow.ToString("o") + "\""
                        : "{}"
                });
            }
            else if (additionalInformation is SiEPortalUserContextDataType userType)
            {
                SetUserContextData?.Invoke(SiEPortalUserContextMessage.DataFromServer,
                    new SiCPortalUserContextData { Type = userType, DataJson = "{}" });
            }
            return true;
        }

        public Task<SiEPortalRequestToDestroyResponse> RequestToDestroyAsync(bool closeForced, bool disconnectFromServer)
        {
            return Task.FromResult(closeForced
                ? SiEPortalRequestToDestroyResponse.Destroyed
                : SiEPortalRequestToDestroyResponse.CanBeDestroyed);
        }

        public Task<bool> AddNewOrderAsync(object order)
        {
            return Task.FromResult(true);
        }

        public Task<bool> OpenOrderAsync(object order)
        {
            this.order = order;
            return Task.FromResult(true);
        }

        public bool SetVisibilityMode(SiEPortalVisibilityMode mode)
        {
            return mode == SiEPortalVisibilityMode.Visible;
        }

        public Task DoStepMenuItemFunctionAsync(SiEPortalStepMenuItemFunction itemFunction)
        {
            return Task.CompletedTask;
        }

        public Task DoUserLoginAsync(SiCPortalUserLoginData loginData, bool isAutomaticLogin)
        {
            // The stand-in server knows every user that has a name.
            if (!string.IsNullOrEmpty(loginData?.Username))
            {
                user = new SiCPortalUserLoginData
                {
                    Username = loginData.Username,
                    PasswordHash = loginData.PasswordHash,
                    UserRole = loginData.UserRole,
                    RememberPassword = loginData.RememberPassword
                };
            }
            return Task.CompletedTask;
        }

        public Task DoUserLogoutAsync(bool doStateTransition = false)
        {
            if (user != null)
            {
                user = null;
                UserLoggedOut?.Invoke(new SiCPortalLoggedOut { bSuccess = true, sErrorMessage = string.Empty });
            }
            return Task.CompletedTask;
        }

        public bool IsClientLoggedIn()
        {
            return user != null;
        }

        public string GetCurrentUserName()
        {
            return user?.Username;
        }

        public void OrderStatusChanged(SiEPortalOrderStatus status)
        {
        }

        public void CaseStatusChanged(SiEPortalCaseStatus status)
        {
        }

        public Task Preview3DModelStatusChangedAsync(SiEPortal3DModelStatus status)
        {
            return Task.CompletedTask;
        }

        public void CleanUp()
        {
            user = null;
            order = null;
            guiContainer = null;
        }

        public Task SetEnvironmentDataAsync(SiCPortalEnvironmentData environmentData)
        {
            this.environmentData = environmentData;
            return Task.CompletedTask;
        }

        public Task SetShowOrderFlagAsync(bool showOrderEnabled)
        {
            return Task.CompletedTask;
        }

        private static SiCPortalUserLoginData readCredentials(string blob)
        {
            if (string.IsNullOrEmpty(blob))
            {
                return null;
            }
            try
            {
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(blob)))
                {
                    var credentials = (Credentials)new DataContractJsonSerializer(typeof(Credentials)).ReadObject(stream);
                    return new SiCPortalUserLoginData
                    {
                        Username = credentials.Username,
                        PasswordHash = credentials.PasswordHash,
                        RememberPassword = credentials.RememberPassword
                    };
                }
            }
            catch (SerializationException)
            {
                return null;
            }
        }

        public event Action<SiEPortalUserContextMessage, SiCPortalUserContextData> SetUserContextData;
        public event Action<SiEPortalCommonContextMessage, SiCPortalCommonContextData> SetCommonContextData;
        public event Action<string, string> OpenCaseFile;
        public event Action<SiEPortalVisibilityMode, string> Request3DModelVisibility;
        public event Action<SiePortalCaseFileUploadResult, string> CaseFileUploaded;
        public event Func<SiEPortalVisibilityMode, SiEPortalClientType, Task> RequestPortalVisibility;
        public event Func<SiEPortalClientType, Task> RestartPortal;
        public event Action<SiEPortalClientType> ClosePortal;
        public event Func<bool, bool, SiEPortalClientType, Task<List<SiEPortalRequestToDestroyResponse>>> PortalCloseRequest;
        public event Action<ResourceDictionary> SetPortalClientResources;
        public event Action<byte[], string> AddUpdateToInstall;
        public event Func<object, SiEPortalClientType, Task> NewOrderCreated;
        public event Func<object, SiEPortalClientType, SiEPortalClientType, Task> ShowOrder;
        public event Action<SiCPortalStepMenuItem> OnStepMenuAction;
        public event Action<SiCPortalWorkIndicatorMsgData> OnWorkIndicatorStatusChanged;
        public event Func<SiCPortalUserLoginData, SiEPortalClientType, Task> UserLoggedIn;
        public event Action<SiCPortalLoggedOut> UserLoggedOut;
        public event Action<IxnoRexMessageBoxData, Delegate> WorkstationMessage;
        public event Action<bool?, double?, string> EditDockIcon;
        public event Action<int> UnreadMessages;
        public event Action<bool> TogglePhaseBar;
        public event Action<SiEPortalClientType> CloseCase;
        public event Action<SiEPortalOrderStatus> ChangeOrderStatus;
        public event Func<SiEPortalCaseStatus> RequestCurrentCaseStatus;
        public event Action RequestCurrentCaseInfo;
        public event Func<bool, Task> EnableShowOrder;
        public event Func<bool> RequestEnableShowOrderFlag;
        public event Func<SiEPortalConfigScope, string, int, int> GetPortalConfigInt;
        public event Action<SiEPortalConfigScope, string, int> SetPortalConfigInt;
        public event Func<SiEPortalConfigScope, string, string, string> GetPortalConfigString;
        public event Action<SiEPortalConfigScope, string, string> SetPortalConfigString;
        public event Func<SiEPortalConfigScope, string, bool, bool> GetPortalConfigBool;
        public event Action<SiEPortalConfigScope, string, bool> SetPortalConfigBool;
        public event Action<string, object[]> OnLogPortalEnterCall;
        public event Action<string, object[]> OnLogPortalLeaveCall;
        public event Action<object, Exception, string, string, int> OnLogPortalDebug;
        public event Action<object, Exception, string, string, int> OnLogPortalInfo;
        public event Action<object, Exception, string, string, int> OnLogPortalWarn;
        public event Action<object, Exception, string, string, int> OnLogPortalError;
        public event Action<object, Exception, string, string, int> OnLogPortalFatal;
        public event Action<object, object[], Exception, string, string, int> OnLogPortalDebugFormat;
        public event Action<object, object[], Exception, string, string, int> OnLogPortalInfoFormat;
        public event Action<object, object[], Exception, string, string, int> OnLogPortalWarnFormat;
        public event Action<object, object[], Exception, string, string, int> OnLogPortalErrorFormat;
        public event Action<object, object[], Exception, string, string, int> OnLogPortalFatalFormat;
    }
}
