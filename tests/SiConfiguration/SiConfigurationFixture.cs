using System;
using System.IO;
using System.Reflection;
using SiConfiguration;
using Xunit;

namespace Tests.SiConfiguration
{
    /// <summary>
    /// The configuration manager, its JSON store and the language manager are process-wide singletons: their
    /// tests run one at a time.
    /// </summary>
    [CollectionDefinition("SiConfiguration", DisableParallelization = true)]
    public class SiConfigurationCollection
    {
    }

    /// <summary>
    /// Points Mono's registry at a temporary home, once a run; Use() in a test class's static constructor.
    /// </summary>
    public static class TemporaryRegistryHome
    {
        static TemporaryRegistryHome()
        {
            // Mono keeps HKCU under $HOME/.mono/registry but reads HOME once, when the process starts; so the
            // registry store is pointed at a temporary home through Mono's own store paths.
            // Mono writes the store when the process ends, so the home of the last run is removed at the start.
            string home = Path.Combine(Path.GetTempPath(), "siconfig-tests-home");
            if (Directory.Exists(home))
            {
                Directory.Delete(home, true);
            }

            Environment.SetEnvironmentVariable("HOME", home);
            Type keyHandler = typeof(object).Assembly.GetType("Microsoft.Win32.KeyHandler");
            keyHandler?.GetField("user_store", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, Path.Combine(home, ".mono", "registry"));
            keyHandler?.GetField("machine_store", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, Path.Combine(home, "machine-registry"));
        }

        public static void Use()
        {
        }
    }

    /// <summary>
    /// Gives each test a fresh configuration manager on a temporary settings root, the registry in a temporary
    /// home, and sets the product the way InitInstance does after reading it from the executable's name (which
    /// under a test runner is mono's or the test host's, an unknown product).
    /// </summary>
    public abstract class SiConfigurationTestBase : IDisposable
    {
        protected readonly string TempFolder = Path.Combine(Path.GetTempPath(), "siconfig-tests-" + Guid.NewGuid().ToString("N"));

        static SiConfigurationTestBase()
        {
            TemporaryRegistryHome.Use();
        }

        protected SiConfigurationTestBase()
        {
            Directory.CreateDirectory(TempFolder);
            ResetSingletons();
        }

        /// <summary>
        /// The JSON root below which the version folders lie. On Linux the store's "\"-joined file names become
        /// single names beside it, so it gets a folder of its own.
        /// </summary>
        protected string Root => Path.Combine(TempFolder, "Apps");

        protected static SiCConfigurationManagerBase Manager => SiCConfigurationManagerBase.Instance;

        /// <summary>
        /// InitInstance's steps after the product is known: registry keys, JSON root, version, then the JSON files.
        /// </summary>
        protected void UseProduct(string product, string version)
        {
            Manager.Product = product;
            SiCRegistryHelper.CompanyKey = "Evvovik Dental Systems";
            SiCJsonConfigHelper.Instance.ConfigurationFilePath = Root;
            Manager.Version = version;
            Manager.UseVersionSpecificSettings = true;
            Manager.ReadJsonConfigurations();
        }

        /// <summary>
        /// As a new start of the program: the settings written so far are saved, and new singletons read them.
        /// </summary>
        protected void Restart(string product, string version)
        {
            Assert.True(Manager.WriteJsonConfigurations());
            ResetSingletons();
            UseProduct(product, version);
        }

        protected static void ResetSingletons()
        {
            typeof(SiCConfigurationManagerBase).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(SiCJsonConfigHelper).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        public virtual void Dispose()
        {
            ResetSingletons();
            Directory.Delete(TempFolder, true);
        }
    }
}
