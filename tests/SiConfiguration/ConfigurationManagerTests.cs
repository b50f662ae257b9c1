/*
 * Tests the configuration manager that keeps settings in per-scope JSON files, falls back to the
 * registry and to the program's .exe.config, and handles licence, region, culture and older
 * version folders. The base class supplies UseProduct, Restart, Root, Manager and ResetSingletons.
 * Restart is used to show that a value comes back from the files and not from memory. Every test
 * runs in the shared configuration collection, one at a time, because the manager and the JSON
 * helper are singletons.
 */
using System;
using System.IO;
using System.Linq;
using FenraNo.Manager;
using SiConfiguration;
using Xunit;

namespace Tests.SiConfiguration
{
    [Collection("SiConfiguration")]
    public class ConfigurationManagerTests : SiConfigurationTestBase
    {
        /// <summary>
        /// Product identifiers passed to UseProduct and Restart. The second one counts the licence
        /// agreement as accepted whatever is stored.
        /// </summary>
        private const string Cerec = "ePROD_Cerec";
        private const string PrepCheck = "ePROD_prepCheck";

        /// <summary>
        /// The .exe.config that GetSetting reads: the app name's, in the application's base folder.
        /// </summary>
        private static readonly string PrepCheckExeConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "prepCheck.exe.config");

        /// <summary>
        /// File.Delete does not throw when the file is missing, so every test may end here, not
        /// only the exe.config test.
        /// </summary>
        public override void Dispose()
        {
            File.Delete(PrepCheckExeConfig);
            base.Dispose();
        }

        [Fact]
        public void TypedSettingsAreWrittenToTheJsonFilesAndReadBack()
        {
            UseProduct(Cerec, "19.1.0.1234");
            Manager.SetConfigInt(SiEConfigScope.User, SiEConfigSection.LiveView, "Zoom", 150);
            Manager.SetConfigBool(SiEConfigScope.App, SiEConfigSection.MainWindow, "Maximized", true);
            Manager.SetConfigString(SiEConfigScope.System, SiEConfigSection.Help, "Manual", "manual.pdf");
            // The string.Empty argument is the extra path part between section and key, and
            // isVersionSpecific stores the value under the version.
            Manager.SetConfigString(SiEConfigScope.User, SiEConfigSection.StepMenu, string.Empty, "Layout", "Compact", isVersionSpecific: true);

            // The same product and version are used again, so every value below has to come from
            // the files written before.
            Restart(Cerec, "19.1.0.1234");

            Assert.Equal(150, Manager.GetConfigInt(SiEConfigScope.User, SiEConfigSection.LiveView, "Zoom", 0));
            Assert.True(Manager.GetConfigBool(SiEConfigScope.App, SiEConfigSection.MainWindow, "Maximized", false));
            Assert.Equal("manual.pdf", Manager.GetConfigString(SiEConfigScope.System, SiEConfigSection.Help, "Manual", null));
            // A version-specific value is kept for the major.minor version.
            Assert.Equal("Compact", Manager.GetConfigString(SiEConfigScope.User, SiEConfigSection.StepMenu, string.Empty, "Layout", null, true, true));
            Manager.Version = "19.2.0.1";
            Assert.Null(Manager.GetConfigString(SiEConfigScope.User, SiEConfigSection.StepMenu, string.Empty, "Layout", null, true, true));
        }

