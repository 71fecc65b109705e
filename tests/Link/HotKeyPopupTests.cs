using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.Link
{
    /// <summary>The Link hot key popup (049) opened when its hot keys cannot be read.</summary>
    public class HotKeyPopupTests
    {
        private class View : IHotKeyConfigurationPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        private class UnreadableHotKeys : ILinkHotKeyService
        {
            public List<HotKey> Load() { throw new InvalidOperationException("The settings file is locked."); }
            public void Save(List<HotKey> k) { }
            public void Register() { }
        }

        [Fact]
        public void HotKeysThatCannotBeLoadedAreReportedAndThePopupClosed()
        {
            var c = new UnityContainer();
            var events = new EventAggregator();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<IApplicationCommands>(null);
            c.RegisterInstance<ILogger>(Stand<ILogger>.Of());
            c.RegisterInstance<IUserSecurityPermissions>(null);
            c.RegisterType<IHotKeyConfigurationPopupView, View>();
            c.RegisterInstance<ILinkHotKeyService>(new UnreadableHotKeys());
            var shown = new List<string>();
            var loaded = new ManualResetEventSlim();
            events.GetEvent<DisplayMessageEvent>().Subscribe(m => shown.Add(m.MessageContents), true);
            events.GetEvent<StatusDialogCanceled>().Subscribe(s => loaded.Set(), true);
            var popup = c.Resolve<HotKeyConfigurationPopupViewModel>();

            popup.WindowState = PopupWindowState.Open;
            Assert.True(loaded.Wait(5000));
            SpinWait.SpinUntil(() => popup.WindowState == PopupWindowState.Closed, 5000);

            Assert.Equal(new[] { "The settings file is locked." }, shown);
            Assert.Equal(PopupWindowState.Closed, popup.WindowState);
        }
    }
}
