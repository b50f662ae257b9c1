/*
 * Defines the shared vocabulary of a portal client interface: enums for client kinds, modes,
 * messages, statuses, user roles and step-menu functions, and plain data classes for control and
 * environment data, login results, favorite labs, context data, step-menu items, work indicator
 * updates and message boxes. Most types only carry values. SiCPortalFavoriteLab formats itself as
 * text, and SiCPortalUserLoginData defines value equality and builds a JSON credentials string
 * with its own escaping. Many enums number their members by position, so inserting a member
 * anywhere but the end shifts every later value, while others fix each value explicitly or start
 * at -1 or 1000.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Media;

using System.Windows.Controls;

namespace SiCommonPortalInterface
{
    static public class SiCPortalClientConsts
    {
        /// <summary>
        /// Being const, the string is copied at build time into each assembly that uses it, so a
        /// change here reaches those assemblies only when they are rebuilt.
        /// </summary>
        public const string DockIconConnectorID = "PortalClientDockIconConnectorID";
    }
    //Add new ClientTypes at the bottom!
    public enum SiEPortalClientType
    {
        /// <summary>
        /// Values follow position: Unknown is 0, so it is also what an unset field of this type
        /// reads as, and InLabOrder is 8.
        /// </summary>
        Unknown,
        CerecConnectOrder,
        CerecConfig,
        InLab,
        CommonContext,
        Chat,
        CaseInfo,
        UserContext,
        InLabOrder,
    }

    public class SiEPortalChatEntry
    {
        public enum SiEPortalChatEntryPoint
        {
            OrderList = 0
        }

        public SiEPortalChatEntry EntryPoint { get; set; }
    }

    public class SiEPortalConfigurationEntry
    {
        public enum SiEPortalEntryPoint
        {
            OverView = 0
        }

        public SiEPortalConfigurationEntry EntryPoint { get; set; }
    }

    public enum SiEPortalHostProduct
    {
        CerecConnect,
        InLab
    }

    public enum SiEPortalVisibilityMode
    {
        None,
        Hidden,
        Visible
    }

    public class SiCPortalLoggedIn
    {
        public bool bSuccess;
        public string sErrorMessage;
        public string sCredentialsBlob;

        /// <summary>
        /// A new instance reports success with an empty message and an empty credentials blob, so
        /// only a failure needs fields set.
        /// </summary>
        public SiCPortalLoggedIn()
        {
            bSuccess = true;
            sErrorMessage = string.Empty;
            sCredentialsBlob = string.Empty;
        }
    }

    public class SiCPortalLoggedOut
    {
        /// <summary>
        /// With no constructor, a new instance starts with bSuccess false and sErrorMessage null,
        /// the opposite default from SiCPortalLoggedIn.
        /// </summary>
        public bool bSuccess;
        public string sErrorMessage;
    }

    [Serializable]
    public class SiCPortalControlData
    {
        [Serializable]
        public enum SiEPortalClientModus
        {
            /// <summary>
            /// None is -1 and CreateOrder is 0, so a field of this type that was never set reads as
            /// ePCM_CreateOrder rather than ePCM_None.
            /// </summary>
            ePCM_None = -1,
            ePCM_CreateOrder = 0,
            ePCM_ReceiveOrder = 1,
            ePCM_Configuration = 2,
            ePCM_CommonContext = 3,
            ePCM_Chat = 4,
            ePCM_SingleOrder = 5,
            ePCM_CaseInfo = 6,
            ePCM_UserContext = 7
        }

        [Serializable]
        public class IxnoRexComDongleInfo
        {
            public string m_sGUID { get; set; }
        }

        [Serializable]
        public class IxnoRexComLoginInfo
        {
            public string m_sWorkstationSessionGUID { get; set; }
            public string m_sUserGUID { get; set; }
            public string m_sUserName { get; set; }
        }

        [Serializable]
        public class IxnoRexComCameraInfo
        {
            public string m_sCamera { get; set; }
            public string m_sSerialNumber { get; set; }
            public bool m_bGuidedScanning { get; set; }
        }

        [Serializable]
        public class IxnoRexComSystemInfo
        {
            public string m_sMachineName { get; set; }
            public string m_sVendorName { get; set; }
            public string m_sModelName { get; set; }
            public int m_iCPUCount { get; set; }
            public int m_iCPUSpeed { get; set; }
            public string m_sFeature { get; set; }
            public string m_sOperatingSystem { get; set; }
            /// <summary>
            /// These four hardware fields exist only in this system info type; the same-named type
            /// in SiCPortalReceiveOrder ends at m_sOperatingSystem.
            /// </summary>
            public string m_sHWInfoVendor { get; set; }
            public string m_sHWInfoName { get; set; }
            public string m_sHWInfoVersion { get; set; }
            public string m_sHWInfoIdentifyingNumber { get; set; }
        }

        [Serializable]
        public class IxnoRexComConfigurationInfo
        {
            public List<IxnoRexComDongleInfo> m_lstInfoDongle { get; set; }
            public List<IxnoRexComLoginInfo> m_lstInfoLogin { get; set; }
            public IxnoRexComCameraInfo m_infoCamera  { get; set; }
            public IxnoRexComSystemInfo m_infoSystem { get; set; }
            public string m_sACType { get; set; }
        }

        [Serializable]
        public class IxnoRexComProductInfo
        {
            public string m_sProduct { get; set; }
            public string m_sVersion { get; set; }
        }

        [Serializable]
        public class IxnoRexGuiLoginInfo
        {
            public string m_sCredentialsBlob { get; set; }
        }

        [Serializable]
        public class IxnoRexGuiConfigurationInfo
        {
            public string m_sDownloadFolderAssembly { get; set; }
            public string m_sWebServiceURL { get; set; }
            public string m_sSecurityIdentity { get; set; }
            public string m_sUpdateServiceURL { get; set; }
            public SiEPortalClientModus m_ePortalClientModus { get; set; }
            public bool m_bUpdateForbidden { get; set; }
        }

        /// <summary>
        /// Builds the configuration with an empty dongle list, an empty login list and blank camera
        /// and system objects, creates the product and GUI login objects, and sets the client ID to
        /// empty. m_infoLogin, m_infoConfigGui and m_sACType are not set and stay null until a
        /// caller assigns them.
        /// </summary>
        public SiCPortalControlData()
        {
            m_sPortalClientId = string.Empty;
            m_infoConfig = new IxnoRexComConfigurationInfo();
            m_infoProduct = new IxnoRexComProductInfo();
            m_infoConfig.m_lstInfoDongle = new List<IxnoRexComDongleInfo>();
            m_infoConfig.m_lstInfoLogin = new List<IxnoRexComLoginInfo>();
            m_infoConfig.m_infoCamera = new IxnoRexComCameraInfo();
            m_infoConfig.m_infoSystem = new IxnoRexComSystemInfo();
            m_guiLogininfo = new IxnoRexGuiLoginInfo();
        }

        public string m_sPortalClientId { get; set; }

        public IxnoRexComConfigurationInfo m_infoConfig { get; set; }
        public IxnoRexComLoginInfo m_infoLogin { get; set; }
        public IxnoRexComProductInfo m_infoProduct { get; set; }



        /// <summary>
        /// Holds the client mode and the service settings. Because it starts null, code must assign
        /// it before reading m_ePortalClientModus or any other setting.
        /// </summary>
        public IxnoRexGuiConfigurationInfo m_infoConfigGui { get; set; }

        public IxnoRexGuiLoginInfo m_guiLogininfo {get; set; }
    }

    [Serializable]
    public class SiCPortalEnvironmentData
    {
        [Serializable]
        public enum SiEPortalOdontogramType
        {
            eOT_International = 0,
            eOT_USA = 1,
        }

        public SiCPortalEnvironmentData()
        {
        }

        /// <summary>
        /// The constructor sets nothing, so Odontogram starts as eOT_International (0) and both
        /// strings start as null.
        /// </summary>
        public SiEPortalOdontogramType Odontogram { get; set; }
        public string m_sCulture { get; set; }
        public string m_sIgnorestring { get; set; }
        
    }

    [Serializable]
    public class SiCPortalFavoriteLab
    {
        public string Name { get; set; }
        /// <summary>
        /// The parameterless constructor leaves this unset, so it is Guid.Empty there, while Name
        /// and the three lists start empty.
        /// </summary>
        public Guid ExternalUid { get; set; }
        public List<int> MaterialClasses { get; set; }
        public List<string> RestorationTypes { get; set; }
        public List<int> ShadeGuides { get; set; }
        public SiCPortalFavoriteLab()
        {
            Name = string.Empty;
            MaterialClasses = new List<int>();
            RestorationTypes = new List<string>();
            ShadeGuides = new List<int>();
        }
        /// <summary>
        /// Stores the given lists themselves rather than copies, so later changes the caller makes
        /// to them show up here, and a null list is kept as null.
        /// </summary>
        public SiCPortalFavoriteLab(string name, Guid externalUid, List<int> materialClasses, List<string> restorationTypes, List<int> shadeGuides)
        {
            Name = name;
            ExternalUid = externalUid;
            MaterialClasses = materialClasses;
            RestorationTypes = restorationTypes;
            ShadeGuides = shadeGuides;
        }

        #region CustomInterface
        /// <summary>
        /// Writes a header line "Name (ExternalUid):" and then, for each list that is not null, a
        /// heading indented by one space and one line per entry indented by two. A null list is
        /// left out entirely, while an empty one prints only its heading. For example,
        /// MaterialClasses [3, 5] with the other two lists null gives three more lines after the
        /// header: " MaterialClasses:", "  3" and "  5".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(string.Format("{0} ({1}):", Name, ExternalUid));

            if (MaterialClasses != null)
            {
                sb.AppendLine(" MaterialClasses:");
                foreach (var entry in MaterialClasses)
                {
                    sb.AppendLine("  " + entry);
                }
            }

            if (RestorationTypes != null)
            {
                sb.AppendLine(" RestorationTypes");
                foreach (var entry in RestorationTypes)
                {
                    sb.AppendLine("  " + entry);
                }
            }

            if (ShadeGuides != null)
            {
                sb.AppendLine(" ShadeGuides");
                foreach (var entry in ShadeGuides)
                {
                    sb.AppendLine("  " + entry);
                }
            }

            return sb.ToString();
        }
        #endregion
    }

    [Serializable]
    public class SiCPortalUserContextData
    {
        public string DataJson { get; set; }
        public SiEPortalUserContextDataType Type { get; set; }
    }

    [Serializable]
    public class SiCPortalCaseInfoData
    {
        public string Ordernumber;
    }

    [Serializable]
    public class SiCPortalChatData
    {
        public string Ordernumber;
    }

    [Serializable]
    public class SiCPortalCommonContextData
    {
        public string DataJson;
        public SiEPortalCommonContextDataType Type;
    }

    public class SiCPortalUserLoginData
    {
        /// <summary>
        /// A new instance reads as a successful login with empty username, password hash and error
        /// message, role Unknown and the password not remembered.
        /// </summary>
        string username = string.Empty;
        string passwordHash = string.Empty;
        private SiEPortalUserRole userRole = SiEPortalUserRole.Unknown;
        private bool rememberPassword = false;

        bool success = true;
        string errorMessage = string.Empty;

        public string Username
        {
            set { username = value; }
            get { return username; }
        }
        public string PasswordHash
        {
            set { passwordHash = value; }
            get { return passwordHash; }
        }
        public SiEPortalUserRole UserRole
        {
            set { userRole = value; }
            get { return userRole; }
        }
        public bool RememberPassword
        {
            set { rememberPassword = value; }
            get { return rememberPassword; }
        }
        public bool Success
        {
            set { success = value; }
            get { return success; }
        }
        public string ErrorMessage
        {
            set { errorMessage = value; }
            get { return errorMessage; }
        }

        /// <summary>
        /// Two instances are equal when Username, PasswordHash, RememberPassword, Success and
        /// ErrorMessage all match. UserRole plays no part, and a null or non-login argument gives
        /// false.
        /// </summary>
        public override bool Equals(object inData)
        {
            bool bIdentical = false;

            SiCPortalUserLoginData clData = inData as SiCPortalUserLoginData;
            if (clData != null)
            {
                bIdentical = Username == clData.Username &&
                   PasswordHash == clData.PasswordHash &&
                   RememberPassword == clData.RememberPassword &&
                   Success == clData.Success &&
                   ErrorMessage == clData.ErrorMessage;
            }

            return bIdentical;
        }
        /// <summary>
        /// Combines with XOR the hashes of the same five values that Equals compares, so two
        /// instances that Equals calls equal get the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            // Null or whitespace-only strings count as 0. Equal instances still hash alike,
            // because equal strings are either both mapped to 0 or both hashed.
            int hUsername = string.IsNullOrWhiteSpace(Username) ? 0 : Username.GetHashCode();
            int hPasswordHash = string.IsNullOrWhiteSpace(PasswordHash) ? 0 : PasswordHash.GetHashCode();
            int hUserRole = UserRole.GetHashCode();
            int hRememberPassword = RememberPassword.GetHashCode();
            int hSuccess = Success.GetHashCode();
            int hErrorMessage = ErrorMessage == null ? 0 : ErrorMessage.GetHashCode();

            return hUsername ^ hPasswordHash ^
                   hRememberPassword ^
                   hSuccess ^ hErrorMessage;
        }

        /// <summary>
        /// Builds the JSON text by hand: version goes in as a bare number, the two strings are
        /// quoted after EscapeJson, and the flag goes in as a JSON literal. For version 2, username
        /// u1, hash h"x and RememberPassword true, the result is {"version": 2,"username":
        /// "u1","passwordHash": "h\"x","rememberPassword": true}. UserRole, Success and
        /// ErrorMessage are not included.
        /// </summary>
        public string createCredentialsBlob(int version)
        {
            StringBuilder blob = new StringBuilder();
            blob.Append("{");
            blob.Append(string.Format("\"version\": {0},", version));
            blob.Append(string.Format("\"username\": \"{0}\",", EscapeJson(Username)));
            blob.Append(string.Format("\"passwordHash\": \"{0}\",", EscapeJson(PasswordHash)));
            // bool.ToString gives True or False, so the text is lowered to produce the JSON
            // literals true and false; without this step the output would not parse as JSON.
            blob.Append(string.Format("\"rememberPassword\": {0}", RememberPassword.ToString().ToLower()));
            blob.Append("}");

            return blob.ToString();
        }

        private static string EscapeJson(string value)
        {
            if (value == null)
                return string.Empty;
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (c == '"' || c == '\\')
                    sb.Append('\\').Append(c);
                else if (c < 0x20)
                    sb.Append(string.Format("\\u{0:x4}", (int)c));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Each nullable flag has three values, true, false and null, and all of them start as null.
    /// Type starts as 0, which matches no named SiEPortalStepMenuItemFunction member because those
    /// begin at 1000. DoAction starts as Add.
    /// </summary>
    public class SiCPortalStepMenuItem
    {
        public SiEPortalStepMenuItemFunction Type { get; set; }
        public string ImageSource { get; set; }
        public string Text { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
        public ImageBrush ImageBrush { get; set; }
        public object Data { get; set; }
        public string Group { get; set; }
        public bool? IsEnabled { get; set; }
        public bool? IsSelected { get; set; }
        public bool? IsDone { get; set; }
        public bool? IsOptional { get; set; }
        public bool? IsVisible { get; set; }
        public bool? IsStatebarVisible { get; set; }
        public bool? IsSelectable { get; set; }
        public bool? IsConfirmVisible { get; set; }
        public bool? IsConfirmOkEnabled { get; set; }
        public bool? IsConfirmCancelEnabled { get; set; }
        public SiEPortalStepMenuItemFunction? OkCommand { get; set; }
        public SiEPortalStepMenuItemFunction? CancelCommand { get; set; }
        public SiEPortalStepMenuItemAction DoAction { get; set; }
    }

    public enum SiEPortalStepMenuItemAction
    {
        Add = 0,
        Update = 1,
        Delete = 2
    }

    public enum SiEPortalStepMenuItemFunction
    {
        /// <summary>
        /// Values are fixed explicitly and run without gaps from 1000 upward, so a member's number
        /// does not depend on its position.
        /// </summary>
        Login = 1000,
        ChangeUser = 1001,
        NewUser = 1002,
        CreateOrder = 1003,
        ClosePortal = 1004,
        CheckRestorationData = 1005,
        EnterOrderData = 1006,
        AddExtraInformation = 1007,
        AddToCart = 1008,
        SubmitCart = 1009,
        ViewOrder = 1010,
        ViewWorkTicket = 1011,
        RestorationData = 1012,
        OrderData = 1013,
        ExtraInformation = 1014,
        ViewOrderList = 1015,
        PrintWorkTicket = 1016,
        BackToOrderList = 1017,
        BackToLogin = 1018,
        WaitIndicator = 1019,
        SubmitCartOK = 1020,
        SubmitCartCancel = 1021,
        UpdateCart = 1022,
        InLabViewOrderList = 1023,
        InLabUpdateOrderList = 1024,
        InLabBackToOrderList = 1025,
        InLabCheckOrder = 1026,
        InLabRequestModel = 1027,
        InLabLoadOrder = 1028,
        InLabCheckModel = 1029,
        InLabAccept = 1030,
        InLabAcceptedYes = 1031,
        InLabAcceptedNo = 1032,
        InLabConfirm = 1033,
        InLabConfirmYes = 1034,
        InLabConfirmNo = 1035,
        CerecConfigProcOverview = 1036,
        CerecConfigProcCart = 1037,
        CerecConfigProcOrderList = 1038,
        CerecConfigProcSubmitCart = 1039,
        ReviewExtraInformation = 1040,
        ProgressBar = 1041,
        InLabDownload = 1042,
        InLabDownloadCancel = 1043,
        BackUpdateCart = 1044,
        BackCerecConfigProcOverview = 1045,
        BackCerecConfigProcCart = 1046,
        BackInLabViewOrderList = 1047,
        ViewCart = 1048,
        ValvivioCancelUpload = 1049,
        TextSearch = 1050,
        BackToOrderListOk = 1051,
        BackToOrderListCancel = 1052,

        /// <summary>
        /// The placeholder suffixes run out of order, 10 to 28 and then 1 to 7, but their numbers
        /// stay continuous from 1053 to 1078; a value is compared by its number, not its name.
        /// </summary>
        StepMenuPlaceholder10 = 1053,
        StepMenuPlaceholder11 = 1054,
        StepMenuPlaceholder12 = 1055,
        StepMenuPlaceholder13 = 1056,
        StepMenuPlaceholder14 = 1057,
        StepMenuPlaceholder15 = 1058,
        StepMenuPlaceholder16 = 1059,
        StepMenuPlaceholder17 = 1060,
        StepMenuPlaceholder18 = 1061,
        StepMenuPlaceholder19 = 1062,
        StepMenuPlaceholder20 = 1063,
        StepMenuPlaceholder21 = 1064,
        StepMenuPlaceholder22 = 1065,
        StepMenuPlaceholder23 = 1066,
        StepMenuPlaceholder24 = 1067,
        StepMenuPlaceholder25 = 1068,
        StepMenuPlaceholder26 = 1069,
        StepMenuPlaceholder27 = 1070,
        StepMenuPlaceholder28 = 1071,
        StepMenuPlaceholder1 = 1072,
        StepMenuPlaceholder2 = 1073,
        StepMenuPlaceholder3 = 1074,
        StepMenuPlaceholder4 = 1075,
        StepMenuPlaceholder5 = 1076,
        StepMenuPlaceholder6 = 1077,
        StepMenuPlaceholder7 = 1078,
        /// <summary>
        /// Takes 1079, the next free number after the placeholders.
        /// </summary>
        RequestConfiguration = 1079,
    }

    public enum SiEPortalOrderStatus
    {
        None,
        OrderIsBeingCreated,
        CreatingOrderEnded
    }
    //Add new messages at the bottom!
    public enum SiEPortalOrderMessage
    {
        /// <summary>
        /// Numbered by position from None at 0 to OrderMessageFailed at 5.
        /// </summary>
        None,
        OrderCreated,
        DownloadCreated,
        Preview3DModel,
        LoadFile,
        OrderMessageFailed,
    }
    public enum SiEPortal3DModelStatus
    {
        /// <summary>
        /// None is 0, and it is the status SiCPortalReceiveOrder starts with.
        /// </summary>
        None,
        Preview3DModelConfirm,
        Hide3DModelConfirm,
        Preview3DModelFailed,
        Hide3DModelFailed
    }

    public enum SiEPortalReceiveOrderMessage
    {
        /// <summary>
        /// Shares member names with SiEPortalOrderMessage but not values: DownloadCreated is 1 here
        /// and 2 there, and Preview3DModel is 2 here and 3 there. Converting between the two enums
        /// by number therefore maps DownloadCreated here to OrderCreated there.
        /// </summary>
        None,
        DownloadCreated,
        Preview3DModel,
        Hide3DModel,
        LoadFile,
    }

    //Add new messages at the bottom!
    public enum SiEPortalControlMessage
    {
        /// <summary>
        /// Numbered by position from None at 0 to ClientBeDestroyed at 12.
        /// </summary>
        None,
        Initialized,
        ErrorUnknown,
        ErrorNoConnection,
        ErrorFileNotFound,
        ErrorAssemblyVersion,
        DeleteRequest,
        Deleted,
        ErrorTerminated,
        DeleteOK,
        DeleteCancel,
        ErrorMixedVersion,
        ClientBeDestroyed
    }

    public enum SiEPortalConfigurationMessage
    {
        None,
        ConfigurationConfirmed,
        ConfigurationMessageFailed
    }

    public enum SiEPortalRequestToDestroyResponse
    {
        None,
        CanBeDestroyed,
        DownloadingCaseFile,
        UploadingCaseFile,
        DownloadingAdditionalFile,
        UploadingAdditionalFile,
        CreatingOrder,
        Destroyed,
        ShutdownCartDownload,
        ShutdownCartUpload,
        ShutdownOrderDownload,
        ShutdownOrderUpload,
        ShutdownShell
    }

    public enum SiEPortalCommonContextMessage
    {
        None,
        Requested,
        Received,
        ReceiveFailed
    }

    public enum SiEPortalChatMessage
    {
        None,
        ChatConfirmed,
        ChatMessageFailed
    }

    public enum SiEPortalCaseInfoMessage
    {
        /// <summary>
        /// None is -1, so CaseInfoStarted is 0, CloseCase is 1 and RequestCaseInfo is 2, and a
        /// field that was never set reads as CaseInfoStarted.
        /// </summary>
        None = -1,
        CaseInfoStarted,
        CloseCase,
        RequestCaseInfo
    }

    public enum SiEPortalUserContextMessage
    {
        None,
        StartupFailed,
        StartedSuccessfully,
        DataSelectionFailed,
        DataFromServer,
        DataFromFileSystem
    }

    [Flags]
    public enum SiEPortalUserContextDataType
    {
        /// <summary>
        /// LabProfile is 0, the same value as an unset Type in SiCPortalUserContextData, so an
        /// unset value and LabProfile cannot be told apart.
        /// </summary>
        LabProfile = 0x00,
    }

    [Flags]
    public enum SiEPortalCommonContextDataType
    {
        /// <summary>
        /// DateTime is 0, so an unset Type in SiCPortalCommonContextData reads as DateTime;
        /// WorkstationInfo is the only member with a set bit.
        /// </summary>
        DateTime = 0x00,
        WorkstationInfo = 0x01,
    }

    public enum SiEPortalConfigScope
    {
        System = 0,
        User = 1,
    }

    [Flags]
    public enum SiEPortalUserRole
    {
        /// <summary>
        /// Each role is one bit, so PurchaserAndContractor is 0x01 | 0x02 = 0x03, and Unknown (0)
        /// means no role bit is set.
        /// </summary>
        Unknown = 0x00,
        Purchaser = 0x01,
        Contractor = 0x02,
        PurchaserAndContractor = Purchaser | Contractor
    }

    public enum SiEPortalCaseStatus
    {
        None = 0,
        CaseClosed = 1,
        CaseOpen = 2
    }

    public class SiCPortalWorkIndicatorMsgData
    {
        /// <summary>
        /// eEvent starts at ePWIE_Begin, the zero member, and the text fields start as null until
        /// set.
        /// </summary>
        public SiEPortalWorkIndicatorEvent eEvent;
        public uint iProgress;
        public String sID;
        public String sDescShort;
    }
    public enum SiEPortalWorkIndicatorEvent
    {
        ePWIE_Begin = 0,
        ePWIE_Update = 1,
        ePWIE_End = 2
    }
    public enum SiEPortalDownloadAction
    {
        Start = 0,
        Stop = 1,
    }
    public class IxnoRexMessageBoxData
    {
        public enum EPortalMessageBoxType
        {
            /// <summary>
            /// Bits are grouped: the low four bits pick the buttons (0 to 6), 0x10 to 0x40 pick the
            /// icon, and 0x100 to 0x300 pick the default button. A value combines one of each; for
            /// example, eMBT_IconQuestionYesNo is 0x24, which is the question icon 0x20 plus
            /// eMBT_YesNo 0x04.
            /// </summary>
            eMBT_DefaultButton1 = 0x00000000,                      // First button 
                                                                   // is the default
            eMBT_Ok = 0x00000000,                      // Just ok
            eMBT_OkCancel = 0x00000001,                      // OK and Cancel buttons
            eMBT_AbortRetryIgnore = 0x00000002,                      // Abort, Retry and Ignore buttons
            eMBT_YesNoCancel = 0x00000003,                      // Yes, No and Cancel buttons
            eMBT_YesNo = 0x00000004,                      // Yes and No buttons
            eMBT_RetryCancel = 0x00000005,                      // Retry and Cancel buttons
            eMBT_CancelRetryContinue = 0x00000006,                      // Cancel, Retry and Continue buttons
            /// <summary>
            /// Several names share one value, as these four share 0x10. Enum.ToString on such a
            /// value may return any of the aliases, so the name seen in output need not be the one
            /// written in code.
            /// </summary>
            eMBT_IconStop = 0x00000010,
            eMBT_IconHand = 0x00000010,
            eMBT_IconErrorOk = 0x00000010,
            eMBT_IconError = 0x00000010,                      // Stop error
            eMBT_IconQuestion = 0x00000020,                      // Question error    
            eMBT_IconQuestionYesNo = 0x00000024,                      // Question with Yes and No
            eMBT_IconExclamation = 0x00000030,
            eMBT_IconWarning = 0x00000030,
            eMBT_IconWarningOk = 0x00000030,                      // Warning error
            eMBT_IconAsterisk = 0x00000040,
            eMBT_IconInformationOk = 0x00000040,
            eMBT_IconInformation = 0x00000040,                      // Information box
            /// <summary>
            /// 0x300 is 0x100 | 0x200, so reading the default button means masking with 0x300 and
            /// comparing the result with one constant. Testing a single bit would take
            /// DefaultButton4 as both 2 and 3.
            /// </summary>
            eMBT_DefaultButton2 = 0x00000100,
            // Second button is the default
            eMBT_DefaultButton3 = 0x00000200,
            // Third button is the default
            eMBT_DefaultButton4 = 0x00000300
            // Fourth button is the default
        }

        public enum EPortalMessageBoxFlags
        {
            /// <summary>
            /// Each flag is its own bit, and flags are combined with |; for example, eMBF_AutoClose
            /// | eMBF_HideSendTo is 0x0A. There is no zero member, so an unset field holds 0,
            /// meaning no flags.
            /// </summary>
            eMBF_RememberAnswer = 0x00000001,                      // remember current answer. 
            eMBF_AutoClose = 0x00000002,                      // auto close MessageBox
            eMBF_HideErrorCode = 0x00000004,                      // hide error code and description
            eMBF_HideSendTo = 0x00000008,                      // hide send error button
            eMBF_HideButtons = 0x00000010,                      // hide all buttons but the send error
            eMBF_Flush = 0x00000020,                      // perform a flush before showing the MessageBox
        }

        public enum EPortalMessageBoxResult
        {
            /// <summary>
            /// Results start at 1, so an eResult field left unset holds 0, which names no result;
            /// eMBR_Timeout sits apart at 32000.
            /// </summary>
            eMBR_Ok = 1,
            eMBR_Cancel = 2,
            eMBR_Abort = 3,
            eMBR_Retry = 4,
            eMBR_Ignore = 5,
            eMBR_Yes = 6,
            eMBR_No = 7,
            eMBR_Close = 8,
            eMBR_Help = 9,
            eMBR_TryAgain = 10,
            eMBR_Continue = 11,
            eMBR_Timeout = 32000
        }


        /// <summary>
        /// An unset eType is 0, which reads as both eMBT_Ok and eMBT_DefaultButton1, since both
        /// names have that value.
        /// </summary>
        public EPortalMessageBoxType eType;
        public EPortalMessageBoxFlags eFlags;
        public EPortalMessageBoxResult eResult;
        public UInt32 uiThreadID;
        public String sText;
        public String sCaption;
        public String sErrorCode;
        public String sExcClassName;
        public UInt32 uiExcCodeLine;
        public String sExcFileName;
        public String sExcHistoryTrace;
        public UInt32 uiAutoCloseTimeout;
    }
}
