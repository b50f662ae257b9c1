using PrepCheckAPI;
using SiCommonGUI;
using Xunit;

namespace Tests.PrepCheckGUI
{
    public class SiCCommonAPITests
    {
        /// <summary>
        /// The main window reaches the application core only through SiCCommonAPI&lt;CPrepCheckAPI&gt;.Instance.
        /// </summary>
        [Fact]
        public void EveryCallOfTheMainWindowReachesTheOneApplicationCore()
        {
            SiCCommonAPI<CPrepCheckAPI> api = SiCCommonAPI<CPrepCheckAPI>.Instance;

            Assert.Same(api, SiCCommonAPI<CPrepCheckAPI>.Instance);
            Assert.IsType<CPrepCheckAPIHandler>(api.GetHandler());
            Assert.Same(api.GetHandler(), api.GetHandler());
            Assert.True(api.IsAppRequirements());
            Assert.Equal(0, api.GetAppRequirementsDetailCode());
            Assert.True(api.CheckStartupConditions());

            Assert.False(api.IsGUIStarted());
            Assert.True(api.StartGUI());
            Assert.True(api.IsGUIStarted());
            Assert.True(api.StopGUI());
            Assert.False(api.IsGUIStarted());
        }
    }
}
