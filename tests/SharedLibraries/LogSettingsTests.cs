using System;
using System.IO;
using System.Linq;
using PriraVik.Logging;
using Xunit;

namespace PriraVik.Tests.SharedLibraries
{
    public class LogSettingsTests
    {
        [Fact]
        public void ModulesAddedAreSavedAndLoadedBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), "log-settings" + Guid.NewGuid().ToString("N"));
            try
            {
                // As 156's ToolboxService2 does at start: add the loaded modules and save.
                new LogSettings().ValidateModulesAndAdd(new[] { "Startup", "Shipping" }, folder);
                var again = new LogSettings();
                again.Load(folder);
                again.ValidateModulesAndAdd(new[] { "Shipping" }, folder);

                var loaded = new LogSettings();
                loaded.Load(folder);
                Assert.Equal(2, loaded.Events.Count);
                EventCategory startup = loaded.Events.Single(e => e.Name == "Startup");
                EventCategory shipping = loaded.Events.Single(e => e.Name == "Shipping");
                Assert.Equal(Severity.All, startup.MinimumSeverity);
                Assert.True(startup.AutoFlush);
                Assert.Equal(Severity.Off, shipping.MinimumSeverity);
                Assert.Equal(ListenerTypes.RollingFlatFile, shipping.Listener.ListenerType);
                Assert.Equal("Log_Shipping.log", shipping.Listener.FlatFileData.FileName);
                Assert.Equal(3, shipping.Listener.RollingFlatFileData.MaxArchivedFiles);
            }
            finally
            {
                try { Directory.Delete(folder, true); } catch (Exception) { }
                try { File.Delete(folder + "\\" + LogSettings.FileName); } catch (Exception) { }
            }
        }
    }
}
