using System.Collections.Generic;
using System.IO;
using System.Threading;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.ViewModels;
using PriraVik.Tests.DataProviders;
using PriraVik.Tests.Infrastructure;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.DesktopShipping
{
    /// <summary>
    /// The Ship tab's Delete by tracking number over the shipping history that 027 keeps in the
    /// local database of the settings folder, the screen in the domain ShippingViewModelTests gives.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class ShippingDeleteTests
    {
        public ShippingDeleteTests(SettingsFolderFixture folder) { }

        [Fact]
        public void DeleteByTrackingNumber_FindsTheShippedRow() { ShippingViewModelTests.InOwnDomain("DeleteByTrackingNumber_FindsTheShippedRow"); }
    }

    public partial class ShippingViewModelTests
    {
        public static void DeleteByTrackingNumber_FindsTheShippedRow_Run()
        {
            LocalDatabase.Create(File.ReadAllText("SettingsPath.cfg").Trim(), ShippingProviderTests.Shipments);
            var s = Open(c =>
            {
                c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
                c.RegisterInstance(Stand<PriraVik.Client.Infrastructure.Authentication.IUser>.Of());
                new PriraVik.Shipping.Data.SQLProvider.DataProviderModule(c).Initialize();
            });
            try
            {
                s.Container.Resolve<IShipmentProvider>().Insert(new ShipmentWriteBackInformation { TrackingNumber = "794600000002", MasterTrackingNumber = "794600000002", OpenShipmentID = "12-000-002", AccountNumber = "123456789", ServiceType = ServiceType.Ground, Status = ShipmentStatus.Confirmed }, null, null);
                s.Container.RegisterInstance<IDeleteShipmentByTrackingNumberPopupViewModel>(new DeleteShipmentByTrackingNumberPopupViewModel(null, s.Events, s.Container, null, null));
                var popups = new List<PopupViewModelBase>();
                s.Events.GetEvent<OpenPopupWindow>().Subscribe(popups.Add);
                s.ViewModel.DeleteCommand.Execute(null);
                var popup = (DeleteShipmentByTrackingNumberPopupViewModel)Assert.Single(popups);
                // The user answers Yes; the popup hands the rows found to the screen.
                s.Events.GetEvent<ShowDialogBox>().Subscribe(b => s.Events.GetEvent<DialogBoxEvent>().Publish(new DialogBoxPayload { MessageBoxID = b.MessageBoxID, Status = DialogBoxStatus.Yes }), true);
                var found = new List<DeleteShipmentOrPackagePayload>();
                var done = new ManualResetEventSlim();
                s.Events.GetEvent<DeleteShipmentOrPackageEvent>().Subscribe(p => { found.AddRange(p); done.Set(); }, true);
                s.Events.GetEvent<DisplayMessageEvent>().Subscribe(m => done.Set(), true);
                popup.ID = "794600000002";
                popup.DeleteCommand.Execute(null);

                Assert.True(done.Wait(20000));
                Assert.Equal("794600000002", Assert.Single(found).TrackingNumber);
                // The void goes with the row's service, from which the engine takes the tracking type.
                Assert.True(SpinWait.SpinUntil(() => s.Engine.Deleted.Count == 1, 10000));
                Assert.Equal(ServiceType.Ground, s.Engine.Deleted[0].Service);
            }
            finally
            {
                s.Events.GetEvent<ExitApplicationNotification>().Publish("");
            }
        }
    }
}
