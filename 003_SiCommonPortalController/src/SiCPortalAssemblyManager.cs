/*
 * Prepares a portal client assembly in a portal folder, checks it in a throwaway application
 * domain and then loads it into the current domain. The constructor trims the folder path and
 * builds the assembly path. If the file is missing, it copies a shipped copy from the "Connect"
 * folder beside the executing assembly, and with isOrtho it also copies matching plugin files.
 * LoadAssembly runs checkPortalClientInterface on the file. If the check fails, it replaces the
 * file with the shipped copy and checks again. Only a passing file is loaded with LoadFrom and
 * attached through executeCosturaLoader. UsedAssembly caches the result, so later calls return at
 * once.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Policy;

using SiCommonPortalInterface;

namespace SiCommonPortalController
{
    internal class SiCPortalAssemblyManager
    {
        /// <summary>
        /// Results of LoadAssembly; ErrorUnknown is also what a caught exception leaves behind.
        /// </summary>
        internal enum LoadAssemblyStates { Successful = 0, ErrorFileNotFound = 1, ErrorUnknown = 2 };

        /// <summary>
        /// Full type name created inside the test domain and cast to SiIPortalInterface.
        /// </summary>
        internal static string PortalManagerHubName = "Evvovik.PortalClient.PortalManagerHub";

        private readonly string assemblyFileName;
        /// <summary>
        /// The portal folder with every trailing backslash removed.
        /// </summary>
        private readonly string assemblyFileDictionary;
        /// <summary>
        /// Stays null when the constructor gets an empty folder.
        /// </summary>
        private readonly string assemblyFilePath;

        //Singleton																    //
        private static SiCPortalAssemblyManager instance = null;

        /// <summary>
        /// Once set, LoadAssembly returns Successful without touching the file again.
        /// </summary>
        public Assembly UsedAssembly { get; set; }
		
        public static SiCPortalAssemblyManager Instance
        {
            get { InitInstance(); return instance; }
        }

        /// <summary>
        /// Lazily builds the singleton with empty strings; the constructor then returns early and
        /// leaves the paths null, so a later LoadAssembly finds no file (File.Exists(null) is
        /// false) and reports ErrorFileNotFound.
        /// </summary>
        public static void InitInstance()
        {
            if (instance == null)
            {
                instance = new SiCPortalAssemblyManager(string.Empty, string.Empty);
            }
        }
        
        //Konstruktor                                                               //

        public SiCPortalAssemblyManager(string connectPortalFolder, string assemblyFileName, bool isOrtho = false)
        {
            try
            {
                this.assemblyFileName = assemblyFileName;
                // With no folder, only the file name is kept and no directory or copy work
                // happens.
                if (string.IsNullOrEmpty(connectPortalFolder))
                {
                    return;
                }

                if (!Directory.Exists(connectPortalFolder))
                {
                    Directory.CreateDirectory(connectPortalFolder);
                }
                this.assemblyFileDictionary = connectPortalFolder;
                // Strips trailing backslashes one at a time, so "C:\Portal\\" becomes "C:\Portal"
                // before a single separator and the file name are appended.
                while (this.assemblyFileDictionary.LastIndexOf("\\") == this.assemblyFileDictionary.Length - 1)
                {
                    this.assemblyFileDictionary = this.assemblyFileDictionary.Substring(0, this.assemblyFileDictionary.Length - 1);
                }

                this.assemblyFilePath = this.assemblyFileDictionary + "\\" + this.assemblyFileName;

                // Repeats the same trimming and then adds one backslash, so the path set below
                // matches the one built above.
                String fallbackDictionary = connectPortalFolder;
                while (fallbackDictionary.LastIndexOf("\\") == fallbackDictionary.Length - 1)
                {
                    fallbackDictionary = fallbackDictionary.Substring(0, fallbackDictionary.Length - 1);
                }
                fallbackDictionary = fallbackDictionary + "\\";

                // A missing file is replaced by the shipped copy, which File.Copy writes over
                // anything at the destination.
                if (!File.Exists(this.assemblyFilePath))
                {
                    this.copyFallbackAssemblyToConnectPortalFolder();
                    this.assemblyFilePath = fallbackDictionary + assemblyFileName;
                }

                // Copies each Connect file matching the name pattern into the portal folder, but
                // only when the folder does not already have a file of that name.
                if (isOrtho == true)
                {
                    String rootDirectoryName = System.IO.Path.GetDirectoryName(
                        System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Connect\\";
                    System.IO.DirectoryInfo rootDirectory = new System.IO.DirectoryInfo(rootDirectoryName);

                    foreach (System.IO.FileInfo file in rootDirectory.GetFiles("Evvovik.PortalClient@*"))
                    {
                        if (!File.Exists(assemblyFileDictionary + "\\" + file.Name))
                        {
                            this.copyFallbackPluginAssembliesToConnectPortalFolder(rootDirectoryName, file.Name);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The source is the Connect folder next to the executing assembly; File.Copy throws if
        /// that source file does not exist.
        /// </summary>
        private void copyFallbackAssemblyToConnectPortalFolder()
        {
            string sourceAbsoluteFilePath = System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(
                    System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Connect\\",
                    this.assemblyFileName);
            string destinationAbsoluteFilePath = System.IO.Path.Combine(this.assemblyFileDictionary, this.assemblyFileName);

            System.IO.File.Copy(sourceAbsoluteFilePath, destinationAbsoluteFilePath, true);
        }

        private void copyFallbackPluginAssembliesToConnectPortalFolder(String rootDirectoryName, String assemblyName)
        {
            string sourceAbsoluteFilePath = System.IO.Path.Combine(
                 rootDirectoryName,
                assemblyName);
            string destinationAbsoluteFilePath = System.IO.Path.Combine(this.assemblyFileDictionary, assemblyName);

            System.IO.File.Copy(sourceAbsoluteFilePath, destinationAbsoluteFilePath, true);
        }

        /// <summary>
        /// Returns false when the file is absent. Otherwise it creates a domain with the current
        /// setup and evidence, attaches the loader there and instantiates the hub type. It then
        /// calls Initialize with the control data, fresh environment data, an empty Guid and null.
        /// Unloading the domain at the end drops everything loaded during the check.
        /// </summary>
        private bool checkPortalClientInterface(
            String portalClientAssemblyFilePath,
            SiCPortalControlData controlData)
        {
            bool success = false;

            if (File.Exists(portalClientAssemblyFilePath))
            {
                AppDomainSetup appDomainInfo = AppDomain.CurrentDomain.SetupInformation;
                var evidence = new Evidence(AppDomain.CurrentDomain.Evidence);

                SiIPortalInterface portalClient = null;

                AppDomain appDomain = AppDomain.CreateDomain("PortalClientInterfaceTestDomain", evidence, appDomainInfo);

                try
                {
                    // The proxy is created in the new domain, so the assembly bytes and the Attach
                    // call stay there.
                    CosturaLoaderProxy loader = (CosturaLoaderProxy)appDomain.CreateInstanceAndUnwrap(
                        typeof(CosturaLoaderProxy).Assembly.FullName,
                        typeof(CosturaLoaderProxy).FullName);
                    loader.ExecuteCosturaLoader(portalClientAssemblyFilePath);

                    portalClient = appDomain.CreateInstanceFromAndUnwrap(portalClientAssemblyFilePath, PortalManagerHubName) as SiIPortalInterface;

                    success = true;
                }
                catch (SerializationException)
                {
                    success = true;
                }
                catch (Exception ex)
                {
                    SiCPortalLogger.Instance.Warn(
                        "checkPortalClientInterface failed",
                        ex);
                }

                try
                {
                    // A failing Initialize overrides the earlier success. If the cast yields null,
                    // success stays true from the creation step.
                    if (portalClient != null)
                    {
                        portalClient.Initialize(controlData, new SiCPortalEnvironmentData(), Guid.Empty, null);
                        success = true;
                    }
                }
                catch (Exception ex)
                {
                    SiCPortalLogger.Instance.Warn(
                        "checkPortalClientInterface failed",
                        ex);
                    success = false;
                }
                AppDomain.Unload(appDomain);
            }
            return success;
        }

        private void executeCosturaLoader()
        {
            // Runs Attach in the current domain for the assembly just loaded with LoadFrom.
            Type type = UsedAssembly.GetType("Costura.AssemblyLoader", throwOnError: false, ignoreCase: false);
            MethodInfo initMethod = type.GetMethod("Attach");
            if (initMethod != null)
            {
                initMethod.Invoke(null, new object[] { });
            }
        }

        /// <summary>
        /// Worked case: the file exists but the first check fails, so it is deleted, recopied and
        /// checked again. A second failure returns ErrorUnknown with UsedAssembly still null, so
        /// the next call repeats the whole sequence.
        /// </summary>
        internal LoadAssemblyStates LoadAssembly(SiCPortalControlData controlData)
        {
            LoadAssemblyStates success = LoadAssemblyStates.ErrorUnknown;

            try
            {
                if (this.UsedAssembly == null)
                {
                    if (!File.Exists(this.assemblyFilePath))
                    {
                        success = LoadAssemblyStates.ErrorFileNotFound;
                    }
                    else
                    {
                        if (!this.checkPortalClientInterface(this.assemblyFilePath, controlData))
                        {
                            File.Delete(this.assemblyFilePath);
                            this.copyFallbackAssemblyToConnectPortalFolder();
                            if (this.checkPortalClientInterface(this.assemblyFilePath, controlData))
                            {
                                this.UsedAssembly = Assembly.LoadFrom(this.assemblyFilePath);
                                this.executeCosturaLoader();
                                success = LoadAssemblyStates.Successful;
                            }
                            else
                            {
                                success = LoadAssemblyStates.ErrorUnknown;
                            }
                        }
                        else
                        {
                            this.UsedAssembly = Assembly.LoadFrom(this.assemblyFilePath);
                            this.executeCosturaLoader();
                            success = LoadAssemblyStates.Successful;
                        }
                    }
                }
                else
                {
                    return LoadAssemblyStates.Successful;
                }
            }
            catch (Exception e)
            {
                SiCPortalLogger.Instance.Warn(
                    "LoadAssembly() - Exception",
                    e);
            }

            return success;
        }
    }
}
