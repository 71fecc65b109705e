using System.Collections.Generic;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Desktop.Client.Views;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.Popups
{
    /// <summary>008's printer setup popup showing the print paths it clears.</summary>
    [Collection("Infrastructure settings folder")]
    public class PrinterSetupPathTests
    {
        class View : IPrinterSetupPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void ClearShowsTheFreightPrintPathCleared()
        {
            var c = new UnityContainer();
            c.RegisterInstance(Stand<IApplicationCommands>.Of(m => null));
            c.RegisterInstance(Stand<IPrinters>.Of(m => m.MethodName == "get_InstalledPrinters" ? new List<PrinterItem>() : null));
            c.RegisterInstance(Stand<ISettingsProvider>.Of(m => null));
            var vm = new PrinterSetupPopupViewModel(new View(), new EventAggregator(), c, null, null);
            var loaded = new ManualResetEvent(false);
            vm.PropertyChanged += (s, e) => { if (e.PropertyName == "LabelPrintUNC") loaded.Set(); };
            Assert.True(loaded.WaitOne(20000));
            vm.FreightBOLPrintUNC = @"\\srv\bol";
            // What the bound fields show: each reads its property when told it changed.
            var shown = new Dictionary<string, object>();
            vm.PropertyChanged += (s, e) => { if (e.PropertyName.EndsWith("PrintUNC")) shown[e.PropertyName] = typeof(PrinterSetupPopupViewModel).GetProperty(e.PropertyName).GetValue(vm); };

            vm.Clear();

            Assert.Equal("", shown["DGPrintUNC"]);
            Assert.Equal("", shown["FreightBOLPrintUNC"]);
        }
    }
}
