using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Tracking.Models;
using PriraVik.Desktop.Tracking.ViewModels;
using PriraVik.Desktop.Tracking.Views;
using Unity;
using Unity.Lifetime;
using Xunit;
using TrackRequest = PriraVik.BusinessObjects.Tracking.TrackRequest;

namespace PriraVik.Tests.ScreenJobs
{
    /// <summary>
    /// The Track screen: Track passes the chosen row's tracking number, which 080's track handler
    /// tracks through the carrier's ITrackShipment and shows in the tracking results popup.
    /// </summary>
    public class TrackingScreenTests
    {
        private sealed class Carrier : ITrackShipment
        {
            public TrackRequest Asked;
            public List<TrackReply> Track(TrackRequest r, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "")
            {
                Asked = r;
                return new List<TrackReply> { new TrackReply { TrackingNumber = r.Identifier, SignBy = "J.SMITH" } };
            }
        }

        private sealed class SingleView : ITrackSingleView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void TrackSendsTheChosenRowToTheCarrierAndShowsItsResult()
        {
            var carrier = new Carrier();
            var events = new EventAggregator();
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterInstance<ISettingsContext>(new SettingsContext());
            c.RegisterInstance<IUser>(new User());
            c.RegisterInstance<IIntegrationService>(new IntegrationService());
            c.RegisterType<ISettingsCollection, NetworkSettings>("Network");
            c.RegisterInstance(Stand<ILocationProvider>.Of(m => m.MethodName == "Country_Get" ? new List<Country> { new Country { Code = "US", Name = "United States" } } : null));
            c.RegisterInstance(Stand<ITransactionStore>.Of(m => m.MethodName == "ResolveTransacationProvider" && (Type)m.Args[0] == typeof(ITrackShipment) ? carrier : null));
            TrackingSingleViewModel shown = null;
            var opened = new ManualResetEventSlim();
            c.RegisterInstance(Stand<IApplicationCommands>.Of(m =>
            {
                if (m.MethodName == "OpenPopupView" && m.ArgCount == 2) { shown = m.Args[1] as TrackingSingleViewModel; opened.Set(); }
                return null;
            }));
            // As 080's module registers and starts them.
            c.RegisterType<ITrackingSingleViewModel, TrackingSingleViewModel>();
            c.RegisterType<ITrackSingleView, SingleView>();
            c.RegisterType<IHandleTrackEvent, HandleTrackEvent>(new ContainerControlledLifetimeManager());
            c.Resolve<IHandleTrackEvent>();
            var screen = new TrackingViewModel(null, events, c, new EnterpriseLibraryLoggerAdapter(), new UserSecurityPermissions());
            screen.Items.Add(new TrackResultItem(new TrackReply { TrackingNumber = "794600000001" }, 0));
            screen.Items.Add(new TrackResultItem(new TrackReply { TrackingNumber = "794600000002" }, 1));

            // The Track button passes the grid's chosen row's tracking number.
            TrackResultItem chosen = screen.Items[1];
            screen.TrackCommand.Execute(chosen.Item.TrackingNumber);

            Assert.True(opened.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal("794600000002", carrier.Asked.Identifier);
            Assert.Equal("J.SMITH", shown.TrackingResults.Single().SignBy);
        }
    }
}
