using System.IO;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.Reporting.Service;
using PriraVik.Reporting.Service.BusinessObjects;
using Xunit;

namespace PriraVik.Tests.ReportingSettings
{
    /// <summary>130's reporting settings file, read at the service's start.</summary>
    [Collection("Infrastructure settings folder")]
    public class ReportingSettingsTests
    {
        [Fact]
        public void FirstStartKeepsTheStoredDeviceIdAndEnabledFlagWhenItPicksATransmitTime()
        {
            string file = Paths.SettingsPath + "ReportingServiceSettings.xml";
            var stored = new Settings { UniqueID = "device-7", ReportingServiceEnabled = true };
            using (var writer = new StreamWriter(file))
                new XmlSerializer(typeof(Settings)).Serialize(writer, stored);
            SettingsHelper.Settings = null;

            SettingsHelper.LoadSettings(null);

            Settings saved;
            using (var reader = new StreamReader(file))
                saved = (Settings)new XmlSerializer(typeof(Settings)).Deserialize(reader);
            Assert.Equal("device-7", saved.UniqueID);
            Assert.True(saved.ReportingServiceEnabled);
        }
    }
}
