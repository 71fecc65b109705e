using PriraVik.Networking;
using Xunit;

namespace PriraVik.Tests.SharedLibraries
{
    public class ProxySettingsTests
    {
        [Fact]
        public void ProxyIsBuiltOnlyWhenEnabledWithAnAddress()
        {
            var settings = new ProxySettings { ProxyURL = "proxy.example.test", Port = "8080", User = "u", Password = "p" };
            Assert.Null(settings.ProxyServer);

            settings.isEnabled = true;
            Assert.Equal("http://proxy.example.test:8080/", settings.ProxyServer.Address.ToString());

            settings.ProxyURL = "short";
            Assert.Null(settings.ProxyServer);
        }
    }
}
