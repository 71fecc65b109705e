/*
 * Backs a popup that shows the charges for one service as up to three text blocks: list, net and
 * one-rate. Setting Charges is the single entry point: it stores the DisplayedCharges, rebuilds
 * the three strings through UpdateCharges and formatItem, and then raises notifications for the
 * strings and the visibility flags. Each block starts with the service name, taken from a
 * Description attribute on the ServiceType member when there is one. The tracking number and
 * billed weight follow, and the block ends with that charge's own FormattedString. A block is
 * marked visible only when its charge exists and has a nonzero NetCharge.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Modularity.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Views;
using PriraVik.Desktop.Shipping.Helpers;
using PriraVik.Desktop.Shipping.Objects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Adapters.Logging.Exceptions;
using PriraVik.Client.Infrastructure.Controls.Exceptions;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Client.Infrastructure.Services.Exceptions;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.BusinessObjects.Client;
using PriraVik.Client.Infrastructure.Adapters.Data.Services;
using PriraVik.Client.Infrastructure.Configuration;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Shipping.ServiceAvailability;
using PriraVik.Desktop.Shipping.ApplicationState;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class ShipmentChargesPopupViewModel : PopupViewModelBase, IShipmentChargesPopupViewModel
    {
        #region Private Members
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private Shipment _Shipment;
        private RelayCommand _CloseCommand;
        private DisplayedCharges _Charges;
        private string _NetCharge;
        private string _ListCharge;
        private string _OneRateCharge;
        #endregion
        #region Constructor
        //
        // Injection Constructor
        //
        public ShipmentChargesPopupViewModel(IShipmentChargesPopupView view, IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Shipment Charges", "Shipping", "SingleServiceShipmentChargesScreen", PopupWindowState.Closed)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            // Assigning null through the setter, instead of leaving the field unset, runs
            // UpdateCharges, so the three strings start as empty text rather than null.
            this.Charges = null;
            this.Shipment = new Shipment();
        }
        #endregion
        #region Pubic and Private Methods
        private void UpdateCharges()
        {
            // A missing DisplayedCharges or missing inner charges blanks all three strings.
            // Otherwise each string is formatted separately, and formatItem returns an empty
            // string for a null charge.
            if (this.Charges == null || this.Charges.Charges == null)
            {
                this.ListCharge = "";
                this.NetCharge = "";
                this.OneRateCharge = "";
            }
            else
            {
                this.ListCharge = formatItem(this.Charges.Charges.ListCharge);
                this.NetCharge = formatItem(this.Charges.Charges.NetCharge);
                this.OneRateCharge = formatItem(this.Charges.Charges.OneRateCharge);
            }
        }
        #endregion
        #region Properties
        public bool OneRateVisible
        {
            get
            {
                if (Charges == null)
                    return false;
                if (Charges.Charges == null)
                    return false;
                // The test uses the NetCharge inside the Charge object, so a one-rate charge that
                // is present but has a net amount of 0 still hides its block. ListVisible and
                // NetVisible below apply the same test to their own charges.
                if (Charges.Charges.OneRateCharge == null || Charges.Charges.OneRateCharge.NetCharge == 0)
                    return false;
                return true;
            }
        }
        public bool NetVisible
        {
            get
            {
                if (Charges == null)
                    return false;
                if (Charges.Charges == null)
                    return false;
                if (Charges.Charges.NetCharge == null || Charges.Charges.NetCharge.NetCharge == 0)
                    return false;
                return true;
            }
        }
        public bool ListVisible
        {
            get
            {
                if (Charges == null)
                    return false;
                if (Charges.Charges == null)
                    return false;
                if (Charges.Charges.ListCharge == null || Charges.Charges.ListCharge.NetCharge == 0)
                    return false;
                return true;
            }
        }
        /// <summary>
        /// Property to hold the Shipment object
        /// </summary>
        public Shipment Shipment
        {
            get
            {
                return _Shipment;
            }
            set
            {
                this._Shipment = value;
            }
        }
        #endregion
        #region Commands
        public ICommand CloseCommand
        {
            get
            {
                if (this._CloseCommand == null)
                {
                    this._CloseCommand = new RelayCommand((param) =>
                    {
                        this.WindowState = PopupWindowState.Closed;
                    }, (param) => true);
                }
                return this._CloseCommand;
            }
        }
        #endregion
        #region Private Methods
        private string formatItem(Charge c)
        {
            if (this.Charges == null)
                return "";
            if (c == null)
                return "";
            // Billed weight uses the format 0.0, so 12.34 is shown as 12.3 and 7 as 7.0.
            // Charges.Charges is not checked for null here; the method relies on UpdateCharges
            // calling it only after that check.
            string ret = "";
            ret += "Service: " + this.Service + "\n";
            ret += "Tracking No: " + this.Charges.TrackingNumber + "\n";
            ret += "Billed Weight: " + this.Charges.Charges.BilledWeight.ToString("0.0") + "\n";
            ret += c.FormattedString;
            return ret;
        }
        private string Service
        {
            get
            {
                if (this.Charges == null) return "";
                // ServiceType.NONE is shown as an empty service name.
                if (this.Charges.Service == ServiceType.NONE) return "";
                // The enum member's field is looked up by name and searched for a
                // DescriptionAttribute. SingleOrDefault yields null when there is none, and the
                // member name from ToString is shown instead.
                var attr = ((Enum)this.Charges.Service).GetType().GetField(this.Charges.Service.ToString()).GetCustomAttributes(
                typeof(System.ComponentModel.DescriptionAttribute), false).SingleOrDefault() as System.ComponentModel.DescriptionAttribute;
                return attr == null ? this.Charges.Service.ToString() : attr.Description;
            }
        }
        #endregion
        #region Public Properties
        public DisplayedCharges Charges
        {
            get
            {
                return this._Charges;
            }
            set
            {
                _Charges = value;
                OnPropertyChanged("Charges");
                // UpdateCharges runs before the notifications below, so bound views read strings
                // and visibility flags that already reflect the new Charges.
                UpdateCharges();
                OnPropertyChanged("NetCharge");
                OnPropertyChanged("ListCharge");
                OnPropertyChanged("OneRate");
                OnPropertyChanged("NetVisible");
                OnPropertyChanged("ListVisible");
                OnPropertyChanged("OneRateVisible");
            }
        }
        public string NetCharge
        {
            get
            {
                return _NetCharge;
            }
            set
            {
                _NetCharge = value;
                OnPropertyChanged("NetCharge");
            }
        }
        public string ListCharge
        {
            get
            {
                return _ListCharge;
            }
            set
            {
                _ListCharge = value;
                OnPropertyChanged("ListCharge");
            }
        }
        public string OneRateCharge
        {
            get
            {
                return _OneRateCharge;
            }
            set
            {
                _OneRateCharge = value;
                // Inside this setter, GetCurrentMethod returns set_OneRateCharge, and Substring(4)
                // removes the set_ prefix, giving OneRateCharge as the name in the notification.
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        #endregion
    }
}
