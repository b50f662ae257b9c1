/*
 * Runs as the process entry point. It sets the product and theme, initializes configuration with a
 * version string and reads a launcher ID from the arguments. While the splash screen runs, the
 * process is at above-normal priority. Only when ShowSplashScreen returns true does it return to
 * normal priority, resolve region and culture and run SiCApp.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using PrepCheckGUI.Windows;
using VelleVan.Consts;
using SiCommonGUI;
using SiCommonGUI.Managers;
using SiConfiguration;
using FenraNo;
using EColorSchemes = FenraNo.EColorSchemes;

namespace PrepCheckGUI
{
    internal class SiCStartup : System.Windows.Application
    {
        /// <summary>
        /// This is read once, when the type is initialized. The assembly must carry an
        /// AssemblyConfigurationAttribute, or the as-cast yields null and reading Configuration
        /// throws.
        /// </summary>
        private static string _releaseState =
            (Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyConfigurationAttribute), true).FirstOrDefault() as
             AssemblyConfigurationAttribute).Configuration;

        [STAThread]
        private static void Main(string[] args)
        {
            SiCApplicationInformationManager.Instance.Product = EProduct.PREPCHECK;
            SiCThemeSettings.SelectTheme(EColorSchemes.SI_THEME_EDGE, EControlStyle.SiTheme, false);

            if (SiCThemeSettings.CurrentColorScheme == EColorSchemes.SI_THEME_EDGE)
            {
                SiCThemeSettings.CurrentBrightSignatureColorTheme = EBrightSignatureColorTheme.Blue;
            }
            
            InitConfiguration();

            int? launcherID = null;

            if (args != null && args.Length != 0)
            {
                for (var n = 0; n != args.Length; n++)
                {
                    // For "/LauncherID:7:abc" the prefix is dropped, leaving "7:abc", and the text
                    // before the first colon gives 7. A later matching argument overwrites an
                    // earlier one, and a non-numeric part makes int.Parse throw FormatException.
                    if (args[n].Contains("/LauncherID:"))
                    {
                        string tmp = args[n].Replace("/LauncherID:", string.Empty);

                        string[] parameters = tmp.Split(':');

                        launcherID = int.Parse(parameters[0]);
                    }
                }
            }

            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.AboveNormal;

            // When this returns false, Main returns without starting the application.
            if (SiCSplashScreenWindow.ShowSplashScreen(SiCConfigurationManagerBase.Instance.GetCulture()))
            {
                Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.Normal;

                string region = SiCConfigurationManagerBase.Instance.GetRegion();
                string language = SiCConfigurationManagerBase.Instance.GetCulture();

                // An empty or null value from configuration falls back to the Region and Culture
                // saved in the application settings.
                if (string.IsNullOrEmpty(region))
                {
                    region = PrepCheckGUI.Properties.Settings.Default.Region;
                }

                if (string.IsNullOrEmpty(language))
                {
                    language = PrepCheckGUI.Properties.Settings.Default.Culture;
                }

                var newSelfApp = new SiCApp(language, region);
                newSelfApp.InitializeComponent();
                newSelfApp.Run();
            }
        }

        private static void InitConfiguration()
        {
            const bool noInstanceCheck = false;
            var version = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).ProductVersion;
            if (version.EndsWith(".0"))
            {
                version = version.Remove(version.Length - 1) + SiConfiguration.Consts.PlasticSCM.GetChangeset();
            }

            SiCConfigurationManagerBase.InitInstance(version, true, noInstanceCheck, _releaseState);
        }
    }
}
