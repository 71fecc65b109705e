using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Tracking.Models;
using PriraVik.Desktop.Tracking.ViewModels;
using PriraVik.Desktop.Tracking.Views;
using PriraVik.Tests.Engines;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.DesktopTracking
{
    /// <summary>
    /// 080 Tracking: the PELVAVIO scans popup closes with its Close button, and a PELVAVIO row's
    /// POD is downloaded through the machine's proxy.
    /// </summary>
    public class TrackingPopupAndPodProxyTests
    {
        private sealed class View : ITNTTrackingSinglePopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void CloseOnThePelvavioScansPopupHandsItToTheShellToClose()
        {
            var host = new EngineHost();
            var closed = new List<object>();
            host.Container.RegisterInstance(Stand<IApplicationCommands>.Of(m => { if (m.MethodName == "ClosePopupView") closed.Add(m.Args[0]); return null; }));
            host.Container.RegisterType<ITNTTrackingSinglePopupView, View>();
            // As 080's track handler builds it; the shell opens it.
            var popup = host.Container.Resolve<PELVAVIOTrackingSinglePopupViewModel>();
            popup.WindowState = PopupWindowState.Open;

            popup.CloseCommand.Execute(null);

            Assert.Equal(new object[] { popup }, closed);
        }

        [Fact]
        public void APelvavioPodIsDownloadedThroughTheMachinesProxy()
        {
            // The proxy refuses the tunnel, so nothing leaves this machine.
            using (var proxy = new LoopbackHttps(proxy: true, reply: r => new[] { "403 Forbidden", "text/plain", "" }))
            {
                var host = new EngineHost(proxyPort: proxy.Port);
                UnityContainer c = host.Container;
                c.RegisterInstance<ISettingsContext>(new SettingsContext());
                c.RegisterInstance<IUser>(new User());
                c.RegisterType<ISettingsCollection, NetworkSettings>("Network");
                c.RegisterInstance(Stand<ILocationProvider>.Of(m => m.MethodName == "Country_Get" ? new List<Country> { new Country { Code = "US", Name = "United States" } } : null));
                var screen = new TrackingViewModel(null, host.Events, c, host.Logger, new UserSecurityPermissions());
                screen.SelectedReference = TrackingTypes.PELVAVIO;

                // View Image on a searched row whose reply gave a POD address.
                screen.ViewImageCommand.Execute(new TrackResultItem(new TrackReply { TrackingNumber = "GE123456789SE", PODUrl = "https://pod.example.test/GE123456789SE.pdf" }, 0));

                for (int i = 0; i < 100 && proxy.Requests.Count == 0; i++) Thread.Sleep(100);
                lock (proxy.Requests) Assert.Equal(new[] { "pod.example.test:443" }, proxy.Requests.Select(r => r.Path).ToArray());
            }
        }
    }
}
