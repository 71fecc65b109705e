using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Views;
using Unity;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels
{
    public interface IAddPackagesToShipmentPopupViewModel : IViewModel { }

    /// <summary>
    /// Popup of the add-packages batch action: lists the saved boxes of the user, their groups and
    /// the site; OK puts the checked boxes into the shared IBatchPackageCollection. OK and Cancel
    /// both publish PackageSelectedEvent, which releases the waiting action.
    /// </summary>
    public class AddPackagesToShipmentPopupViewModel : PopupViewModelBase, IAddPackagesToShipmentPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;

        public AddPackagesToShipmentPopupViewModel(IAddPackagesToShipmentPopupView view, IEventAggregator eventaggregator, IUnityContainer container)
            : base(view, container, "Add Packages", Models.ModuleName.Name, "AddPackagesToShipment")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            Packages = new ObservableCollection<SelectedPackage>();
            int? userId = null;
            List<int> groups = new List<int>();
            IUser user = _Container.IsRegistered<IUser>() ? _Container.Resolve<IUser>() : null;
            if (user != null && user.IsAuthenticated)
            {
                userId = user.UserId;
                groups.AddRange(user.Groups.Where(g => g.GroupId.HasValue).Select(g => g.GroupId.Value));
            }
            foreach (BoxItem b in _Container.Resolve<IBoxProvider>().Get(userId, groups, true))
                Packages.Add(new SelectedPackage() { Box = b });
        }

        public ObservableCollection<SelectedPackage> Packages { get; private set; }

        private RelayCommand _OKCommand;
        public ICommand OKCommand
        {
            get
            {
                if (_OKCommand == null)
                    _OKCommand = new RelayCommand(param =>
                    {
                        IBatchPackageCollection p = _Container.Resolve<IBatchPackageCollection>();
                        p.SelectedBoxes = Packages.Where(b => b.Selected).Select(b => b.Box).ToList();
                        p.Populated = true;
                        Close();
                    }, param => true);
                return _OKCommand;
            }
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(param => Close(), param => true);
                return _CancelCommand;
            }
        }

        private void Close()
        {
            WindowState = PopupWindowState.Closed;
            _EventAggregator.GetEvent<PackageSelectedEvent>().Publish("PackageSelected");
        }
    }
}