        [Fact]
        public void AValueFoundOnlyInTheRegistryIsReturnedAndWrittenToJson()
        {
            UseProduct(Cerec, "19.1.0.1234");
            // The registry is written at "UI/MainWindow" with the key "Skin". The JSON key checked
            // just below joins them as "UI/MainWindow/Skin".
            SiCRegistryHelper.SetConfigString(SiCRegistryHelper.SiERegistryScope.User, "UI/MainWindow", "Skin", "Night");
            SiCRegistryHelper.SetConfigInt(SiCRegistryHelper.SiERegistryScope.User, "UI/ToolAid", "Delay", 7);
            Assert.Null(SiCJsonConfigHelper.Instance.GetConfigValue("UI/MainWindow/Skin", SiEConfigScope.User));

            // useCache false makes the manager look the value up again, and the default "Day" is
            // not returned because the registry holds a value.
            Assert.Equal("Night", Manager.GetConfigString(SiEConfigScope.User, SiEConfigSection.MainWindow, string.Empty, "Skin", "Day", useCache: false));
            Assert.Equal(7, Manager.GetConfigInt(SiEConfigScope.User, SiEConfigSection.ToolAid, string.Empty, "Delay", 0, useCache: false));
            // The common path keeps its own value, also in the cache.
            SiCRegistryHelper.SetConfigInt(SiCRegistryHelper.SiERegistryScope.User, "UI/ToolAid", "Delay", 3, true);
            // The trailing true writes the common path; read without it the value is still 7 and
            // with it 3, so the two paths stay apart.
            Assert.Equal(7, SiCRegistryHelper.GetConfigInt(SiCRegistryHelper.SiERegistryScope.User, "UI/ToolAid", "Delay", 0));
            Assert.Equal(3, SiCRegistryHelper.GetConfigInt(SiCRegistryHelper.SiERegistryScope.User, "UI/ToolAid", "Delay", 0, true, true));
            // The JSON now holds both values, the int as the text "7", because the registry
            // lookups above copied them over.
            Assert.Equal("Night", SiCJsonConfigHelper.Instance.GetConfigValue("UI/MainWindow/Skin", SiEConfigScope.User));
            Assert.Equal("7", SiCJsonConfigHelper.Instance.GetConfigValue("UI/ToolAid/Delay", SiEConfigScope.User));

            // Once in JSON, the registry is no longer asked.
            SiCRegistryHelper.DeleteConfigKey(SiCRegistryHelper.SiERegistryScope.User, "UI/MainWindow");
            // The registry key is gone before the restart, so "Night" can only come from JSON.
            Restart(Cerec, "19.1.0.1234");
            Assert.Equal("Night", Manager.GetConfigString(SiEConfigScope.User, SiEConfigSection.MainWindow, string.Empty, "Skin", "Day", useCache: false));
        }

        [Fact]
        public void RegionAndCultureAreStoredAndTheCultureReachesTheLanguageManager()
        {
            UseProduct(Cerec, "19.1.0.1234");
            // The region is given as an int and stored as the text "40".
            Assert.True(Manager.SetRegion(40));
            Assert.True(Manager.SetCulture("it-IT"));
            // SetCulture hands the culture to the language manager at once, before any restart.
            Assert.Equal("it-IT", SiCLanguageManager.CurrentCulture.Name);

            Restart(Cerec, "19.1.0.1234");

            Assert.Equal("40", Manager.GetRegion());
            Assert.Equal("it-IT", Manager.GetCulture());
            // The region is kept in the System scope, the culture in the App scope.
            Assert.Equal("40", SiCJsonConfigHelper.Instance.GetConfigValue("Region", SiEConfigScope.System));
            Assert.Equal("it-IT", SiCJsonConfigHelper.Instance.GetConfigValue("Culture", SiEConfigScope.App));
            // An empty culture is refused with false.
            Assert.False(Manager.SetCulture(string.Empty));
        }

        [Fact]
        public void TheLicenceAgreementIsAcceptedPerVersion()
        {
            // A fresh root holds no agreement, so false comes first.
            UseProduct(Cerec, "19.1.0.1234");
            Assert.False(Manager.GetLicenseAgreementAccepted());
            Assert.True(Manager.SetLicenseAgreementAccepted(true));
            Assert.True(Manager.GetLicenseAgreementAccepted());

            Restart(Cerec, "19.1.0.1234");
            Assert.True(Manager.GetLicenseAgreementAccepted());

            // Another version has its own agreement.
            Manager.Version = "19.2.0.1";
            Assert.False(Manager.GetLicenseAgreementAccepted());
        }

