/*
 * Works out which product is running from the executable name and sends every setting read and
 * write through a JSON store, with the registry and the application's XML config file as
 * fallbacks. InitInstance runs startup in a fixed order, and each step relies on the one before:
 * product and version, then loading the JSON files, then beta state, culture and language
 * resources. The typed getters build a slash-separated node path from a section, an optional sub
 * path and optionally the version. They try the JSON store first; on a miss they read the registry
 * and write the result back to JSON, so the next read is served from JSON. Language, region and
 * licence values live under fixed JSON scopes, and another group of methods finds settings folders
 * of older versions and copies their parameters and GUI file into the current version's folder.
 * All state sits on one lazily created singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.IO;
using FenraNo.Manager;
using System.Globalization;
using System.ComponentModel;
using System.Dynamic;
using System.Collections;
using System.Reflection;

namespace SiConfiguration
{
    /// <summary>
    /// Singleton holding the running product, version and flags; the constructor is protected, so
    /// outside code reaches it only through Instance or InitInstance.
    /// </summary>
    public class SiCConfigurationManagerBase
    {
        #region CONSTANTS

        /// <summary>
        /// Subfolder of the temp path for crash dumps; GetMiniDumpsDirectory returns it unchanged
        /// and nothing in this class creates the folder.
        /// </summary>
        static readonly string MiniDumpsDirectory = Path.Combine(Path.GetTempPath(), "Evvovik Dental Systems GmbH", "MiniDumps");

        /// <summary>
        /// Used both as a JSON setting stored under the version in the Installation scope and as a
        /// registry value under the main-window path; GetSetting and SetAppSettingsTag route it on
        /// their own branch.
        /// </summary>
        private static readonly string _registryKeyLicense = "LicenseAgreementAccepted";
        /// <summary>
        /// Any bool read or written with this key is forced to the common path, as if useCommonPath
        /// had been passed.
        /// </summary>
        private static readonly string _qualityImprovementKey = "ParticipateSoftwareImprovement";
        /// <summary>
        /// Region is kept in the System JSON scope rather than the App scope; GetSetting and
        /// SetAppSettingsTag both branch on this name.
        /// </summary>
        private static readonly string _regionKey = "Region";
        /// <summary>
        /// The Company setter replaces %PRODUCT% with the product's app name to form the JSON
        /// configuration root; version folders such as 18.2.0 sit directly below it.
        /// </summary>
        private static readonly string _configFilePathFormat = $"{Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)}\\Valtara Evvovik\\CADCAM\\%PRODUCT%";
        /// <summary>
        /// Same root with an extra Apps level, chosen for products flagged true in
        /// dictProductTypeToBooleanIsApp.
        /// </summary>
        private static readonly string _configFilePathFormatForApps = $"{Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)}\\Valtara Evvovik\\CADCAM\\Apps\\%PRODUCT%";

        //File Structure Constants
        private static readonly string _parametersFolderName = "Parameters";
        /// <summary>
        /// Parameters and GUI folders mark a version folder as holding real settings;
        /// IsDirectoryForOlderVersion looks for them and CopyOldVersionParameter copies them.
        /// </summary>
        private static readonly string _guiFolderName = "GUI";
        /// <summary>
        /// Only this exact file inside the GUI folder counts and is copied between versions; other
        /// files in that folder are ignored.
        /// </summary>
        private static readonly string _guiJSONFileName = "config.Version.ui.json";

        /// <summary>
        /// Maps each section to its node path in the JSON tree, with '/' between levels; Root maps
        /// to an empty section part. Sections missing here fall back to their enum name in
        /// TranslateSectionToPath.
        /// </summary>
        public static readonly Dictionary<SiEConfigSection, string> DictSectionToPath = new Dictionary<SiEConfigSection, string>
        {
            { SiEConfigSection.RememberedAnswers, "RememberedAnswers" },
            { SiEConfigSection.MainWindow, "UI/MainWindow" },
            { SiEConfigSection.LiveView, "UI/LiveView" },
            { SiEConfigSection.ToolAid, "UI/ToolAid" },
            { SiEConfigSection.Usability, "UI/Usability" },
            { SiEConfigSection.ConnectPortal, "ConnectPortal" },
            { SiEConfigSection.SmileDesignView, "UI/SmileDesign" },
            { SiEConfigSection.ModelAnalysisView, "UI/ModelAnalysis" },
            { SiEConfigSection.Debug, "Debug" },
            { SiEConfigSection.GridSettings, "UI/GridSettings" },
            { SiEConfigSection.SidePanels, "UI/SidePanels" },
            { SiEConfigSection.StepMenu, "UI/StepMenu" },
            { SiEConfigSection.Help, "UI/Help" },
            { SiEConfigSection.Root, "" },
            { SiEConfigSection.Sounds, "UI/Sounds" }
        };

        /// <summary>
        /// Full version string, which GetFullRegistryPath splits on '.' and the folder methods
        /// reduce to three parts; assigning null is ignored, so the earlier value stays.
        /// </summary>
        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                if (value != null)
                {
                    _version = value;
                }
            }
        }

        /// <summary>
        /// Set by InitInstance from the Configuration setting; GetFullRegistryPath adds the Beta
        /// level only when this and useBetaSubfolder are both true.
        /// </summary>
        public bool IsBeta { get; set; }

        /// <summary>
        /// Holds one of the ePROD_ identifiers that key every product dictionary below.
        /// </summary>
        public string Product
        {
            get
            {
                return product;
            }
            set
            {
                // Null, or an identifier missing from dictProductTypeToName, is silently ignored
                // and the previous product stays; a valid one also points the registry helper at
                // that product's key.
                if ((value != null) && dictProductTypeToName.ContainsKey(value))
                {
                    product = value;
                    SiCRegistryHelper.ProductKey = dictProductTypeToRegistry[product];
                }
            }
        }

        public bool IsCerec
        {
            get
            {
                return Product == "ePROD_Cerec";
            }
        }

        public bool IsCerecPremiumStack
        {
            get
            {
                return Product == "ePROD_CERECPremiumStack";
            }
        }

        public bool IsCerecOrtho
        {
            get
            {
                return Product == "ePROD_CerecOrtho";
            }
        }

        /// <summary>
        /// True for either of two identifiers that share the same entries in every product
        /// dictionary.
        /// </summary>
        public bool IsCerecConnect
        {
            get
            {
                return ((Product == "ePROD_CerecConnect") || (Product == "ePROD_EvvovikConnect"));
            }
        }

        public bool IsInLab
        {
            get
            {
                return Product == "ePROD_InLab";
            }
        }

        public bool IsInLabStack
        {
            get
            {
                return Product == "ePROD_InLabStack";
            }
        }

        public bool IsPrepCheck
        {
            get
            {
                return Product == "ePROD_prepCheck";
            }
        }

        /// <summary>
        /// Full path of the running executable with any .vshost part removed, set by InitInstance.
        /// </summary>
        public string ExecutablePath { get; set; }

        /// <summary>
        /// When true, InitStartupCulture also accepts a licence value from the User scope.
        /// </summary>
        public bool IsDevVersion { get; set; }

        /// <summary>
        /// When false, version-specific requests still use the Version scope, but their path gets
        /// no version level.
        /// </summary>
        public bool UseVersionSpecificSettings { get; set; }

        /// <summary>
        /// Setting this also sets the JSON configuration root for the current product, so Product
        /// must already be set; the company value itself is only stored.
        /// </summary>
        public string Company {
            get
            {
                return _company;
            }
            set
            {
                _company = value;

                // A product missing from the app table is treated as a non-app product.
                bool isApp = false;
                if (dictProductTypeToBooleanIsApp.ContainsKey(Instance.Product))
                {
                    isApp = dictProductTypeToBooleanIsApp[Instance.Product];
                }


                // An unknown product identifier passes through unchanged and becomes the folder
                // name.
                string product = Instance.TranslateProductTypeToAppName(Instance.Product);
                if (isApp)
                {
                    SiCJsonConfigHelper.Instance.ConfigurationFilePath = _configFilePathFormatForApps.Replace("%PRODUCT%", product);
                }
                else
                {
                    SiCJsonConfigHelper.Instance.ConfigurationFilePath = _configFilePathFormat.Replace("%PRODUCT%", product);
                }
            }
        }
        
        public string LoggedUserUUID { get; set; }
        #endregion

        #region SINGLETON
        /// <summary>
        /// Created on first access; InitInstance must still be called to fill in product, version
        /// and settings.
        /// </summary>
        public static SiCConfigurationManagerBase Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SiCConfigurationManagerBase();
                }
                return instance;
            }
        }

        /// <summary>
        /// Derives the product from the executable file name and stores version and flags. It then
        /// loads the JSON files and sets beta state, culture and language resources. It throws
        /// ArgumentException when the file name maps to no known product. A program that knows its own
        /// build configuration passes it as releaseState, which then decides the beta state in place of
        /// the .exe.config's Configuration setting.
        /// </summary>
        public static void InitInstance(string version, bool useVersionSpecificSettings = true, bool isDevVersion = false, string releaseState = null)
        {
            // Creates the instance directly so the Instance calls below reuse it.
            if (instance == null)
            {
                instance = new SiCConfigurationManagerBase();
            }

            // Running under the Visual Studio hosting process adds .vshost to the name; removing
            // it lets the product match the real executable.
            string path = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName.Replace(".vshost", "");
            Instance.ExecutablePath = (path);
            string[] folders = path.Split('\\');
            // Reduces the file name to a bare product token: upper-cased, then SW4, SW, .EXE,
            // WIN10 and spaces removed in that order. For example 'Abc SW4.exe' becomes 'ABC
            // SW4.EXE', then 'ABC .EXE', 'ABC ' and finally 'ABC'. SW4 must go before SW, or a
            // stray 4 would remain.
            string product = folders[folders.Length - 1].ToUpper().Replace("SW4", "").Replace("SW", "").Replace(".EXE", "").Replace("WIN10", "").Replace(" ", "");
            // Each known token maps to one product identifier; the Product setter would silently
            // ignore an unknown one, so the default case throws instead.
            switch (product)
            {
                case "CEREC":
                    Instance.Product = "ePROD_Cerec";
                    break;
                case "CERECCAM":
                    Instance.Product = "ePROD_CERECPremiumStack";
                    break;
                case "CERECORTHO":
                    Instance.Product = "ePROD_CerecOrtho";
                    break;
                case "CONNECT":
                    Instance.Product = "ePROD_EvvovikConnect";
                    break;
                case "INLAB":
                    Instance.Product = "ePROD_InLab";
                    break;
                case "INLABCAM":
                    Instance.Product = "ePROD_InLabStack";
                    break;
                case "PREPCHECK":
                    Instance.Product = "ePROD_prepCheck";
                    break;
                default:
                    throw new ArgumentException("Error on initialization: Product unknown!");
            }

            // The registry fallback's company key is fixed here and is not taken from the Company
            // property.
            SiCRegistryHelper.CompanyKey = "Evvovik Dental Systems";

            // Version must be set before ReadJsonConfigurations runs and before any
            // version-specific path is built.
            Instance.Version = version;
            Instance.UseVersionSpecificSettings = useVersionSpecificSettings;
            Instance.IsDevVersion = isDevVersion;

            // Loads the JSON scopes from the default, not user-specific, location; every later
            // read in this method depends on it.
            Instance.ReadJsonConfigurations();

            // Without a releaseState, GetSetting always re-reads Configuration from the app's
            // .exe.config, so beta state follows that file and not a stored JSON value.
            Instance._releaseState = releaseState;
            string configurationState = releaseState ?? Instance.GetSetting("Configuration");
            // Only these three values count as non-beta; an empty or missing value, or any other
            // text, makes the build beta.
            if (configurationState == "Release" || configurationState == "RC" || configurationState == "UpdateRelease")
            {
                Instance.IsBeta = false;
            }
            else
            {
                Instance.IsBeta = true;
            }

            // Must run after the JSON files are loaded because it reads the stored culture and
            // licence state; the language manager is then started with the possibly updated
            // culture.
            Instance.InitStartupCulture();

            // Set initial local culture language.
            SiCLanguageManager.Init(Instance.GetCulture());

            //Reload language resources
            LoadLanguageResources();
        }

        //Should be called before unload the dll
        public void Deinitialize()
        {
            // Same helper call as WriteJsonConfigurations, with its result discarded.
            SiCJsonConfigHelper.Instance.Deinitialize();
        }
        #endregion

        #region MEMBERS
        private string _version;
        private string product;
        private string _company;
        private string _releaseState;
        /// <summary>
        /// Shared singleton reference, created by Instance or InitInstance.
        /// </summary>
        private static SiCConfigurationManagerBase instance;

        //configurations at these paths will no be gathered from the json configuration.
        //They will remain in the registry for now.


        private readonly string[] _excludedKeys = new string[] { "ParticipateSoftwareImprovement", "WebServiceURL", "InstallUpdatesIfNeeded" };


        #endregion

        #region DICTIONARIUS
        /// <summary>
        /// Maps product identifiers to the prefix of the applicationSettings section in the
        /// .exe.config XPath and, with GUI removed, to the prefix of the language resource
        /// dictionaries.
        /// </summary>
        private Dictionary<string, string> dictProductTypeToString = new Dictionary<string, string>()
        {
            { "ePROD_Cerec", "SiCerecGUI" },
            { "ePROD_CerecConnect", "SiCerecConnectGUI" },
            { "ePROD_EvvovikConnect", "SiCerecConnectGUI" },
            { "ePROD_InLab", "SiInLabGUI" },
            { "ePROD_CERECPremium_Deprecated", "SiCERECPremiumGUI" },
            { "ePROD_InLabStack", "SiInLabStackGUI" },
            { "ePROD_CERECPremiumStack", "SiCERECPremiumStackGUI" },
            { "ePROD_CerecOrtho", "SiCerecOrthoGUI" },
            { "ePROD_prepCheck", "prepCheckGUI" }
        };

        /// <summary>
        /// Maps product identifiers to the registry product key, which also prefixes the entries
        /// returned by GetOlderVersionsList.
        /// </summary>
        private Dictionary<string, string> dictProductTypeToRegistry = new Dictionary<string, string>()
        {
            { "ePROD_Cerec", "CEREC" },
            { "ePROD_CerecConnect", "Cerec Connect" },
            { "ePROD_EvvovikConnect", "Cerec Connect" },
            { "ePROD_InLab", "inLab" },
            { "ePROD_CERECPremium_Deprecated", "SiCERECPremiumGUI" },
            { "ePROD_InLabStack", "inLab Stack" },
            { "ePROD_CERECPremiumStack", "CERECPremium Stack" },
            { "ePROD_CerecOrtho", "CEREC Ortho" },
            { "ePROD_prepCheck", "prepCheck" }
        };

        /// <summary>
        /// Maps product identifiers to the app name used for the JSON folder, the .exe.config file
        /// name and the launcher name; the Product setter also checks this table to accept an
        /// identifier.
        /// </summary>
        private Dictionary<string, string> dictProductTypeToName = new Dictionary<string, string>()
        {
            { "ePROD_Cerec", "CERECWin10" },
            { "ePROD_CerecConnect", "ConnectWin10" },
            { "ePROD_EvvovikConnect", "ConnectWin10" },
            { "ePROD_InLab", "inLabWin10" },
            { "ePROD_CERECPremium_Deprecated", "SiCERECPremiumGUI" },
            { "ePROD_InLabStack", "inLab CAMWin10" },
            { "ePROD_CERECPremiumStack", "CEREC CAMWin10" },
            { "ePROD_CerecOrtho", "CEREC OrthoWin10" },
            { "ePROD_prepCheck", "prepCheck" }
        };

        /// <summary>
        /// Decides whether the JSON root goes under the Apps level; only one identifier is flagged
        /// true.
        /// </summary>
        private Dictionary<string, bool> dictProductTypeToBooleanIsApp = new Dictionary<string, bool>()
        {
            { "ePROD_Cerec", false },
            { "ePROD_CerecConnect", false },
            { "ePROD_EvvovikConnect", false },
            { "ePROD_InLab", false },
            { "ePROD_CERECPremium_Deprecated", false },
            { "ePROD_InLabStack", false },
            { "ePROD_CERECPremiumStack", false },
            { "ePROD_CerecOrtho", false },
            { "ePROD_prepCheck", true }
        };
        #endregion

        /// <summary>
        /// No setup happens here; InitInstance supplies product, version and the loaded settings.
        /// </summary>
        protected SiCConfigurationManagerBase()
        {
        }

        #region BOOL

        /// <summary>
        /// Gets a bool value from the json configuration.
        /// </summary>
        /// <param name="scope">The scope defines what sub configuration is queried (user, system or apps)</param>
        /// <param name="section">SiE section type that refers to a certain node in the configuration file.</param>
        /// <param name="key">The key that defines, which value will be queried. Does not include the version or the section path</param>
        /// <param name="defaultValue">The default value, that will be used if the key is not existing in the given section.</param>
        /// <param name="useCache">is only used for the registry fallback.</param>
        /// <returns></returns>
        public bool GetConfigBool(SiEConfigScope scope, SiEConfigSection section, string key, bool defaultValue, bool useCache = true)
        {
            return GetConfigBool(scope, section, string.Empty, key, defaultValue, useCache);
        }

        /// <summary>
        /// Gets a bool value from the json configuration.
        /// </summary>
        /// <param name="scope">The scope defines what sub configuration is queried (user, system or apps)</param>
        /// <param name="section">SiE section type that refers to a certain node in the configuration file.</param>
        /// <param name="subPath">additional sublayers to go down in the configuration file node</param>
        /// <param name="key">The key that defines, which value will be queried. Does not include the version or the section path</param>
        /// <param name="defaultValue">The default value, that will be used if the key is not existing in the given section.</param>
        /// <param name="useCache">is only used for the registry fallback.</param>
        /// <returns></returns>
        public bool GetConfigBool(SiEConfigScope scope, SiEConfigSection section, string subPath, string key, bool defaultValue, bool useCache = true, bool isVersionSpecific = false, int versionDepth = 2, bool useBetaSubfolder = false, bool useCommonPath = false)
        {
            bool result = defaultValue;
            // isVersionSpecific overrides the caller's scope, because every version-specific value
            // lives in the Version scope.
            SiEConfigScope realScope = isVersionSpecific ? SiEConfigScope.Version : scope;
            
            //If the key is the quality improvement key, we will take the key from common.
            if (useCommonPath || key == _qualityImprovementKey) { useCommonPath = true; }

            // Excluded keys never consult JSON, so resultString stays null and the registry branch
            // below always runs for them.
            string resultString = null;
            if (!_excludedKeys.Contains(key))
            {
                resultString = SiCJsonConfigHelper.Instance.GetConfigValue($"{GetFullRegistryPath(section, subPath, isVersionSpecific, versionDepth, useBetaSubfolder)}/{key}", realScope);
            }

            if (resultString != null)
            {
                // Only '0' or 'false' in any letter case reads as false; any other stored text,
                // including 'True', '1' or an empty string, reads as true.
                result = resultString != "0" && resultString.ToUpper() != "FALSE";
            }
            else
            {
                // The registry stores 0 or 1, so defaultValue is passed as 1 or 0 and any nonzero
                // registry value becomes true; the registry path matches the JSON path, version
                // level included. Unless the key is the licence key, the result is then written to
                // JSON as 'True' or 'False'. This applies to excluded keys too, even though
                // reading them skips JSON.
                result =  SiCRegistryHelper.GetConfigInt(ConvertConfigScopeToRegistryScope(realScope), GetFullRegistryPath(section, subPath, isVersionSpecific, versionDepth, useBetaSubfolder), key, defaultValue ? 1 : 0, useCache, useCommonPath) != 0;
                //license agreement will be deleted in the future.
                if (key != _registryKeyLicense)
                {
                    //else, write it to avoid querying a non existing value again.
                    SiCJsonConfigHelper.Instance.SetConfigValue($"{GetFullRegistryPath(section, subPath, isVersionSpecific, versionDepth, useBetaSubfolder)}/{key}", result.ToString(), realScope);
                }
            }
            return result;
        }

        /// <summary>
        /// sets a bool value to the configuration file.
        /// </summary>
        /// <param name="scope">The scope defines what sub configuration is to set (user, system or apps)</param>
        public void SetConfigBool(SiEConfigScope scope, SiEConfigSection section, string key, bool value)
        {
            SetConfigBool(scope, section, string.Empty, key, value);
        }

        /// <summary>
        /// sets a bool value to the configuration file.
        /// </summary>
        /// <param name="scope">The scope defines what sub configuration is to set (user, system or apps)</param>
        public void SetConfigBool(SiEConfigScope scope, SiEConfigSection section, string subPath, string key, bool value, bool isVersionSpecific = false, int versionDepth = 2, bool useBetaSubfolder = false, bool useCommonPath = false)
        {
            // Same scope rule as in GetConfigBool.
            SiEConfigScope realScope = isVersionSpecific ? SiEConfigScope.Version : scope;
            //If the key is the quality improvement key, we will take the key from common.
            if (useCommonPath || key == _qualityImprovementKey) { useCommonPath = true; }
            // Values go to JSON as 'True' or 'False', which GetConfigBool reads back correctly.
            // Excluded keys go to the registry as 1 or 0, always in the User scope whatever scope
            // was passed.
            if (!_excludedKeys.Contains(key))
            {
                SiCJsonConfigHelper.Instance.SetConfigValue($"{GetFullRegistryPath(section, subPath, isVersionSpecific, versionDepth, useBetaSubfolder)}/{key}", value.ToString(), realScope);
            }
            else
            {
                SiCRegistryHelper.SetConfigInt(SiCRegistryHelper.SiERegistryScope.User, GetFullRegistryPath(section, subPath, isVersionSpecific, versionDepth, useBetaSubfolder), key, value ? 1 : 0, true);
            }
        }

        /// <summary>
        /// True when the section node, version level included if requested, is a value or a group
        /// with at least one child; false for an empty group or a missing node. Only JSON is
        /// checked, not the registry.
        /// </summary>
        public bool HasRegistryKeyAnyValue(SiEConfigScope scope, SiEConfigSection section, bool isVersionSpecific = false, int versionDepth = 2, bool useBetaSubfolder = false, bool useCommonPath = false)
        {
            SiEConfigScope realScope = isVersionSpecific ? SiEConfigScope.Version : scope;
            SiCConfigurationObject configObject = SiCJsonConfigHelper.Instance.GetConfigObject(GetFullRegistryPath(section, string.Empty, isVersionSpecific, versionDepth, useBetaSubfolder), realScope);
            return ((configObject as SiCConfigurationArray)?.SubNodes.Count > 0) || (configObject is SiCConfigurationValue);
        }

        /// <summary>
        /// Looks for a direct child value, not listed in exceptions, that equals compareValue
        /// either as a number string or as a bool string; exceptions must not be null.
        /// </summary>
        public bool HasRegistryKeyAnySetValues(SiEConfigScope scope, SiEConfigSection section, int compareValue, string[] exceptions, bool isVersionSpecific = false, int versionDepth = 2, bool useBetaSubfolder = false, bool useCommonPath = false)
        {
            bool result = false;

            // Any positive compareValue maps to 'True', and zero or a negative value to 'False'.
            // For example 1 matches '1' or 'True', while 0 matches '0' or 'False'. The comparison
            // is case-sensitive, which fits the 'True'/'False' text that SetConfigBool writes.
            string stringCompareValue = (compareValue > 0 ? bool.TrueString : bool.FalseString);
            SiEConfigScope realScope = isVersionSpecific ? SiEConfigScope.Version : scope;
            List<SiCConfigurationObject> subValues = (SiCJsonConfigHelper.Instance.GetConfigObject(
                GetFullRegistryPath(section, string.Empty, isVersionSpecific, versionDepth, useBetaSubfolder), 
                realScope) as SiCConfigurationArray)?.SubNodes;
            if (subValues != null)
            {
                // Only direct children that are plain values are checked; nested groups are
                // skipped.
                SiCConfigurationValue cvalue = subValues.OfType<SiCConfigurationValue>().Where(x => !exceptions.Contains(x.Key) && (x.Value == compareValue.ToString() || x.Value == stringCompareValue)).FirstOrDefault();
                if (cvalue != null)
                {
                    result = true;
                }
            }
            return result;
        }

        #endregion

        #region INT

        /// <summary>
        /// Gets a int value from the json configuration.
        /// </summary>
        /// <param name="scope">The scope defines what sub configuration is queried (user, system or apps)</param>
        /// <param name="section">SiE section type that refers to a certain node in the configuration file.</param>
        /// <param name="key">The key that defines, which value will be queried. Does not include the version or the section path</param>
        /// <param name="defaultValue">The default value, that will be used if the key is not existing in the given section.</param>
        /// <param name="useCache">is only used for the registry fallback.</param>
        /// <returns></returns>
        public int GetConfigInt(SiEConfigScope scope, SiEConfigSection section, string key, int defaultValue, bool useCache = true)
        {
            return GetConfigInt(scope, section, string.Empty, key, defaultValue, useCache);
        }

        /// <summary>
        /// Gets a int value from the json configuration.
        /// </summary>
        /// <param name="scope">The scope defines what sub configuration is queried (user, system or apps)</param>
        /// <param name="section">SiE section type that refers to a certain node in the configuration file.</param>
        /// <param name="subPath">additional sublayers to go down in the configuration file node</param>
        /// <param name="key">The key that defines, which value will be queried. Does not include the version or the section path</param>
        /// <param name="defaultValue">The default value, that will be used if the key is not existing in the given section.</param>
        /// <param name="useCache">is only used for the registry fallback.</param>
        /// <returns></returns>
        public int GetConfigInt(SiEConfigScope scope, SiEConfigSection section, string subPath, string key, int defaultValue, bool useCache = true, bool isVersionSpecific = false)
        {
            string resultString = null;
            SiEConfigScope realScope = isVersionSpecific ? SiEConfigScope.Version : scope;
            // JSON is always read first, even for excluded keys, whose result is then ignored in
            // favour of the registry. Int and string paths always use the default version depth of
            // two and never a Beta level.
            resultString = SiCJsonConfigHelper.Instance.GetConfigValue($"{GetFullRegistryPath(section, subPath, isVersionSpecific)}/{key}", realScope);

            int result = 0;
            if (resultString != null && !_excludedKeys.Contains(key))
            {
                // A stored value that int.TryParse rejects leaves 0, not defaultValue, because
                // TryParse writes 0 on failure.
                int.TryParse(resultString, out result);
            }
            else
            {
                // Unlike GetConfigBool, the registry read here is never redirected to the common
                // path; the result is written back to JSON, excluded keys included.
                result = SiCRegistryHelper.GetConfigInt(ConvertConfigScopeToRegistryScope(realScope), GetFullRegistryPath(section, subPath, isVersionSpecific), key, defaultValue, useCache, false);
                SiCJsonConfigHelper.Instance.SetConfigValue($"{GetFullRegistryPath(section, subPath, isVersionSpecific)}/{key}", result.ToString(), realScope);
            }
            return result;
        }

        /// <summary>
        /// sets a int value to the configuration file.
        /// </summary>
        /// <param name="scope">The scope defines what sub configuration is to set (user, system or apps)</param>
        public void SetConfigInt(SiEConfigScope scope, SiEConfigSection section, string key, int value)
        {
            SetConfigInt(scope, section, string.Empty, key, value);
        }

        /// <summary>
        /// sets a int value to the configuration file.
        /// </summary>
        /// <param name="scope">The scope defines what sub configuration is to set (user, system or apps)</param>
        public void SetConfigInt(SiEConfigScope scope, SiEConfigSection section, string subPath, string key, int value, bool isVersionSpecific = false)
        {
            // Every key, excluded ones included, is written to JSON here; there is no registry
            // branch as in SetConfigBool.
            SiEConfigScope realScope = isVersionSpecific ? SiEConfigScope.Version : scope;
            SiCJsonConfigHelper.Instance.SetConfigValue($"{GetFullRegistryPath(section, subPath, isVersionSpecific)}/{key}", value.ToString(), realScope);
        }

        #endregion

        #region STRING
        /// <summary>
        /// Gets a string value from the json configuration.
        /// </summary>
        /// <param name="scope">The scope defines what sub configuration is queried (user, system or apps)</param>
        /// <param name="section">SiE section type that refers to a certain node in the configuration file.</param>
        /// <param name="key">The key that defines, which value will be queried. Does not include the version or the section path</param>
        /// <param name="defaultValue">The default value, that will be used if the key is not existing in the given section.</param>
        /// <param name="useCache">is only used for the registry fallback.</param>
        /// <returns></returns>
        public string GetConfigString(SiEConfigScope scope, SiEConfigSection section, string key, string defaultValue, bool useCache = true)
        {
            return GetConfigString(scope, section, string.Empty, key, defaultValue, useCache);
        }

        /// <summary>
        /// Gets a string value from the json configuration.
        /// </summary>
        /// <param name="scope">The scope defines what sub configuration is queried (user, system or apps)</param>
        /// <param name="section">SiE section type that refers to a certain node in the configuration file.</param>
        /// <param name="subPath">additional sublayers to go down in the configuration file node</param>
        /// <param name="key">The key that defines, which value will be queried. Does not include the version or the section path</param>
        /// <param name="defaultValue">The default value, that will be used if the key is not existing in the given section.</param>
        /// <param name="useCache">is only used for the registry fallback.</param>
        /// <returns></returns>
        public string GetConfigString(SiEConfigScope scope, SiEConfigSection section, string subPath, string key, string defaultValue, bool useCache = true, bool isVersionSpecific = false)
        {
            string resultString;
            SiEConfigScope realScope = isVersionSpecific ? SiEConfigScope.Version : scope;
            // Same read order as GetConfigInt: JSON first, then the registry when the value is
            // missing or the key is excluded.
            resultString = SiCJsonConfigHelper.Instance.GetConfigValue($"{GetFullRegistryPath(section, subPath, isVersionSpecific)}/{key}", realScope);
            if (resultString == null || _excludedKeys.Contains(key))
            {
                // Whatever the registry helper returns, its default included, is written to JSON
                // so later reads are served from there.
                resultString = SiCRegistryHelper.GetConfigString(ConvertConfigScopeToRegistryScope(realScope), GetFullRegistryPath(section, subPath, isVersionSpecific), key, defaultValue, useCache, false);
                SiCJsonConfigHelper.Instance.SetConfigValue($"{GetFullRegistryPath(section, subPath, isVersionSpecific)}/{key}", resultString, realScope);
            }
            return resultString;
        }

        /// <summary>
        /// sets a string value to the configuration file.
        /// </summary>
        /// <param name="scope">The scope defines what sub configuration is to set (user, system or apps)</param>
        public void SetConfigString(SiEConfigScope scope, SiEConfigSection section, string key, string value)
        {
            SetConfigString(scope, section, string.Empty, key, value);
        }

        /// <summary>
        /// sets a string value to the configuration file.
        /// </summary>
        /// <param name="scope">The scope defines what sub configuration is to set (user, system or apps)</param>
        public void SetConfigString(SiEConfigScope scope, SiEConfigSection section, string subPath, string key, string value, bool isVersionSpecific = false)
        {
            SiEConfigScope realScope = isVersionSpecific ? SiEConfigScope.Version : scope;
            // Always written to JSON, with the same path and scope rules as GetConfigString, so
            // the value is read back from where it was stored.
            SiCJsonConfigHelper.Instance.SetConfigValue($"{GetFullRegistryPath(section, subPath, isVersionSpecific)}/{key}", value, realScope);
        }

        #endregion
        public void CleanConfigurationSection(SiEConfigScope scope, SiEConfigSection section)
        {
            // The path never includes a version level, and the registry is left untouched.
            SiCJsonConfigHelper.Instance.DeleteConfigSection($"{GetFullRegistryPath(section, string.Empty, false)}", scope);
        }

        //This function is here to avoid to often typing of this statement. The layer for the version specific settings will be added here.
        private string GetFullRegistryPath(SiEConfigSection section, string subPath, bool isVersionSpecific = false, int versionDepth = 2, bool useBetaSubfolder = false)
        {
            //2 = cerec, 2017
            //3 = cerec, 2017, 123
            //4 = cerec, 2017, 123 somethingMore
            string resultPath;

            string configPath = TranslateSectionToPath(section);
            // Without a version level, subPath is appended after a '/'; null and empty both mean
            // no sub path.
            if (subPath != null && subPath != string.Empty)
            {
                resultPath = configPath + "/" + subPath;
            }
            else
            {
                resultPath = configPath;
            }

            // Both conditions are needed; a version-specific request while
            // UseVersionSpecificSettings is false keeps the plain path.
            if (isVersionSpecific && UseVersionSpecificSettings)
            {
                // Version must not be null here; the version level needs at least two parts, so a
                // one-part version keeps the plain path.
                string[] versionParts = Version.Split('.');

                if (versionParts != null && versionParts.Length >= 2 && versionParts[0] != null && versionParts[1] != null)
                {
                    string subPathAppendix;
                    // With Beta, that level sits between the version levels and subPath, for
                    // example 'UI/MainWindow/19.1/Beta/X'.
                    if (IsBeta & useBetaSubfolder)
                    {
                        subPathAppendix = $"Beta/{subPath}";
                    }
                    else
                    {
                        subPathAppendix = subPath;
                    }

                    // When Version has too few parts, the requested depth falls back to two parts:
                    // depth 4 with '19.1.2' gives 'UI/MainWindow/19.1/X'. Any depth above 4 acts
                    // like 4.
                    if (versionDepth == 3 && versionParts.Length >= 3)
                    {
                        resultPath = $"{configPath}/{versionParts[0]}.{versionParts[1]}/{versionParts[2]}/{subPathAppendix ?? string.Empty}";
                    }
                    else if (versionDepth >= 4 && versionParts.Length >= 4)
                    {
                        resultPath = $"{configPath}/{versionParts[0]}.{versionParts[1]}/{versionParts[2]}/{versionParts[3]}/{subPathAppendix ?? string.Empty}";
                    }
                    else
                    {
                        resultPath = configPath + $"/{versionParts[0]}.{versionParts[1]}/{subPathAppendix ?? string.Empty}";
                    }
                }
            }

            return resultPath;
        }

        #region ConfigurationFileHandling
        /// <summary>
        /// Loads the three configuration files into the memory. This is designed to read the content only once and not for every key/value query.
        /// A SaveConfiguration() can be called to persist the changes.
        /// Committing them in the SaveConfiguration() is one option to reduce writes to the file system, since this file write operations are expensive and in most cases the same on & off toggle actions are performed.
        /// It is only save the third layer (apps) as the first two layers will rarely ever change. It is also a security step, since the lower level can be better protected against unintended overwrites.
        /// </summary>
        /// <param name="isUserSpecific">While in most cases the files are loaded from the default path (common aka system specific settings), is it important for some tests to read/write user specific settings. This should normally not happen in the application.</param>
        public void ReadJsonConfigurations(bool isUserSpecific = false)
        {
            // Loads every scope into memory once; later reads and writes work on that copy until
            // WriteJsonConfigurations or Deinitialize persists it.
            SiCJsonConfigHelper.Instance.InitJsonConfiguration(isUserSpecific);
        }

        /// <summary>
        /// calling this function will return false if there are no changes. This case is checked separately, so the apps are able to handle this case.
        /// </summary>
        public bool WriteJsonConfigurations()
        {
            // Persists through the helper's Deinitialize, the same call that Deinitialize makes.
            return SiCJsonConfigHelper.Instance.Deinitialize();
        }

        #endregion
        public string GetMiniDumpsDirectory()
        {
            return MiniDumpsDirectory;
        }

        #region ApplicationSettings

        /// <summary>
        /// Reads Application settings from the language.cfg. THIS IS THE ONLY VALUE, Wich is needed within the language.cfg folder. culture, configuration and region are in the json configurations.
        /// There is a compatibility to read them from the app.config.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetSetting(string name)
        {
            // Chooses the JSON scope by name. For a missing value, or always for Configuration, it
            // falls back to the registry for the licence and to the .exe.config file for anything
            // else. It never returns null, because each fallback ends with a string.
            string settingValue;

            if (name == _registryKeyLicense)
            {
                // The licence is stored per version, so accepting it for one version does not
                // carry over to another.
                settingValue = SiCJsonConfigHelper.Instance.GetConfigValue($"{Version}/{name}", SiEConfigScope.Installation);
            }
            else if(name == _regionKey)
            {
                settingValue = SiCJsonConfigHelper.Instance.GetConfigValue(name, SiEConfigScope.System);
            }
            else
            {
                settingValue = SiCJsonConfigHelper.Instance.GetConfigValue(name, SiEConfigScope.App);
            }

            // Configuration always takes the fallback, replacing any JSON value; if the config
            // file lacks it, the result is an empty string.
            if (settingValue == null || name == "Configuration")
            {
                if (name == _registryKeyLicense)
                {
                    // Read license key from registry, where it was stored with the old installer.
                    settingValue =
                        (SiCRegistryHelper.GetConfigInt(
                            SiCRegistryHelper.SiERegistryScope.User,
                            GetFullRegistryPath(SiEConfigSection.MainWindow, string.Empty),
                            _registryKeyLicense, 0, true, false) > 0) ? bool.TrueString : bool.FalseString;

                    //For the new license, the culture and region must be set the first time to the device settings. 
                    //If the license was accepted the first time, the settings need to set the first time. 
                    //The buttons will be initially depressed, which triggers the settings. If the same value is set again, the setting will not be set.
                    //Since there is no event on that, we will set them here.
                    if (settingValue.ToUpper() == bool.TrueString.ToUpper())
                    {
                        // Only when the registry says accepted: an empty region gets a fixed code
                        // and an empty culture gets en-US, both written to JSON. The registry
                        // result itself is not written back, so the registry is read again on
                        // every call while JSON has no licence value.
                        if (string.IsNullOrWhiteSpace(Instance.GetRegion()))
                        {
                            Instance.SetRegion(276);
                        }
                        if (string.IsNullOrWhiteSpace(GetCulture()))
                        {
                            Instance.SetCulture("en-US");
                        }
                    }
                }
                else
                {
                    // Initialize empty value of requested setting
                    settingValue = string.Empty;

                    // Registry key that stores language settings
                    string productString = TranslateProductTypeToString(Product);

                    // The .exe.config is looked for in the application base folder and named after
                    // the product's app name from dictProductTypeToName.
                    string configPath = AppDomain.CurrentDomain.BaseDirectory + "\\" + TranslateProductTypeToAppName(Product) + ".exe.config";
                    if (!string.IsNullOrEmpty(name))
                    {
                        // Any failure, such as a missing file or malformed XML, is swallowed and
                        // the result stays an empty string.
                        try
                        {
                            XmlDocument xml = new XmlDocument();
                            // With no XmlResolver, the loader does not fetch external DTDs or
                            // entities.
                            xml.XmlResolver = null;
                            xml.Load(configPath);
                            // Selects the value of the named setting inside the product's
                            // applicationSettings section, whose element name is the product
                            // string followed by .Properties.Settings.
                            string xpath = "/configuration/applicationSettings/{{ApplicationName}}.Properties.Settings/setting[@name='{{SettingName}}']/value"
                                .Replace("{{ApplicationName}}", productString)
                                .Replace("{{SettingName}}", name);

                            XmlNode xelemSetting = xml.SelectSingleNode(xpath);
                            if (xelemSetting != null)
                            {
                                settingValue = xelemSetting.InnerText;
                                // A value found in the config file is copied into the App scope,
                                // so later reads of that name are served from JSON; Configuration
                                // is the exception and always comes back here.
                                SetAppSettingsTag(name, settingValue);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                }
               
            }
            return settingValue;
        }

        #region Culture

        /// <summary>
        /// Picks the culture from the culture-named subfolders next to the assembly. It returns the
        /// OS culture if its folder exists, else the first specific culture of the same language,
        /// else null. For OS 'de-AT' with folders 'de-DE' and 'fr-FR', it returns 'de-DE'.
        /// </summary>
        private CultureInfo GetCorrectCulture(string osCultureString)
        {
            string executingAssemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            var languageResources = new List<CultureInfo>();

            var osCulture = new CultureInfo(osCultureString);
            if (executingAssemblyDirectory == null)
            {
                return null;
            }

            // Look at the folders that has a separate set of resources for the given locals
            foreach (string dir in Directory.GetDirectories(executingAssemblyDirectory))
            {
                // A folder counts only when its name matches a known culture name, ignoring case;
                // other folders are skipped.
                string directoryName = Path.GetFileName(dir);
                CultureInfo cultureFromFolder = CultureInfo.GetCultures(CultureTypes.AllCultures)
                  .FirstOrDefault(culture => string.Equals(culture.Name, directoryName, StringComparison.CurrentCultureIgnoreCase));

                if (cultureFromFolder != null)
                {
                    // Found a specific resources for the local, return it
                    if (directoryName.Equals(osCultureString))
                    {
                        // An exact, case-sensitive match with the OS name returns at once, whether
                        // the folder culture is neutral or specific.
                        return cultureFromFolder;
                    }

                    if (!cultureFromFolder.IsNeutralCulture)
                    {
                        // Neutral cultures such as 'de' are left out of the fallback list, so a
                        // fallback result is always region-specific.
                        languageResources.Add(cultureFromFolder);
                    }
                }
            }

            // No specific resources for the chosen locale, use a culture of the same language
            // by querying the folder-name list
            CultureInfo languageCultureInfo = languageResources.Where(culture => culture.TwoLetterISOLanguageName.Equals(osCulture.TwoLetterISOLanguageName)).FirstOrDefault();
            // First match in folder order, so with several same-language folders the result
            // follows the order Directory.GetDirectories returns.
            return languageCultureInfo;
        }

        /// <summary>
        /// Registers resource dictionaries named from the product string with every GUI part
        /// removed: 'AbcGUI' gives 'AbcResources' and 'AbcCoreResources', plus the Sys and common
        /// sets. It reads Instance.Product, so the product must be set first.
        /// </summary>
        private static void LoadLanguageResources()
        {
            string productString = Instance.TranslateProductTypeToString(Instance.Product).Replace("GUI", "");

            SiCLanguageManager.AddResourceDictionary($"{productString}Resources", $"{productString}Resources");
            SiCLanguageManager.AddResourceDictionary($"{productString}Resources", $"{productString}CoreResources");

            SiCLanguageManager.AddResourceDictionary($"SiCommonResources", $"SiCommonResources");
            SiCLanguageManager.AddResourceDictionary($"SiCommonResources", $"SiCommonCoreResources");

            SiCLanguageManager.AddResourceDictionary($"{productString}SysResources", $"{productString}SysResources");
            SiCLanguageManager.AddResourceDictionary($"{productString}SysResources", $"{productString}SysCoreResources");

            SiCLanguageManager.AddResourceDictionary($"SiCommonSysResources", $"SiCommonSysResources");
            SiCLanguageManager.AddResourceDictionary($"SiCommonSysResources", $"SiCommonSysCoreResources");
        }

        /// <summary>
        /// Switches the stored culture to the best OS match only while the licence is not accepted;
        /// once it is accepted, the stored culture is kept even if the OS culture changes.
        /// </summary>
        public void InitStartupCulture()
        {
            var osCultureString = CultureInfo.CurrentCulture.Name;

            string currentCulture = GetCulture();

            // Set initial loca culture language if not done before or not equals the culture of the os.
            bool resetCulture = !osCultureString.Equals(currentCulture, StringComparison.InvariantCultureIgnoreCase);

            // resetCulture compares names ignoring case, so 'en-us' and 'en-US' count as equal; an
            // empty stored culture always differs.
            bool licenseAgreementAccepted = GetLicenseAgreementAccepted();

            //in dev version, we will accept, if the license is accepted in the user settings
            if (!licenseAgreementAccepted && IsDevVersion && resetCulture)
            {
                // With a default of true, a missing User value counts as accepted; since this is
                // the licence key, GetConfigBool does not write the fallback result to JSON.
                licenseAgreementAccepted = GetConfigBool(SiEConfigScope.User, SiEConfigSection.MainWindow, _registryKeyLicense, true, true);
            }
            //If license agreement was never accepted before, try to set language according to OS settings (but only if resources for it exist)

            if (!licenseAgreementAccepted && resetCulture)
            {
                // When no resource folder fits, nothing changes and the stored culture stays as it
                // was.
                CultureInfo osCulture = GetCorrectCulture(osCultureString);

                if (osCulture != null)
                {
                    SetCulture(osCulture.Name);
                }
            }
        }

        /// <summary>
        /// Stores the culture in the App scope and makes it current in the language manager; null
        /// or empty is rejected with false.
        /// </summary>
        public bool SetCulture(string culture)
        {
            if (string.IsNullOrEmpty(culture)) { return false; }

            if (!SetAppSettingsTag("Culture", culture))
            {
                return false;
            }

            CultureInfo ci = new CultureInfo(culture);
            SiCLanguageManager.CurrentCulture = ci;

            return true;
        }

        /// <summary>
        /// Read through GetSetting, so a missing JSON value falls back to the .exe.config Culture
        /// setting, or to an empty string when that is missing too.
        /// </summary>
        public string GetCulture()
        {
            return GetSetting("Culture");
        }

        /// <summary>
        /// An empty Configuration setting is reported as Beta, which matches InitInstance treating
        /// it as beta; a release state passed to InitInstance is used in its place.
        /// </summary>
        public string GetReleaseState()
        {
            string configuration = _releaseState ?? GetSetting("Configuration");
            if (string.IsNullOrWhiteSpace(configuration))
            {
                return "Beta";
            }

            return configuration;
        }

        #endregion

        /// <summary>
        /// Writes to the scope and key layout that GetSetting reads from: the licence under the
        /// version in Installation, the region in System, everything else in App. It always returns
        /// true.
        /// </summary>
        private bool SetAppSettingsTag(string settingsName, string value)
        {
            if (settingsName == _registryKeyLicense)
            {
                SiCJsonConfigHelper.Instance.SetConfigValue($"{Version}/{settingsName}", value, SiEConfigScope.Installation);
            }else if(settingsName == _regionKey)
            {
                SiCJsonConfigHelper.Instance.SetConfigValue(settingsName, value, SiEConfigScope.System);
            }
            else
            {
                SiCJsonConfigHelper.Instance.SetConfigValue(settingsName, value, SiEConfigScope.App);
            }

            return true;
        }

        #region Region

        /// <summary>
        /// Stores the region code as its decimal string in the System scope.
        /// </summary>
        public bool SetRegion(int region)
        {
            if (!SetAppSettingsTag(_regionKey, region.ToString()))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Goes through GetSetting, so a missing value may be taken from the .exe.config Region
        /// setting.
        /// </summary>
        public string GetRegion()
        {
            return GetSetting("Region");
        }
        #endregion

        #region License Agreement

        /// <summary>
        /// When IsPrepCheck is true, no stored value is read and the licence counts as accepted.
        /// Otherwise only the text 'true' in any letter case counts, and GetSetting's registry
        /// fallback may set a default region and culture as a side effect.
        /// </summary>
        public bool GetLicenseAgreementAccepted()
        {
            if (IsPrepCheck)
            {
                return true;
            }
            string licenseAccepted = GetSetting(_registryKeyLicense);
            return licenseAccepted != null && licenseAccepted.ToLower() == bool.TrueString.ToLower();
        }

        /// <summary>
        /// Stored per version in the Installation scope as the text 'True' or 'False'.
        /// </summary>
        public bool SetLicenseAgreementAccepted(bool accepted)
        {
            if (!SetAppSettingsTag(_registryKeyLicense, accepted.ToString()))
            {
                return false;
            }

            return true;
        }
        #endregion

        #endregion

        /// <summary>
        /// Only System maps to the registry's system scope; User and every other scope, including
        /// Version, App and Installation, map to the user scope.
        /// </summary>
        private SiCRegistryHelper.SiERegistryScope ConvertConfigScopeToRegistryScope(SiEConfigScope scope)
        {
            switch (scope)
            {
                case SiEConfigScope.System:
                    {
                        return SiCRegistryHelper.SiERegistryScope.System;
                    }
                case SiEConfigScope.User:
                    {
                        return SiCRegistryHelper.SiERegistryScope.User;
                    }
                default:
                    {
                        return SiCRegistryHelper.SiERegistryScope.User;
                    }
            }
        }

        /// <summary>
        /// A section missing from DictSectionToPath uses its enum name as a single path level.
        /// </summary>
        public string TranslateSectionToPath(SiEConfigSection section)
        {
            if (DictSectionToPath.ContainsKey(section))
            {
                return DictSectionToPath[section];
            }

            return section.ToString();
        }

        /// <summary>
        /// A null or unknown identifier comes back unchanged.
        /// </summary>
        private string TranslateProductTypeToString(string productType)
        {
            if (productType != null && dictProductTypeToString.ContainsKey(productType))
            {
                return dictProductTypeToString[productType];
            }

            return productType;
        }

        private string TranslateProductTypeToAppName(string productType)
        {
            if (productType != null && dictProductTypeToName.ContainsKey(productType))
            {
                return dictProductTypeToName[productType];
            }

            return productType;
        }

        /// <summary>
        /// Builds the launcher file name from the app name by dropping Win10 and spaces and adding
        /// SW.exe, so 'Abc DefWin10' gives 'AbcDefSW.exe'; InitInstance's normalisation turns that
        /// name back into 'ABCDEF'. An unknown identifier comes back unchanged.
        /// </summary>
        public string TranslateProductTypeToLauncherName(string productType)
        {
            string translatedProductType = productType;
            if (productType != null && dictProductTypeToName.ContainsKey(productType))
            {
                translatedProductType = dictProductTypeToName[productType].Replace("Win10", "").Replace(" ", "") + "SW.exe";
            }

            return translatedProductType;
        }


        #region Version Specific settings handling
        
        /// <summary>
        /// True only for a folder whose name holds a three-part version older than currentVersion
        /// and that contains either a Parameters folder or a GUI folder with the GUI JSON file. Any
        /// other folder, including the current version's own, gives false.
        /// </summary>
        private bool IsDirectoryForOlderVersion(string directory, string currentVersion)
        {
            if (string.IsNullOrEmpty(directory))
            {
                return false;
            }

            string directoryName = Path.GetFileName(directory);
            // Checks that the folder name is exactly an x.y.z pattern; the equality test skips the
            // running version's own folder.
            if (Regex.IsMatch(directoryName, @"^\d+\.\d+\.\d+$") && directoryName != currentVersion)
            {
                // Both names must split into exactly three numbers for the comparison below to
                // apply.
                int[] olderVersionNumbers = Array.ConvertAll(directoryName.Split('.'), int.Parse);
                int[] currentVersionNumbers = Array.ConvertAll(currentVersion.Split('.'), int.Parse);
                // Compares major, then minor, then patch as numbers, so '19.2.0' counts as older
                // than '19.10.0' although it sorts higher as text.
                if (olderVersionNumbers.Length == 3 &&
                    currentVersionNumbers.Length == 3 &&
                    (olderVersionNumbers[0] < currentVersionNumbers[0] ||
                     (olderVersionNumbers[0] == currentVersionNumbers[0] && olderVersionNumbers[1] < currentVersionNumbers[1]) ||
                     (olderVersionNumbers[0] == currentVersionNumbers[0] && olderVersionNumbers[1] == currentVersionNumbers[1] && olderVersionNumbers[2] < currentVersionNumbers[2])))
                {
                    // Keyed by folder name, so the lookups below are case-sensitive.
                    Dictionary<string, string> subDirsDict = Directory.GetDirectories(directory).ToDictionary(path => Path.GetFileName(path), path => path);

                    // A Parameters folder alone is enough, even an empty one.
                    if (subDirsDict.ContainsKey(_parametersFolderName))
                    {
                        return true;
                    }

                    if (subDirsDict.ContainsKey(_guiFolderName))
                    {
                        // Without Parameters, the GUI folder counts only if it holds the GUI JSON
                        // file.
                        return Directory.GetFiles(subDirsDict[_guiFolderName], _guiJSONFileName).FirstOrDefault() != null;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// convert the version to a 3 digit version number: e.g. 18.2 => 18.2.0
        /// </summary>
        private string GetThreeDigitVersion(string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                return null;
            }

            List<string> digits = version.Split('.').ToList();
            while (digits.Count < 3)
            {
                digits.Add("0");
            }

            return $"{digits[0]}.{digits[1]}.{digits[2]}";
        }

        /// <summary>
        /// Returns the folder names of qualifying older versions, each prefixed with the registry
        /// product key and a space.
        /// </summary>
        public List<string> GetOlderVersionsList()
        {
            List<string> olderVersions = new List<string>();
            // Padded so that IsDirectoryForOlderVersion, which needs exactly three parts on both
            // sides, can compare a two-part Version.
            string currentVersion = GetThreeDigitVersion(Version);

            // Lists the direct subfolders of the JSON configuration root, which the Company setter
            // must have set and which must exist.
            olderVersions = Directory.GetDirectories(SiCJsonConfigHelper.Instance.ConfigurationFilePath)
                .Where(directory => IsDirectoryForOlderVersion(directory, currentVersion))
                .Select(directory => Path.GetFileName(directory)).ToList();

            // Prepend product name to version number, e. g. "CEREC 18.1.0"
            string productName = SiCRegistryHelper.ProductKey;
            // Without a registry product key, bare version names are returned.
            if (productName != null)
            {
                for (int i = 0; i < olderVersions.Count; i++)
                {
                    olderVersions[i] = productName + " " + olderVersions[i];
                }
            }

            return olderVersions;
        }

        /// <summary>
        /// Takes the first x.y.z in the string and joins it below the JSON root, optionally with a
        /// last folder. 'Abc 18.1.0' with 'Parameters' gives '&lt;root&gt;\18.1.0\Parameters', so
        /// entries from GetOlderVersionsList work as input. A string without a three-part version
        /// gives null.
        /// </summary>
        private string CreatePathForVersion(string version, string lastDirectoryName = null)
        {
            //remove build details or additional (starting)numbers in case the deprecated version number incrementation is used.
            string regexVersion = Regex.Match(version, @"\d+\.\d+\.\d+").Value;
            if (!string.IsNullOrEmpty(regexVersion))
            {
                if (string.IsNullOrEmpty(lastDirectoryName))
                {
                    return Path.Combine(SiCJsonConfigHelper.Instance.ConfigurationFilePath, regexVersion);
                }
                else
                {
                    return Path.Combine(SiCJsonConfigHelper.Instance.ConfigurationFilePath, regexVersion, lastDirectoryName);
                }
            }
            return null;
        }

        /// <summary>
        /// Copies an older version's Parameters tree and GUI JSON file into the current version's
        /// folders, then reloads the Version scope. Files already present in the current version
        /// are overwritten.
        /// </summary>
        public void CopyOldVersionParameter(string oldVersion)
        {
            string oldParametersPath = CreatePathForVersion(oldVersion, _parametersFolderName);
            string threeDigitVersion = GetThreeDigitVersion(Version);
            // The current version is padded to three parts first, because CreatePathForVersion
            // needs an x.y.z pattern; '18.2' becomes '18.2.0'.
            string newParametersPath = CreatePathForVersion(threeDigitVersion, _parametersFolderName);
            if (oldParametersPath != null && Directory.Exists(oldParametersPath) && newParametersPath != null)
            {
                if (!Directory.Exists(newParametersPath))
                {
                    Directory.CreateDirectory(newParametersPath);
                }

                // Recreates every subfolder first so the File.Copy calls below have a target
                // folder; each path is mapped by replacing the old root prefix with the new one.
                foreach (string dirPath in Directory.GetDirectories(oldParametersPath, "*", System.IO.SearchOption.AllDirectories))
                    Directory.CreateDirectory(dirPath.Replace(oldParametersPath, newParametersPath));

                // Copies files at every depth, replacing existing ones.
                foreach (string newPath in Directory.GetFiles(oldParametersPath, "*.*", System.IO.SearchOption.AllDirectories))
                    File.Copy(newPath, newPath.Replace(oldParametersPath, newParametersPath), true);
            }
            string oldGuiDir = CreatePathForVersion(oldVersion);
            // Only a GUI folder directly below the old version folder is considered, and the old
            // version folder must exist.
            string originalGuiFile = Directory.GetDirectories(oldGuiDir).FirstOrDefault(directory => Path.GetFileName(directory) == _guiFolderName);
            if (originalGuiFile != null)
            {
                string oldGuiFile = Directory.GetFiles(originalGuiFile, _guiJSONFileName).FirstOrDefault();
                if (oldGuiFile != null)
                {
                    string newGuiDir = CreatePathForVersion(threeDigitVersion);
                    // Creates the target GUI folder if needed; only the single GUI JSON file is
                    // copied, not other files in that folder.
                    Directory.CreateDirectory(originalGuiFile.Replace(oldGuiDir, newGuiDir));
                    File.Copy(oldGuiFile, oldGuiFile.Replace(oldGuiDir, newGuiDir), true);

                    // Only the Version scope is reloaded from disk, and only after a GUI file
                    // copy; copying Parameters alone triggers no reload.
                    SiCJsonConfigHelper.Instance.ReadJsonConfiguration(SiEConfigScope.Version);
                }
            }
        }

        #endregion //Version Specific settings handling
    }
}
