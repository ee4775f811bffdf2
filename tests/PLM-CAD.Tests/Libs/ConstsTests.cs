/*
 * Checks how the desktop config file overrides service addresses in Consts; tests in the Desktop
 * collection run one at a time, which matters because each writes the same desktop file.
 */
using Cynovia.PlmApi.Client;
using Xunit;

namespace PLM_CAD.Tests.Libs
{
    [Collection("Desktop")]
    public class ConstsTests
    {
        [Fact]
        public void DesktopFileSetsAddressesOnlyAsCompletePairs()
        {
            using (new DesktopConfig(
                "CynoviaApiBaseUrl = http://127.0.0.1:5001/",
                "CynoviaClientBaseUrl=http://127.0.0.1:5002/",
                "CynoviaLoginBaseUrl=http://127.0.0.1:5003/login",
                "CynoviaLogoutBaseUrl=",
                "CynoviaCoreApiUrl=http://127.0.0.1:5004/"))
            {
                // Read before the file is applied, so the assert below can show the login address
                // kept its value while the logout entry was empty.
                string login = Consts.AuthProviderUrl;

                Consts.GetCynoviaEnvVariables();

                Assert.Equal("http://127.0.0.1:5001/", Consts.baseURL);
                Assert.Equal("http://127.0.0.1:5002/component/view/", Consts.ComponentURL);
                // The login, logout and core addresses change only when all three are given.
                Assert.Equal(login, Consts.AuthProviderUrl);
            }
        }
    }
}
