using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Services;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Tests.Data;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.Shell
{
    /// <summary>
    /// After sign-in the shell asks for missing product codes, then opens the saved start module;
    /// the product-code popup stays until answered, and put away with codes missing it keeps the
    /// screens disabled.
    /// </summary>
    public class StartPopupsTests
    {
        class View : Desktop.Client.Views.IProductCodePopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        public class StartScreen : ViewModelBase
        {
            public StartScreen(IUnityContainer c) : base(new View(), c, "Start") { }
        }

        /// <summary>The UI thread's dispatcher as the worker sees it: the work runs at once.</summary>
        class Now : IDispatcher
        {
            public DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method, object arg) { return BeginInvoke(method, arg); }
            public DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority, params object[] args) { return BeginInvoke(method, args); }
            public DispatcherOperation BeginInvoke(Delegate method, params object[] args) { method.DynamicInvoke(args); return null; }
            public DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method, object arg, params object[] args) { return BeginInvoke(method, arg); }
            public DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method) { return BeginInvoke(method); }
            public DispatcherOperation BeginInvoke(Delegate method) { return BeginInvoke(method, new object[0]); }
        }

        [Fact]
        public void AStartModuleLeavesTheProductCodePopupOpenAndClosingItWithCodesMissingKeepsViewsDisabled()
        {
            IUnityContainer c = LocalDatabase.Container();
            var regions = new RegionManager();
            regions.Regions.Add(new SingleActiveRegion { Name = RegionNames.ContentRegion });
            regions.Regions.Add(new AllActiveRegion { Name = RegionNames.PopupRegion });
            c.RegisterInstance<IRegionManager>(regions);
            c.RegisterInstance<IDispatcher>(new Now());
            c.RegisterInstance<IApplicationCommands>(c.Resolve<ApplicationCommands>());
            c.RegisterInstance<Desktop.Client.Views.IProductCodePopupView>(new View());
            c.RegisterInstance(Stand<IProductCodeProvider>.Of(m => new List<ProductCodes>()));
            c.RegisterInstance("Shipping", Stand<IProductCodeSolutionType>.Of());
            var events = c.Resolve<IEventAggregator>();
            var done = new SemaphoreSlim(0);
            var gate = new List<string>();
            events.GetEvent<StatusDialogCanceled>().Subscribe(k => done.Release(), ThreadOption.PublisherThread, true);
            events.GetEvent<DisableViewsEvent>().Subscribe(gate.Add, ThreadOption.PublisherThread, true);
            events.GetEvent<EnableViewsEvent>().Subscribe(gate.Add, ThreadOption.PublisherThread, true);
            var commands = (ApplicationCommands)c.Resolve<IApplicationCommands>();

            var popup = c.Resolve<ProductCodePopupViewModel>();
            Assert.True(done.Wait(10000));
            popup.WindowState = PopupWindowState.Open;
            commands.OpenPopupView(popup.Caption, popup);
            commands.OpenView("", typeof(StartScreen), false);
            Assert.True(done.Wait(10000));

            Assert.IsType<StartScreen>(((IView)regions.Regions[RegionNames.ContentRegion].ActiveViews.Single()).ViewModel);
            Assert.Equal(new object[] { popup.View }, regions.Regions[RegionNames.PopupRegion].Views.ToArray());
            Assert.Empty(gate);

            popup.WindowState = PopupWindowState.Closed;

            Assert.Empty(regions.Regions[RegionNames.PopupRegion].Views);
            Assert.Equal(new[] { "ProductCodes" }, gate);
        }
    }
}
