using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using PriraVik.Beacon.GUI.Events;
using PriraVik.Beacon.GUI.ViewModels;
using PriraVik.Client.Infrastructure;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Tests.Data;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.Popups
{
    /// <summary>
    /// The shell's popup region shows every view it holds, so a popup leaves the screen only when
    /// the shell's commands take its view out. 041's Process Records popup puts itself away with
    /// Hidden, on which it reports that the import was cancelled.
    /// </summary>
    public class PopupCloseTests
    {
        class View : PriraVik.Beacon.GUI.Views.IModifyImportRecordsPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        IUnityContainer _c = LocalDatabase.Container();
        IRegion _popups = new AllActiveRegion { Name = RegionNames.PopupRegion };
        List<string> _cancels = new List<string>();

        public PopupCloseTests()
        {
            var regions = new RegionManager();
            _c.RegisterInstance<IRegionManager>(regions);
            // The popup lists 096's billing codes and airbill types; none are needed here.
            _c.RegisterInstance(Stand<IChargeableCodeProvider>.Of());
            _c.RegisterInstance(Stand<IAirBillTypeProvider>.Of());
            _c.RegisterInstance<IApplicationCommands>(_c.Resolve<Desktop.Client.Services.ApplicationCommands>());
            regions.Regions.Add(_popups);
            _c.Resolve<IEventAggregator>().GetEvent<CancelFileImportEvent>().Subscribe(s => _cancels.Add(s), ThreadOption.PublisherThread, true);
        }

        /// <summary>Opened as the shell opens a published popup.</summary>
        ModifyImportRecordsPopupViewModel Open(ModifyImportRecordsPopupViewModel popup = null)
        {
            if (popup == null)
            {
                _c.RegisterInstance<PriraVik.Beacon.GUI.Views.IModifyImportRecordsPopupView>(new View());
                popup = _c.Resolve<ModifyImportRecordsPopupViewModel>();
            }
            popup.WindowState = PopupWindowState.Open;
            _c.Resolve<IApplicationCommands>().OpenPopupView(popup.Caption, popup);
            return popup;
        }

        [Fact]
        public void APopupPutAwayWithHiddenLeavesTheRegionAfterItsHandlerRan()
        {
            var popup = Open();
            Assert.Contains(popup.View, _popups.Views);

            ((ICommand)popup.CancelCommand).Execute(null);

            Assert.Equal(new[] { "Cancel" }, _cancels);
            Assert.Empty(_popups.Views);
        }

        [Fact]
        public void APopupOpenedOverAnotherLeavesItOpenUntilItClosesItself()
        {
            var under = Open();
            var over = Open();
            Open(over);
            Assert.Empty(_cancels);
            Assert.Equal(2, _popups.Views.Count());

            ((ICommand)over.CancelCommand).Execute(null);

            Assert.Equal(new object[] { under.View }, _popups.Views.ToArray());
            Assert.Equal(PopupWindowState.Open, under.WindowState);
        }
    }
}
