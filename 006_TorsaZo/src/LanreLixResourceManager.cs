/*
 * Maps a fixed set of message-box texts, captions and button labels to localized strings, and
 * reads the UI culture from the application's configuration file. The enum names each text. A
 * static dictionary, built once when the class is initialized, pairs every name with the matching
 * IDS_ entry of UserMessage.UserMessageResourceDictionary. GetResourceString looks a name up, with
 * fallbacks for missing entries and for exceptions. InitCulturInfoFromConfig writes the culture it
 * finds into SiCGlobals and leaves those values unchanged when anything fails. The singleton
 * instance holds no state, and every lookup goes through static members.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace TorsaZo
{
    // Singleton-Klasse
    class LanreLixResourceManager
    {
        #region SiEStringResource
        /// <summary>
        /// Each member is a key into dictEnumtoString. A member added here without a matching entry
        /// there makes GetResourceString return an empty string for it.
        /// </summary>
        public enum SiEStringResource
        {
            Main_Caption,
            Error_NoLicense,
            Error_NoDongle,
            Error_WrongDongleFirmware,
            Error_NoDongleFound,
            Error_Unknown,
            Error_VersionTooOld,
            Error_AssemblyNotFound,
            Error_AssemblyMissing,
            Error_WrongVersion,
            Error_CanceledPeriod,
            Error_CertifiedTimeElapsed,
            Error_SystemTimeDifference,
            Error_RuntimeCheck,
            Error_ExpirationTime,
            Warning_ExpirationTime,
            Warning_UnitCounter,
            Warning_CertifiedTime,
            Warning_UsagePeriod,
            Caption_VersionTooOld,
            Caption_ExpirationTime,
            Caption_UnitCounter,
            Caption_Assembly,
            Caption_AssemblyMissing,
            Caption_WrongVersion,
            Caption_CanceledPeriod,
            Caption_CertifiedTimeElapsed,
            Caption_CertifiedTimeWarning,
            Caption_UsagePeriod,
            Caption_SystemTimeDifference,
            Caption_RuntimeCheck,

            // Define the text on buttons in the message box
            Button_OK,
            Button_Cancel,
            Button_Ignore,
            Button_Retry,
            Button_Yes,
            Button_No,
            Button_Abort,
            Button_Continue,

            // Other
            Message,
            Headline,
            ErrorReportHint,
            ErrorCode,
            SendReport,
            RememberAnswer
        }
        #endregion

        /// <summary>
        /// The resource dictionary is read once, in the static initializer, so later changes to it
        /// are not seen here. The 'as String' casts store null instead of throwing when a resource
        /// is not a string. All 45 enum members have an entry, and the key strings must match the
        /// resource names exactly.
        /// </summary>
        private static readonly Dictionary<SiEStringResource, String> dictEnumtoString = new Dictionary<SiEStringResource, String>
        {
            {SiEStringResource.Main_Caption, UserMessage.UserMessageResourceDictionary["IDS_Main_Caption"] as String},
            {SiEStringResource.Error_NoLicense, UserMessage.UserMessageResourceDictionary["IDS_Error_NoLicense"] as String},
            {SiEStringResource.Error_NoDongle, UserMessage.UserMessageResourceDictionary["IDS_Error_NoDongle"] as String},
            {SiEStringResource.Error_NoDongleFound, UserMessage.UserMessageResourceDictionary["IDS_Error_NoDongleFound"] as String},
            {SiEStringResource.Error_Unknown, UserMessage.UserMessageResourceDictionary["IDS_Error_Unknown"] as String},
            {SiEStringResource.Error_WrongDongleFirmware, UserMessage.UserMessageResourceDictionary["IDS_Error_WrongDongleFirmware"] as String},
            {SiEStringResource.Error_VersionTooOld, UserMessage.UserMessageResourceDictionary["IDS_Error_VersionTooOld"] as String},
            {SiEStringResource.Error_AssemblyNotFound, UserMessage.UserMessageResourceDictionary["IDS_Error_AssemblyNotFound"] as String},
            {SiEStringResource.Error_AssemblyMissing, UserMessage.UserMessageResourceDictionary["IDS_Error_AssemblyMissing"] as String},
            {SiEStringResource.Error_WrongVersion, UserMessage.UserMessageResourceDictionary["IDS_Error_WrongVersion"] as String},
            {SiEStringResource.Error_CanceledPeriod, UserMessage.UserMessageResourceDictionary["IDS_Error_CanceledPeriod"] as String},
            {SiEStringResource.Error_CertifiedTimeElapsed, UserMessage.UserMessageResourceDictionary["IDS_Error_CertifiedTimeElapsed"] as String},
            {SiEStringResource.Error_SystemTimeDifference, UserMessage.UserMessageResourceDictionary["IDS_Error_SystemTimeDifference"] as String},
            {SiEStringResource.Error_RuntimeCheck, UserMessage.UserMessageResourceDictionary["IDS_Error_RuntimeCheck"] as String},
            {SiEStringResource.Error_ExpirationTime, UserMessage.UserMessageResourceDictionary["IDS_Error_ExpirationTime"] as String},
            {SiEStringResource.Warning_ExpirationTime, UserMessage.UserMessageResourceDictionary["IDS_Warning_ExpirationTime"] as String},
            {SiEStringResource.Warning_UnitCounter, UserMessage.UserMessageResourceDictionary["IDS_Warning_UnitCounter"] as String},
            {SiEStringResource.Warning_CertifiedTime, UserMessage.UserMessageResourceDictionary["IDS_Warning_CertifiedTime"] as String},
            {SiEStringResource.Warning_UsagePeriod, UserMessage.UserMessageResourceDictionary["IDS_Warning_UsagePeriod"] as String},
            {SiEStringResource.Caption_VersionTooOld, UserMessage.UserMessageResourceDictionary["IDS_Caption_VersionTooOld"] as String},
            {SiEStringResource.Caption_ExpirationTime, UserMessage.UserMessageResourceDictionary["IDS_Caption_ExpirationTime"] as String},
            {SiEStringResource.Caption_UnitCounter, UserMessage.UserMessageResourceDictionary["IDS_Caption_UnitCounter"] as String},
            {SiEStringResource.Caption_Assembly, UserMessage.UserMessageResourceDictionary["IDS_Caption_Assembly"] as String},
            {SiEStringResource.Caption_AssemblyMissing, UserMessage.UserMessageResourceDictionary["IDS_Caption_AssemblyMissing"] as String},
            {SiEStringResource.Caption_WrongVersion, UserMessage.UserMessageResourceDictionary["IDS_Caption_WrongVersion"] as String},
            {SiEStringResource.Caption_CanceledPeriod, UserMessage.UserMessageResourceDictionary["IDS_Caption_CanceledPeriod"] as String},
            {SiEStringResource.Caption_CertifiedTimeElapsed, UserMessage.UserMessageResourceDictionary["IDS_Caption_CertifiedTimeElapsed"] as String},
            {SiEStringResource.Caption_CertifiedTimeWarning, UserMessage.UserMessageResourceDictionary["IDS_Caption_CertifiedTimeWarning"] as String},
            {SiEStringResource.Caption_UsagePeriod, UserMessage.UserMessageResourceDictionary["IDS_Caption_Caption_UsagePeriod"] as String},
            {SiEStringResource.Caption_SystemTimeDifference, UserMessage.UserMessageResourceDictionary["IDS_Caption_Caption_SystemTimeDifference"] as String},
            {SiEStringResource.Caption_RuntimeCheck, UserMessage.UserMessageResourceDictionary["IDS_Caption_RuntimeCheck"] as String},

            {SiEStringResource.Button_OK, UserMessage.UserMessageResourceDictionary["IDS_Button_OK"] as String},
            {SiEStringResource.Button_Cancel, UserMessage.UserMessageResourceDictionary["IDS_Button_Cancel"] as String},
            {SiEStringResource.Button_Ignore, UserMessage.UserMessageResourceDictionary["IDS_Button_Ignore"] as String},
            {SiEStringResource.Button_Retry, UserMessage.UserMessageResourceDictionary["IDS_Button_Retry"] as String},
            {SiEStringResource.Button_Yes, UserMessage.UserMessageResourceDictionary["IDS_Button_Yes"] as String},
            {SiEStringResource.Button_No, UserMessage.UserMessageResourceDictionary["IDS_Button_No"] as String},
            {SiEStringResource.Button_Abort, UserMessage.UserMessageResourceDictionary["IDS_Button_Abort"] as String},
            {SiEStringResource.Button_Continue, UserMessage.UserMessageResourceDictionary["IDS_Button_Continue"] as String},

            {SiEStringResource.Message, UserMessage.UserMessageResourceDictionary["IDS_Message"] as String},
            {SiEStringResource.Headline, UserMessage.UserMessageResourceDictionary["IDS_Headline"] as String},
            {SiEStringResource.ErrorReportHint, UserMessage.UserMessageResourceDictionary["IDS_ErrorReportHint"] as String},
            {SiEStringResource.ErrorCode, UserMessage.UserMessageResourceDictionary["IDS_ErrorCode"] as String},
            {SiEStringResource.SendReport, UserMessage.UserMessageResourceDictionary["IDS_SendReport"] as String},
            {SiEStringResource.RememberAnswer, UserMessage.UserMessageResourceDictionary["IDS_RememberAnswer"] as String}
        };

        #region Singleton-Muster
        // Private, damit garantiert keiner auf die Idee kommt, Instanzen des LanreLixResourceManagers von außen anzulegen. 
        private LanreLixResourceManager()
        {

        }
        /// <summary>
        /// Created lazily by InitInstance and never reset, so once it is set the same instance is
        /// returned for the rest of the process.
        /// </summary>
        static LanreLixResourceManager instance;

        // Diese Eigenschaft stellt uns das Singleton zur Verfügung
        public static LanreLixResourceManager Instance
        {
            // Reading the property both creates the instance on first use and returns it, so a
            // caller never sees null here.
            get
            {
                // Wenn kein Singleton zur Verfügung steht ...
                InitInstance();
                //... Singleton zurückgeben.
                return instance;
            }
        }
        /// <summary>
        /// A later call finds instance already set and does nothing, so this may be called any
        /// number of times, before or after Instance is read.
        /// </summary>
        internal static void InitInstance()
        {
            // Wenn kein Singleton zur Verfügung steht ...
            if (instance == null)
            {
                // ... Instanz anlegen ...
                instance = new LanreLixResourceManager();
            }
        }
        #endregion

        #region Destruktor
        /// <summary>
        /// Destruktor
        /// </summary>
        ~LanreLixResourceManager()
        {
        }
        #endregion

        /// <summary>
        /// Every named member has a dictionary entry, so the String.Empty branch is reached only by
        /// a value outside the named members, such as one cast from an out-of-range integer.
        /// </summary>
        private static String TranslateEnumtoString(SiEStringResource EnumString)
        {
            if (dictEnumtoString.ContainsKey(EnumString))
            {
                return dictEnumtoString[EnumString];
            }
            else
            {
                return String.Empty;
            }
        }

        public static String GetResourceString(SiEStringResource EnumString)
        {
            try
            {
                String sCatalogString = LanreLixResourceManager.TranslateEnumtoString(EnumString);
                // A null entry comes from the 'as String' casts in the dictionary initializer. It
                // is turned into an empty string, so the normal path never hands null to a caller.
                if (sCatalogString == null)
                {
                    return String.Empty;
                }
                return sCatalogString;
            }
            catch
            {
                // When the lookup throws, the member's own name, for example "Button_OK", becomes
                // the text, so a dialog still shows something readable instead of failing.
                return EnumString.ToString();
            }
        }

        public static void InitCulturInfoFromConfig()
        {
            try
            {
                // The configuration file is found by adding ".config" to the entry assembly's full
                // path, so C:\App\Tool.exe becomes C:\App\Tool.exe.config. If the file is missing,
                // Load throws and the catch below absorbs it.
                String assemblyLocation = System.Reflection.Assembly.GetEntryAssembly().Location + ".config";
                System.Xml.XmlDocument xmlFile = new System.Xml.XmlDocument();
                xmlFile.Load(assemblyLocation);

                // The XPath matches the value of a setting named Culture under any
                // applicationSettings child whose element name contains 'Properties.Settings'.
                // When nothing matches, SelectSingleNode returns null and the next line throws
                // into the empty catch, leaving SiCGlobals unchanged.
                System.Xml.XmlNode cultureValueNode = xmlFile.SelectSingleNode("/configuration/applicationSettings/*[contains(name(),'Properties.Settings')]/setting[@name='Culture']/value");
                String cultureCode = cultureValueNode.InnerText;

                // An empty culture value changes neither global.
                if (!String.IsNullOrEmpty(cultureCode))
                {
                    String[] cultureParts = cultureCode.Split('-');
                    // Only a two-part code sets the full culture. "de-DE" sets currentCulture to
                    // "de-DE" and currentBaseCulture to "de". "de" or "zh-Hans-CN" only sets
                    // currentBaseCulture, to "de" or "zh", and leaves currentCulture as it was.
                    if (cultureParts.Length == 2)
                    {
                        SiCGlobals.currentCulture = cultureCode;
                        SiCGlobals.currentBaseCulture = cultureParts[0];
                    }
                    else
                    {
                        SiCGlobals.currentBaseCulture = cultureParts[0];
                    }
                }
            }
            catch(Exception)
            {

            }     
        }
    }
}
