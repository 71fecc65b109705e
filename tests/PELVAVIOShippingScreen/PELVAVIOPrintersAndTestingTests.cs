using System.Collections.Generic;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.GUI.ViewModels;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using PrinterSettings = PriraVik.Client.Infrastructure.Settings.PrinterSettings;

namespace PriraVik.Tests.PELVAVIOShippingScreen
{
    /// <summary>
    /// 052's printer setup popup showing the print paths it loads and clears, and its testing
    /// screen's location provider test putting its status dialog away.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class PELVAVIOPrintersAndTestingTests
    {
        class View : global::PELVAVIO.Shipping.GUI.Views.ITNTPrintersPopupView, global::PELVAVIO.Shipping.GUI.Views.ITestingView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void TheBoundPrintPathFieldsShowWhatIsLoadedAndCleared()
        {
            var c = new UnityContainer();
            var stored = new ManualResetEvent(false);
            c.RegisterInstance(Stand<IPrinters>.Of(m => m.MethodName == "get_InstalledPrinters" ? new List<PrinterItem>() : null));
            c.RegisterInstance(Stand<ISettingsProvider>.Of(m => m.MethodName != "GetItem" || !stored.WaitOne(20000) ? null : new[]
            {
                new SettingItem { Key = PrinterSettings.Key_BOLPrintPath, Value = @"\\srv\bol" },
                new SettingItem { Key = PrinterSettings.Key_DGPrintPath, Value = @"\\srv\dg" }
            }));
            var vm = new PELVAVIOPrintersPopupViewModel(new View(), new EventAggregator(), c, null, null);
            // What the bound fields show: each reads its property when told it changed.
            var shown = new Dictionary<string, object>();
            var loaded = new ManualResetEvent(false);
            vm.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName.EndsWith("PrintUNC")) shown[e.PropertyName] = typeof(PELVAVIOPrintersPopupViewModel).GetProperty(e.PropertyName).GetValue(vm);
                if (e.PropertyName == "LabelPrintUNC") loaded.Set();
            };
            stored.Set();

            Assert.True(loaded.WaitOne(20000));
            Assert.Equal(@"\\srv\dg", shown["DGPrintUNC"]);
            Assert.Equal(@"\\srv\bol", shown["FreightBOLPrintUNC"]);

            vm.Clear();
            Assert.Equal("", shown["DGPrintUNC"]);
            Assert.Equal("", shown["FreightBOLPrintUNC"]);
        }

        [Fact]
        public void TheLocationProviderTestClosesItsStatusDialog()
        {
            var c = new UnityContainer();
            var closed = new ManualResetEvent(false);
            c.RegisterInstance(Stand<IApplicationCommands>.Of(m => { if (m.MethodName == "StatusDialogClose") closed.Set(); return null; }));
            var vm = new TestingViewModel(new View(), new EventAggregator(), c, null, null);

            // No location provider module is loaded, so the test fails at its first step.
            vm.TestLocationProviderCommand.Execute(null);
            Assert.True(closed.WaitOne(20000));

            closed.Reset();
            c.RegisterInstance(Stand<IEUCountries>.Of(m => new List<EUCountry>()));
            vm.TestLocationProviderCommand.Execute(null);
            Assert.True(closed.WaitOne(20000));
        }
    }
}
