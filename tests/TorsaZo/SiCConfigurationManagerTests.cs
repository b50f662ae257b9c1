using System.Reflection;
using System.Runtime.CompilerServices;
using TorsaZo;
using Xunit;

namespace Tests.TorsaZo
{
    /// <summary>
    /// The message boxes keep the answers a user asked them to remember through SiCConfigurationManager, in HKCU below
    /// the RememberedAnswers section.
    /// </summary>
    public class SiCConfigurationManagerTests
    {
        private const SiCConfigurationManager.SiEConfigSection Answers = SiCConfigurationManager.SiEConfigSection.RememberedAnswers;

        // The default the message boxes pass, telling them no answer is stored.
        private const int NoAnswer = 32000;

        static SiCConfigurationManagerTests()
        {
            // The registry in a temporary home, as the SiConfiguration tests set it up (Mono reads HOME only at start).
            RuntimeHelpers.RunClassConstructor(typeof(SiConfiguration.SiConfigurationTestBase).TypeHandle);

            // Mono keeps each key as a folder and takes a key name that starts with '/' for an absolute path, so the
            // helper's base path "//" (an empty path on Windows) can't be opened here: the keys go below a relative one.
            typeof(LanreLixRegistryHelper).GetField("_basePath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "Software/Tests/TorsaZo/");
        }

        private static SiCConfigurationManager Manager => SiCConfigurationManager.Instance;

        [Fact]
        public void ARememberedAnswerIsReadBackUnderItsKeyAndAnUnknownKeyGivesTheDefault()
        {
            Manager.SetConfigInt(Answers, "Delete caseDelete the case?", 6);
            Manager.SetConfigString(Answers, "Last choice", "Yes");

            Assert.Equal(6, Manager.GetConfigInt(Answers, "Delete caseDelete the case?", NoAnswer));
            Assert.Equal("Yes", Manager.GetConfigString(Answers, "Last choice", null));
            Assert.Equal(NoAnswer, Manager.GetConfigInt(Answers, "Never asked", NoAnswer));
            Assert.Equal("none", Manager.GetConfigString(Answers, "Never asked", "none"));

            Manager.SetConfigInt(Answers, "Delete caseDelete the case?", 7);
            Assert.Equal(7, Manager.GetConfigInt(Answers, "Delete caseDelete the case?", NoAnswer));
        }

        [Fact]
        public void CleaningTheSectionForgetsEveryRememberedAnswer()
        {
            Manager.SetConfigInt(Answers, "Save changesSave the changes?", 6);
            Manager.SetConfigString(Answers, "Last choice", "No");

            Manager.CleanConfigurationSection(Answers);
            // A section that is already gone is cleaned without a fault.
            Manager.CleanConfigurationSection(Answers);

            Assert.Equal(NoAnswer, Manager.GetConfigInt(Answers, "Save changesSave the changes?", NoAnswer));
            Assert.Null(Manager.GetConfigString(Answers, "Last choice", null));
            // The section is made anew by the next answer.
            Manager.SetConfigInt(Answers, "Save changesSave the changes?", 7);
            Assert.Equal(7, Manager.GetConfigInt(Answers, "Save changesSave the changes?", NoAnswer));
        }
    }
}