        [Fact]
        public void TheLicenceAgreementOfTheOldInstallerIsReadFromTheRegistryAndSetsRegionAndCulture()
        {
            UseProduct(Cerec, "19.1.0.1234");
            // Only the registry holds the old value, set to 1 under "UI/MainWindow".
            SiCRegistryHelper.SetConfigInt(SiCRegistryHelper.SiERegistryScope.User, "UI/MainWindow", "LicenseAgreementAccepted", 1);

            Assert.True(Manager.GetLicenseAgreementAccepted());
            // Region and culture were never set here; these values come from reading the old
            // agreement.
            Assert.Equal("276", Manager.GetRegion());
            Assert.Equal("en-US", Manager.GetCulture());
            // The registry answer itself is not copied to JSON.
            Assert.Null(SiCJsonConfigHelper.Instance.GetConfigValue("19.1.0.1234/LicenseAgreementAccepted", SiEConfigScope.Installation));
        }

        [Fact]
        public void PrepCheckCountsTheLicenceAgreementAsAccepted()
        {
            // This identifier answers true before anything is stored.
            UseProduct(PrepCheck, "5.0.1.225977");
            Assert.True(Manager.GetLicenseAgreementAccepted());
            Manager.SetLicenseAgreementAccepted(false);
            // Storing false does not change that answer.
            Assert.True(Manager.GetLicenseAgreementAccepted());
        }

        [Fact]
        public void OlderVersionsAreListedAndTheirParametersAndGuiFileCopied()
        {
            // Only this version folder has both a Parameters tree and the GUI file, so it is the
            // only one listed.
            Directory.CreateDirectory(Path.Combine(Root, "18.1.0", "Parameters", "Milling"));
            File.WriteAllText(Path.Combine(Root, "18.1.0", "Parameters", "Milling", "tools.xml"), "<tools/>");
            Directory.CreateDirectory(Path.Combine(Root, "18.1.0", "GUI"));
            File.WriteAllText(Path.Combine(Root, "18.1.0", "GUI", "config.Version.ui.json"), "{\"gui\":1}");
            File.WriteAllText(Path.Combine(Root, "18.1.0", "GUI", "notes.txt"), "not copied");
            // Not older versions: a GUI folder without the GUI file, a name that only holds a version,
            // a newer version, and the current one.
            Directory.CreateDirectory(Path.Combine(Root, "17.4.0", "GUI"));
            // The name only holds a version and does not parse as one, so it is skipped.
            Directory.CreateDirectory(Path.Combine(Root, "18.1.0 backup", "Parameters"));
            // "19.10.0" compares as newer than the current "19.2.0" because parts compare as
            // numbers, 10 against 2. Compared as text it would sort first and count as older.
            Directory.CreateDirectory(Path.Combine(Root, "19.10.0", "Parameters"));
            Directory.CreateDirectory(Path.Combine(Root, "19.2.0", "Parameters"));
            // Common is not a version and is never listed.
            Directory.CreateDirectory(Path.Combine(Root, "Common", "Parameters"));
            UseProduct(Cerec, "19.2.0.1234");

            // The entry is the product's display name, a space and the version.
            Assert.Equal(new[] { "CEREC 18.1.0" }, Manager.GetOlderVersionsList());

            // The copy takes the same text the list returned.
            Manager.CopyOldVersionParameter("CEREC 18.1.0");

            Assert.Equal("<tools/>", File.ReadAllText(Path.Combine(Root, "19.2.0", "Parameters", "Milling", "tools.xml")));
            Assert.Equal("{\"gui\":1}", File.ReadAllText(Path.Combine(Root, "19.2.0", "GUI", "config.Version.ui.json")));
            // From the GUI folder only the configuration file is copied, so notes.txt stays
            // behind.
            Assert.False(File.Exists(Path.Combine(Root, "19.2.0", "GUI", "notes.txt")));
        }

