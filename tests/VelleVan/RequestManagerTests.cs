/*
 * Tests requests from the core to the GUI for dialogs, message boxes and work indicators.
 * SiCRTCore.Request and Notify, keyed on the interop data type, must give the data to the callback
 * registered with each manager singleton. Request must also return that callback's answer.
 */
using VelleVan;
using VelleVan.Consts;
using Xunit;

namespace Tests.VelleVan
{
    /// <summary>
    /// The core's requests reach the GUI callback through the managers. The managers are singletons
    /// whose callback can't be taken back, so each test checks the manager's answer without a callback first.
    /// </summary>
    [Collection("VelleVan core")]
    public class RequestManagerTests
    {
        [Fact]
        public void DialogRequestsGetMinusOneWithoutACallbackThenTheCallbacksAnswer()
        {
            SiSDialogInfo sent = new SiSDialogInfo();
            // The -1 answer holds only while no test in this run has registered a callback for
            // this manager.
            Assert.Equal(-1, SiCAPIDialogManager.Instance.GetDialogResult(sent));

            SiSDialogInfo asked = null;
            SiCAPIDialogManager.Instance.RegisterProxyCallback(data => { asked = data; return 7; });

            // Request returns the callback's int, 7 here, and the very object sent must reach the
            // callback.
            Assert.Equal(7, SiCRTCore.Request(typeof(msclr.interop.SiSDialogInfo), sent));
            Assert.Same(sent, asked);
        }

        [Fact]
        public void MessageBoxRequestsGetMinusOneWithoutACallbackThenTheCallbacksAnswer()
        {
            SiSMessageBoxData sent = new SiSMessageBoxData { sText = "Delete the case?", eType = (EMessageBoxType)1 };
            Assert.Equal((EMessageBoxResult)(-1), SiCAPIMessageBoxRegistryManager.Instance.GetMessageBoxResult(sent));

            SiSMessageBoxData asked = null;
            SiCAPIMessageBoxRegistryManager.Instance.RegisterProxyCallback(data => { asked = data; return (int)EMessageBoxResult.eMBR_Yes; });

            // The callback's Yes comes back through Request as a plain int, and the text must
            // reach the callback unchanged.
            Assert.Equal((int)EMessageBoxResult.eMBR_Yes, SiCRTCore.Request(typeof(msclr.interop.SiSMessageBoxData), sent));
            Assert.Equal("Delete the case?", asked.sText);
        }

        [Fact]
        public void WorkIndicatorRequestsReachTheCallback()
        {
            SWorkIndicatorMsgData sent = new SWorkIndicatorMsgData { sID = "export", iProgress = 40 };

            SWorkIndicatorMsgData shown = null;
            SiCAPIWorkIndicatorManager.Instance.RegisterProxyCallback(data => shown = data);

            // Notify brings no answer back; it must return true, and the same object must reach
            // the callback.
            Assert.True(SiCRTCore.Notify(typeof(msclr.interop.SWorkIndicatorMsgData), sent));
            Assert.Same(sent, shown);
        }
    }
}
