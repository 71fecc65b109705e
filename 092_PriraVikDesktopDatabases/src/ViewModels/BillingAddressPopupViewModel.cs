using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.Events;
using PriraVik.Desktop.Databases.Views;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// Popup of the Web Service Accounts screen for a billing address that differs from the
    /// account's: the screen prefills BillingAddress, OK hands it back through BillingAddressEvent.
    /// </summary>
    public class BillingAddressPopupViewModel : PopupViewModelBase, IBillingAddressPopupViewModel
    {
        private readonly IEventAggregator _eventaggregator;

        public BillingAddressPopupViewModel(IBillingAddressPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Billing Address", "Databases", "BillingAddress", PopupWindowState.Start)
        {
            _eventaggregator = eventaggregator;
            BillingAddress = new Address();
        }

        private Address _BillingAddress;
        public Address BillingAddress
        {
            get { return _BillingAddress; }
            set { _BillingAddress = value; OnPropertyChanged("BillingAddress"); }
        }

        private RelayCommand _OkayCommand;
        public ICommand OkayCommand
        {
            get
            {
                return _OkayCommand ?? (_OkayCommand = new RelayCommand(param =>
                {
                    _eventaggregator.GetEvent<BillingAddressEvent>().Publish(BillingAddress);
                    WindowState = PopupWindowState.Closed;
                }, param => true));
            }
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get { return _CancelCommand ?? (_CancelCommand = new RelayCommand(param => WindowState = PopupWindowState.Closed, param => true)); }
        }
    }
}