        [Fact]
        public void GetSettingFallsBackToTheExeConfigAndCopiesTheValueToJson()
        {
            // Written before UseProduct, because the manager reads it in the application's base
            // folder under the product's executable name.
            File.WriteAllText(PrepCheckExeConfig,
                "<configuration><applicationSettings><prepCheckGUI.Properties.Settings>" +
                "<setting name=\"Culture\" serializeAs=\"String\"><value>fr-FR</value></setting>" +
                "<setting name=\"Configuration\" serializeAs=\"String\"><value>Release</value></setting>" +
                "</prepCheckGUI.Properties.Settings></applicationSettings></configuration>");
            UseProduct(PrepCheck, "5.0.1.225977");

            Assert.Equal("fr-FR", Manager.GetCulture());
            // The value read from the file was also written into the App scope JSON.
            Assert.Equal("fr-FR", SiCJsonConfigHelper.Instance.GetConfigValue("Culture", SiEConfigScope.App));
            // Configuration is read from the file every time, whatever JSON holds.
            SiCJsonConfigHelper.Instance.SetConfigValue("Configuration", "Beta", SiEConfigScope.App);
            // Though JSON now says "Beta", the file's "Release" comes back.
            Assert.Equal("Release", Manager.GetReleaseState());
            // A setting the file lacks is empty.
            Assert.Equal(string.Empty, Manager.GetRegion());
        }

        [Fact]
        public void MissingFilesGiveEmptySettingsAndDefaults()
        {
            // No JSON files, no .exe.config, no registry values, no version folders.
            Directory.CreateDirectory(Root);
            // Product and version are set only after the empty root exists.
            UseProduct(PrepCheck, "5.0.1.225977");

            Assert.Equal(string.Empty, Manager.GetCulture());
            // With no .exe.config the release state falls back to "Beta", unlike the culture,
            // which is empty.
            Assert.Equal("Beta", Manager.GetReleaseState());
            Assert.Equal(3, Manager.GetConfigInt(SiEConfigScope.User, SiEConfigSection.Debug, "Level", 3));
            Assert.Empty(Manager.GetOlderVersionsList());
            // Each scope's file is created empty when it is read.
            string systemFile = SiCJsonConfigHelper.Instance.ConfigurationFilePath + "\\" + SiCJsonConfigHelper.Instance.TranslateScopeToConfigFileName(SiEConfigScope.System);
            Assert.True(File.Exists(systemFile));
        }

        [Fact]
        public void AFileHeldByAProcessIsReadOnlyAndNothingIsSaved()
        {
            UseProduct(Cerec, "19.1.0.1234");
            Manager.SetConfigString(SiEConfigScope.System, SiEConfigSection.Help, "Manual", "manual.pdf");
            // True means the System file was written, and its text is saved for the comparison at
            // the end.
            Assert.True(Manager.WriteJsonConfigurations());
            string systemFile = SiCJsonConfigHelper.Instance.ConfigurationFilePath + "\\" + SiCJsonConfigHelper.Instance.TranslateScopeToConfigFileName(SiEConfigScope.System);
            string saved = File.ReadAllText(systemFile);

            // Drops the singletons so that UseProduct below reads the file again while it is held.
            ResetSingletons();

            // The stream only reads and shares read and write, yet the helper still counts the
            // file as held and opens it read-only.
            using (new FileStream(systemFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                UseProduct(Cerec, "19.1.0.1234");

                Assert.True(SiCJsonConfigHelper.Instance.IsLocked);
                Assert.Equal("manual.pdf", Manager.GetConfigString(SiEConfigScope.System, SiEConfigSection.Help, "Manual", null));
                Manager.SetConfigString(SiEConfigScope.System, SiEConfigSection.Help, "Manual", "other.pdf");
                // False means nothing was saved, so the file keeps the text read before.
                Assert.False(Manager.WriteJsonConfigurations());
            }

            Assert.Equal(saved, File.ReadAllText(systemFile));
        }

        [Fact]
        public void AnUnknownProductIsRefused()
        {
            // Under the test runner the executable is mono's or the test host's, which names no product.
            Assert.Throws<ArgumentException>(() => SiCConfigurationManagerBase.InitInstance("19.1.0.1234", true, false, "Release"));

            // Setting an unknown identifier keeps the product there was.
            Manager.Product = Cerec;
            // The unknown identifier is ignored: the earlier product stays, and so does its flag.
            Manager.Product = "ePROD_Unknown";
            Assert.Equal(Cerec, Manager.Product);
            Assert.True(Manager.IsCerec);
        }
    }
}
