using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.Services;
using PriraVik.Tests.Data;
using ToolboxService;
using Unity;
using Unity.Lifetime;
using Xunit;
using SenderProvider = PriraVik.Data.SQLProvider.SenderProvider;

namespace PriraVik.Tests.Link
{
    /// <summary>
    /// A sender change is announced under both names the program listens to: the Link engine,
    /// waiting for the sender's ID, registers its saved hot keys once a job has chosen a sender.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class SenderChangeTests
    {
        [Fact]
        public void ASenderChosenByAJobRegistersTheLinkHotKeys()
        {
            LocalDatabase.Create();
            IUnityContainer c = LocalDatabase.Container();
            c.RegisterType<ISenderProvider, SenderProvider>();
            c.RegisterType<ICurrentSender, CurrentSenderService>(new ContainerControlledLifetimeManager());
            c.RegisterType<ISenderHelper, TaaSSenderHelperService>(new ContainerControlledLifetimeManager());
            c.RegisterType<ILinkHotKeyService, LinkHotKeyService>();
            c.Resolve<SenderProvider>().Insert(DataProviderTests.NewSender("Main Dock"), null, null);
            c.Resolve<ILinkHotKeyService>().Save(new List<HotKey> { new HotKey { Key = "F7", CTRL = true } });

            var events = c.Resolve<IEventAggregator>();
            var registered = new List<string>();
            events.GetEvent<RegisterHotKeyEvent>().Subscribe(p => registered.Add(p.HotKeyUniqueID), true);
            var link = c.Resolve<HandleBatchEdit>();
            var shell = c.Resolve<ShellAbstract>();

            events.GetEvent<ChangeSenderRequested>().Publish("main dock");

            Assert.Equal(new[] { "LINK_CTRL+F7" }, registered);
            System.GC.KeepAlive(link);
            System.GC.KeepAlive(shell);
        }
    }
}
