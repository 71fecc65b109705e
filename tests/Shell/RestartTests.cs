using System.Linq;
using PriraVik.Desktop.Restart;
using Xunit;

namespace PriraVik.Tests.Shell
{
    /// <summary>
    /// 133's "Restart Toolbox" settings: off by default, and the restart time is picked from
    /// hour and minute lists.
    /// </summary>
    public class RestartTests
    {
        [Fact]
        public void RestartSettingsOfferEveryHourAndMinuteAndStartDisabled()
        {
            // The program's WPF application registers the pack:// scheme that the settings' image uses.
            Assert.Equal("pack", System.IO.Packaging.PackUriHelper.UriSchemePack);
            var settings = new RestartSettings();

            Assert.False(settings.GetSettingItem(RestartSettings.Key_Enabled).ValueBool);
            Assert.Equal("01", settings.GetSettingItem(RestartSettings.Key_Hours).Value);
            Assert.Equal("42", settings.GetSettingItem(RestartSettings.Key_Minute).Value);
            var hours = PriraVik.Desktop.Restart.Models.FormattedTimeInteger.FormattedTime(23);
            Assert.Equal(24, hours.Count);
            Assert.Equal("00", hours.First());
            Assert.Equal("23", hours.Last());
        }
    }
}
