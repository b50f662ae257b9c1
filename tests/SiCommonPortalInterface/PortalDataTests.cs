/*
 * Checks that login data turns into a JSON credentials blob with the version first, then username,
 * password hash and remember flag, spacing included.
 */
using SiCommonPortalInterface;
using Xunit;

namespace Tests.SiCommonPortalInterface
{
    public class PortalDataTests
    {
        [Fact]
        public void CredentialsBlobIsJsonOfTheLogin()
        {
            var login = new SiCPortalUserLoginData { Username = "ann", PasswordHash = "abc123", RememberPassword = true };

            Assert.Equal("{\"version\": 1,\"username\": \"ann\",\"passwordHash\": \"abc123\",\"rememberPassword\": true}",
                login.createCredentialsBlob(1));
        }
    }
}
