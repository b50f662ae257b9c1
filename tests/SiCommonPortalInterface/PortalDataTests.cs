using SiCommonPortalInterface;
using SiCommonPortalInterface.PortalOrder;
using SiCommonPortalInterface.PortalReceiveOrder;
using Xunit;

namespace Tests.SiCommonPortalInterface
{
    public class PortalDataTests
    {
        [Fact]
        public void NewOrderDataIsReadyToFill()
        {
            var order = new SiCPortalOrder();
            order.m_infoPatient.m_sFirstName = "Ann";
            order.m_infoFile.m_sFileName = "case.xml";
            order.m_infoCase.m_sCaseID = "42";
            order.m_lstImageAreas.Add("upper");

            var control = new SiCPortalControlData();
            control.m_infoConfig.m_lstInfoDongle.Add(new SiCPortalControlData.IxnoRexComDongleInfo { m_sGUID = "d" });
            control.m_infoConfig.m_infoSystem.m_sMachineName = "ws1";
            control.m_guiLogininfo.m_sCredentialsBlob = "{}";

            var received = new SiCPortalReceiveOrder();

            Assert.Empty(order.m_lstRestorations);
            Assert.Equal(string.Empty, order.m_sFavoriteLabExternalUid);
            Assert.Equal(string.Empty, control.m_sPortalClientId);
            Assert.Null(control.m_infoConfigGui);
            Assert.Equal(SiEPortal3DModelStatus.None, received.m_eOrderRequest);
            Assert.Equal(string.Empty, received.m_strErrorCode);
        }

        [Fact]
        public void CredentialsBlobIsJsonOfTheLogin()
        {
            var login = new SiCPortalUserLoginData { Username = "ann", PasswordHash = "abc123", RememberPassword = true };

            Assert.Equal("{\"version\": 1,\"username\": \"ann\",\"passwordHash\": \"abc123\",\"rememberPassword\": true}",
                login.createCredentialsBlob(1));
        }
    }
}
