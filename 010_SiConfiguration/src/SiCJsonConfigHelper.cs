/*
 * Loads settings into one in-memory tree per scope from JSON files below ConfigurationFilePath,
 * serves reads and writes against those trees, and saves them back on shutdown.
 * InitJsonConfiguration must run before lookups, because GetConfigObject, GetConfigValue and
 * DeleteConfigSection find nothing for a scope that has no tree. Paths are slash-separated keys
 * such as "Window/Main/Width". They are walked through SiCConfigurationArray nodes down to a
 * SiCConfigurationValue leaf, and found leaves are cached by "scope/path". Lookups return and
 * cache references into the trees, so changing a value changes the tree that Deinitialize later
 * serializes. A file held by another process sets IsLocked, and Deinitialize then skips writing
 * entirely.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Windows.Documents;
using SiConfiguration.Consts;
using SiConfiguration.JsonConfiguration;
using FenraNo.Diagnostics;
using ExecutionContext = SiConfiguration.Consts.ExecutionContext;

namespace SiConfiguration
{
    /// <summary>
    /// Singleton class to handle configuration as a json file.
    /// </summary>
    public class SiCJsonConfigHelper
    {
        #region Members

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static SiCJsonConfigHelper _instance;

        /// <summary>
        /// Dictionary of all configuration scopes mapping to configuration files.
        /// </summary>
        private readonly Dictionary<SiEConfigScope, SiCConfigurationObject> jsonConfiguration = new Dictionary<SiEConfigScope, SiCConfigurationObject>();

        /// <summary>
        /// Cache of configuration values by scope and path.
        /// </summary>
        private readonly Dictionary<string, SiCConfigurationValue> configurationCache = new Dictionary<string, SiCConfigurationValue>();

        /// <summary>
        ///     Configuration file path member
        /// </summary>
        private string _configurationFilePath;

        /// <summary>
        /// Prefix for user specific scopes when no user is logged in.
        /// </summary>
        private static readonly string _globalPrefix = "global-";

        /// <summary>
        /// Scopes which needed to be loaded for a user
        /// </summary>
        private static readonly List<SiEConfigScope> _userSpecificScopes = new List<SiEConfigScope>
        {
            SiEConfigScope.User,
            SiEConfigScope.Version,
            SiEConfigScope.App

        };
        #endregion 

        #region Properties

        /// <summary>
        /// Singleton Property
        /// </summary>
        public static SiCJsonConfigHelper Instance
        {
            // Created on first access and reused for every later call.
            get { return _instance ?? (_instance = new SiCJsonConfigHelper()); }
        }

        /// <summary>
        /// Writes Configuration object back to Json file and releases it
        /// </summary>
        public bool Deinitialize()
        {
            // Any exception from a write is logged and turns into false, and scopes after the
            // failing one in the sequence below are not written.
            try
            {
                // IsLocked is set by GetScopeStream when another process holds a file, and nothing
                // in this class resets it, so once set no scope is saved here.
                if (!IsLocked)
                {
                    // Each write looks up the scope's tree with the indexer, so a scope that was
                    // never read raises KeyNotFoundException, which is logged below.
                    WriteJsonConfiguration(SiEConfigScope.User);
                    WriteJsonConfiguration(SiEConfigScope.System);
                    WriteJsonConfiguration(SiEConfigScope.App);
                    WriteJsonConfiguration(SiEConfigScope.Version);
                    WriteJsonConfiguration(SiEConfigScope.Installation);
                    GC.Collect(0);
                    return true;
                }
            }
            catch (Exception)
            {
                SiCLogger.Error("Error while writing configuration files.");
            }

            // Reached when the files are locked or a write failed.
            return false;
        }

        /// <summary>
        /// Base path of the configuration files.
        /// Setter needed for Unittest purposes
        /// </summary>
        public string ConfigurationFilePath
        {
            get { return _configurationFilePath; }
            set { _configurationFilePath = value; }
        }

        /// <summary>
        /// Getter for locked Files
        /// </summary>
        public bool IsLocked { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the configuration file name for a given configuration scope.
        /// </summary>
        /// <param name="scope">the configuration scope.</param>
        /// <returns></returns>
        public string TranslateScopeToConfigFileName(SiEConfigScope scope)
        {

            // Only User, Version and App get a user prefix; System and Installation names never
            // depend on who is logged in.
            string fileName = null;
            string userPrefix = string.Empty;

            if (scope == SiEConfigScope.Version || scope == SiEConfigScope.App)
            {
                var version = SiCConfigurationManagerBase.Instance.Version.Split('.');
                // With a logged user "abc" the prefix becomes "abc-", giving
                // "2.5.1\GUI\abc-config.Version.ui.json".
                userPrefix = SiCConfigurationManagerBase.Instance.LoggedUserUUID != null ? $"{SiCConfigurationManagerBase.Instance.LoggedUserUUID}-" : _globalPrefix;
                fileName = $"{version[0]}.{version[1]}.{version[2]}\\GUI\\{userPrefix}config.{scope}.ui.json";
            }
            else if (scope == SiEConfigScope.Installation)
            {
                var version = SiCConfigurationManagerBase.Instance.Version.Split('.');
                // The changeset value goes into the file name, so each changeset reads and writes
                // its own Installation file.
                var changeset = PlasticSCM.GetChangeset();
                fileName = $"{version[0]}.{version[1]}.{version[2]}\\GUI\\config.{changeset}.{scope}.ui.json";
            }
            else
            {
                // Version and App were handled above, so in this branch the list check matters for
                // User. For example, User with user "abc" gives
                // "Common\GUI\abc-config.User.ui.json", and System gives
                // "Common\GUI\config.System.ui.json".
                if (SiCConfigurationManagerBase.Instance.LoggedUserUUID != null && _userSpecificScopes.Contains(scope))
                {
                    userPrefix = $"{SiCConfigurationManagerBase.Instance.LoggedUserUUID}-";
                }
                else if (_userSpecificScopes.Contains(scope))
                {
                    userPrefix = _globalPrefix;
                }

                fileName = $"Common\\GUI\\{userPrefix}config.{scope}.ui.json";
            }

            return fileName;
        }

        /// <summary>
        /// Initializes the JSON configuration files.
        /// </summary>
        /// <exception cref="IOException"></exception>
        /// <exception cref="UnauthorizedAccessException"></exception>
        public void InitJsonConfiguration(bool isUserSpecific = false)
        { 
            // An IOException or UnauthorizedAccessException is logged and swallowed, so the scopes
            // after the failing one stay unread and have no tree.
            try
            {
                // Passing true reloads only the scopes whose file names depend on the logged user,
                // for example after the user changes, and keeps the System and Installation trees
                // already loaded.
                if (!isUserSpecific)
                {
                    ReadJsonConfiguration(SiEConfigScope.System);
                    ReadJsonConfiguration(SiEConfigScope.Installation);

                }

                ReadJsonConfiguration(SiEConfigScope.User);
                ReadJsonConfiguration(SiEConfigScope.App);
                ReadJsonConfiguration(SiEConfigScope.Version);

            }
            catch (IOException)
            {
                SiCLogger.Error("Could not read configuration files.");
            }
            catch (UnauthorizedAccessException)
            {
                SiCLogger.Error("Configuration file path is not allowed to access. Please assure correct permission.");
            }
        }

        /// <summary>
        /// Reads a configuration scope from their corriensponding JSON file.
        /// </summary>
        /// <param name="scope">the configuration scope.</param>
        public void ReadJsonConfiguration(SiEConfigScope scope)
        {
            // Opening also creates the directory and an empty file when they are missing, and may
            // set IsLocked.
            FileStream fileStream = GetScopeStream(scope);

            // Listing the derived node types lets the serializer rebuild arrays and values from
            // the polymorphic JSON instead of plain base objects.
            List<Type> knownTypes = new List<Type>
            {
                typeof (SiCConfigurationArray),
                typeof (SiCConfigurationValue)
            };

            var serializer = new DataContractJsonSerializer(typeof(SiCConfigurationObject), knownTypes);

            // Removing any earlier tree first keeps the Add calls below from throwing on a reload.
            if (jsonConfiguration.ContainsKey(scope))
            {
                jsonConfiguration.Remove(scope);
                foreach (var key in configurationCache.Keys.Where(x => x.StartsWith($"{scope}/")).ToArray())
                {
                    configurationCache.Remove(key);
                }
            }

            // An empty file, such as one just created by GetScopeStream, yields an empty root
            // array, the same as an unparseable file.
            if (fileStream.Length > 0)
            {
                try
                {
                    // Reading starts from the beginning of the stream.
                    fileStream.Position = 0;
                    var configurationObject =
                        (SiCConfigurationObject)serializer.ReadObject(fileStream);

                    jsonConfiguration.Add(scope, configurationObject);
                }
                catch (System.Runtime.Serialization.SerializationException)
                {
                    // A file that is not valid for this contract is replaced in memory by an empty
                    // root, so the next save overwrites its content.
                    SiCConfigurationObject configurationArray = new SiCConfigurationArray();
                    configurationArray.Key = "root";
                    jsonConfiguration.Add(scope, configurationArray);

                }
            }
            else
            {
                SiCConfigurationObject configurationArray = new SiCConfigurationArray();
                configurationArray.Key = "root";
                jsonConfiguration.Add(scope, configurationArray);
            }

            fileStream.Close();
        }

        /// <summary>
        /// Writes configuration scope back to its JSON file.
        /// </summary>
        /// <param name="scope">Configuration scope to write.</param>
        private void WriteJsonConfiguration(SiEConfigScope scope)
        {
            // The path is built the same way as in GetScopeStream so that both refer to the same
            // file.
            var fileName = $"{ConfigurationFilePath}\\{TranslateScopeToConfigFileName(scope)}";
            // Throws KeyNotFoundException when this scope was never read or created, which
            // Deinitialize catches.
            var configObject = jsonConfiguration[scope];
            // Opening and closing at once ensures the directory and file exist before they are
            // truncated and rewritten.
            var fileStream = GetScopeStream(scope);

            fileStream.Close();
            //Empty the file
            File.WriteAllText(fileName, string.Empty);

            // FileMode.Create truncates or creates the file, so the written JSON always replaces
            // the old content.
            fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write);

            try
            {
                List<Type> knownTypes = new List<Type>
                {
                    typeof (SiCConfigurationArray),
                    typeof (SiCConfigurationValue)
                };

                var serializer = new DataContractJsonSerializer(typeof(SiCConfigurationObject), knownTypes);

                serializer.WriteObject(fileStream, configObject);

                fileStream.Flush();
            }
            finally
            {
                fileStream.Dispose();
            }
            fileStream = null;

            //Need to call GC to release all open streams that no longer have references.
            GC.Collect();
        }

        /// <summary>
        /// Searches a config object for a setting key.
        /// </summary>
        /// <param name="path">The settings key.</param>
        /// <param name="scope">The key scope.</param>
        /// <returns></returns>
        public SiCConfigurationObject GetConfigObject(string path, SiEConfigScope scope = SiEConfigScope.User)
        {
            // Stays null when the scope has no tree or any part of the path is missing.
            SiCConfigurationObject schema = null;
            var keys = path.Split('/');

            if (jsonConfiguration.ContainsKey(scope))
            {
                SiCConfigurationObject jsonConfig = jsonConfiguration[scope];
                // An empty path returns the scope's root node; DeleteConfigSection relies on this
                // for top-level keys.
                if (string.IsNullOrEmpty(path))
                {
                    schema = jsonConfig;
                }
                else
                {
                    for (var i = 0; i < keys.Length; i++)
                    {
                        string element = keys[i];
                        // Every key but the last must name an array node, and the walk descends
                        // into it. Example: "a/b/c" descends into "a", then "b", then looks for
                        // "c".
                        if (i < keys.Length - 1)
                        {
                            //Search object only in sub objects
                            SiCConfigurationArray configArray = jsonConfig as SiCConfigurationArray;

                            // A value node has no children, so a path that continues past a value
                            // finds nothing.
                            if (configArray == null)
                            {
                                break;
                            }

                            // When several siblings share a key, the first one in the list is
                            // taken.
                            jsonConfig =
                                configArray.SubNodes.Where(x => x.Key == element).FirstOrDefault();

                            if (jsonConfig != null)
                            {
                                continue;
                            }

                            // A missing intermediate key ends the search with a null result.
                            break;
                        }

                        // The last key is matched among the current array's children and may name
                        // either a value or an array.
                        if (jsonConfig is SiCConfigurationArray)
                        {
                            SiCConfigurationArray configArray = jsonConfig as SiCConfigurationArray;

                            var configObj = jsonConfig is SiCConfigurationArray ? configArray.SubNodes.Where(x => x.Key == element).FirstOrDefault() : null;

                            if (configObj != null)
                            {
                                schema = configObj;
                            }
                        }
                    }
                }
            }

            return schema;
        }

        /// <summary>
        /// Creates a new config object.
        /// </summary>
        /// <param name="path">The path of the new subkey.</param>
        /// <param name="config">The new subkey as a <see cref="SiCConfigurationObject"/>.</param>
        /// <param name="scope">The configuration scope.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        private SiCConfigurationObject CreateNewConfigObject(string path, SiCConfigurationObject config, SiEConfigScope scope = SiEConfigScope.User)
        {
            SiCConfigurationObject returnActual = null;
            // Every key but the last names an array that is reused or created, and the last key
            // names the node passed in.
            var keys = path.Split('/');

            // A scope that was never loaded gets an empty root here, so setting a value always has
            // a tree to add to.
            if (!jsonConfiguration.ContainsKey(scope))
            {
                jsonConfiguration.Add(scope, new SiCConfigurationArray { Key = "root" });
            }

            SiCConfigurationArray schema = jsonConfiguration[scope] as SiCConfigurationArray;

            for (var i = 0; i < keys.Length; i++)
            {
                var element = keys[i];
                // The passed node is renamed to the last key and appended to the current array
                // without checking for an existing sibling of that name.
                if (i == keys.Length - 1)
                {
                    config.Key = element;
                    schema.SubNodes.Add(config);
                    returnActual = config;
                }
                else
                {
                    var configObj = schema.SubNodes.Where(x => x.Key == element)
                        .FirstOrDefault();

                    // A value cannot hold children, so a path that runs through an existing value
                    // is rejected.
                    if (configObj is SiCConfigurationValue)
                    {
                        throw new ArgumentException($"Trying to add subkey to key-value-pair. Path={path}, Scope={scope}. Problem in {element}.");
                    }

                    SiCConfigurationArray newSchema = configObj as SiCConfigurationArray;

                    // Missing intermediate arrays are created on the way down. Example:
                    // "Window/Main/Width" on an empty root creates "Window" and "Main", then
                    // appends "Width".
                    if (newSchema == null)
                    {
                        newSchema = new SiCConfigurationArray { Key = element };
                        schema.SubNodes.Add(newSchema);
                        schema = newSchema;
                    }
                    else
                    {
                        schema = newSchema;
                    }
                }
            }

            return returnActual;
        }

        /// <summary>
        /// Gets a configuration value from a given key and scope.
        /// </summary>
        /// <param name="path">The key.</param>
        /// <param name="scope">The configuration scope.</param>
        /// <returns></returns>
        public string GetConfigValue(string path, SiEConfigScope scope)
        {
            // Returns null when the path does not end at a value node, for example when it names
            // an array or a missing key.
            string value = null;
            // The cache key joins scope and path, such as "User/Window/Main/Width", so equal paths
            // in different scopes stay apart.
            if (configurationCache.ContainsKey($"{scope}/{path}"))
            {
                value = configurationCache[$"{scope}/{path}"].Value;
            }
            else
            {
                var jsonConfig = GetConfigObject(path, scope) as SiCConfigurationValue;

                // Only hits are cached, so a missing key is searched again on every call.
                if (jsonConfig != null)
                {
                    configurationCache.Add($"{scope}/{path}", jsonConfig);
                    value = jsonConfig.Value;
                }
            }

            return value;
        }

        /// <summary>
        /// Sets a value for a given key and scope.
        /// </summary>
        /// <param name="path">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="scope">Thec configuration scope.</param>
        public void SetConfigValue(string path, string value, SiEConfigScope scope)
        {
            // The cached entry is the node inside the tree, so updating it here also changes what
            // will be saved.
            if (configurationCache.ContainsKey($"{scope}/{path}"))
            {
                configurationCache[$"{scope}/{path}"].Value = value;
                return;
            }

            // An existing value node is updated in place and cached.
            var jsonConfig = GetConfigObject(path, scope) as SiCConfigurationValue;

            if (jsonConfig != null)
            {
                configurationCache.Add($"{scope}/{path}", jsonConfig);
                jsonConfig.Value = value;
            }
            else
            {
                // When no value exists, a new leaf is built from the last path segment, such as
                // "Width" from "Window/Main/Width", and inserted into the tree with any missing
                // parents.
                var keyValue = new SiCConfigurationValue();
                var elementName = path.Split('/')[path.Split('/').Length - 1];

                keyValue.Key = elementName;
                keyValue.Value = value;

                CreateNewConfigObject(path, keyValue, scope);
                configurationCache.Add($"{scope}/{path}", keyValue);
            }
        }

        /// <summary>
        /// Deletes a section by key.
        /// </summary>
        /// <param name="path">The key to the section.</param>
        /// <param name="scope">The configuration scope.</param>
        /// <returns></returns>
        public bool DeleteConfigSection(string path, SiEConfigScope scope)
        {
            bool success = false;
            string elementName;
            string parentPath;

            if (path.Contains("/"))
            {
                elementName = path.Substring(path.LastIndexOf('/') + 1);
                parentPath = path.Substring(0, path.LastIndexOf('/'));
            }
            else
            {
                elementName = path;
                parentPath = string.Empty;
            }

            // The parent is looked up as an array; "a/b/c" gives element "c" under parent "a/b",
            // and a plain "a" uses the root as parent.
            SiCConfigurationArray parent = GetConfigObject(parentPath, scope) as SiCConfigurationArray;

            if (parent != null)
            {
                // Only the first child with the matching key is removed; the result is false when
                // the parent is missing or no child was removed.
                success =
                    parent.SubNodes.Remove(parent.SubNodes.Where(
                        x => x.Key == elementName).FirstOrDefault());

            }

            //Remove all kvps from cache
            foreach (
                var key in configurationCache.Where(x => x.Key.StartsWith($"{scope}/{path}")).Select(x => x.Key).ToArray())
            {
                // Cached entries whose key starts with "scope/path" are dropped so later lookups
                // no longer return nodes cut from the tree.
                configurationCache.Remove(key);
            }

            return success;
        }

        /// <summary>
        /// Gets the required configuration scope  <see cref="FileStream"/>.
        /// </summary>
        /// <param name="scope">The configuration scope.</param>
        /// <returns></returns>
        private FileStream GetScopeStream(SiEConfigScope scope)
        {
            var fileName = $"{ConfigurationFilePath}\\{TranslateScopeToConfigFileName(scope)}";
            // Everything before the last backslash is the folder, created first so the FileStream
            // below can create the file.
            if (!Directory.Exists(fileName.Substring(0, fileName.LastIndexOf("\\"))))
            {
                Directory.CreateDirectory(fileName.Substring(0, fileName.LastIndexOf("\\")));
            }

            FileStream fileStream = null;

            //Check if another stream was already opened
            List<Process> lockingProcesses = new List<Process>();
            // The list of processes holding the file decides whether the file may be opened for
            // writing.
            lockingProcesses = SiCFileUtil.GetLockingProcessList(fileName);

            //Check if file is already open by another process
            if (lockingProcesses.Count > 0)
            {
                // Marks the files as locked for Deinitialize, which then saves nothing.
                IsLocked = true;
                Console.WriteLine($"{fileName} is in use by another process.");
                // A locked file is opened read-only and shared, and FileMode.Open requires it to
                // exist already.
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            else
            {
                // An unlocked file is opened for reading and writing and created empty when
                // missing.
                fileStream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            }

            return fileStream;
        }

        #endregion
    }
}
