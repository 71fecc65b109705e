/*
 * Backs a popup where a pre-assigned tracking number and a form number are typed in and held as
 * two strings that raise change notifications for the view. TrackingNumberData converts between
 * those strings and a PreAssignedTrackingNumber object in both directions: reading it builds a new
 * object from them, and writing it copies an object's values into them. The caller must set
 * LANNEVELForm before the user saves, because SaveCommand reads it at that moment to choose which
 * of two events carries the data. Save and Cancel both close the window, but only Save publishes
 * anything; Clear empties both fields and leaves the window open.
 */
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Modularity.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using System.Windows.Input;
using PriraVik.Desktop.Shipping.Views;
using PriraVik.Desktop.Shipping.Helpers;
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
using PriraVik.BusinessObjects.Shipping.ViewValidation;
using PriraVik.Desktop.Shipping.Objects;
using PriraVik.BusinessObjects.Printing.Ship;
using PriraVik.Client.Infrastructure.CrossCutting.LogMessage;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// Popup that collects a pre-assigned tracking number and form ID. On save it publishes them to
    /// either the package or the shipment, depending on LANNEVELForm.
    /// </summary>
    public class PreassignedTrackingNumberPopupViewModel : PopupViewModelBase, IPreassignedTrackingNumberPopupViewModel
    {
        #region Private Members
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private string _TrackingNumber;
        private string _FormNumber;
        private RelayCommand _ClearCommand;
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        #endregion
        #region Constructor
        /// <summary>
        /// The title, area and screen name go to the base class, and the popup starts closed. Both
        /// strings start as empty text rather than null, so a Save made before any typing publishes
        /// empty strings.
        /// </summary>
        public PreassignedTrackingNumberPopupViewModel(IPreassignedTrackingNumberPopupView view, IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Pre-Assigned Tracking Number", "Shipping", "PreassignedTrackingNumber", PopupWindowState.Closed)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            this.TrackingNumber = "";
            this.FormNumber = "";
            this.LANNEVELForm = false;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Assigning it raises no change notification. It only matters when SaveCommand runs: true
        /// sends the data to the package event, and false, the constructor's default, sends it to
        /// the shipment event.
        /// </summary>
        public bool LANNEVELForm { get; set; }
        public PreAssignedTrackingNumber TrackingNumberData
        {
            get
            {
                // A new object is built on every read, so changes made to a returned object do not
                // flow back into the popup. PreAssignFlag is always set to true here.
                PreAssignedTrackingNumber f = new PreAssignedTrackingNumber();
                f.FormID = this.FormNumber;
                f.TrackingNumber = this.TrackingNumber;
                f.PreAssignFlag = true;
                return f;
            }
            set
            {
                // A null value resets both fields to empty strings instead of keeping the previous
                // numbers.
                if (value == null)
                {
                    this.TrackingNumber = "";
                    this.FormNumber = "";
                }
                else
                {
                    this.TrackingNumber = value.TrackingNumber;
                    this.FormNumber = value.FormID;
                }
            }
        }
        public string TrackingNumber
        {
            get
            {
                return this._TrackingNumber;
            }
            set
            {
                this._TrackingNumber = value;
                this.OnPropertyChanged("TrackingNumber");
            }
        }
        public string FormNumber
        {
            get
            {
                return this._FormNumber;
            }
            set
            {
                this._FormNumber = value;
                this.OnPropertyChanged("FormNumber");
            }
        }
        #endregion
        #region Commands
        public ICommand ClearCommand
        {
            get
            {
                if (this._ClearCommand == null)
                {
                    this._ClearCommand = new RelayCommand((param) =>
                    {
                        // Dropping FocusStart to false and raising it again after the fields are
                        // emptied gives the base class a false-to-true change, even when the flag
                        // was already true.
                        FocusStart = false;
                        this.TrackingNumber = "";
                        this.FormNumber = "";
                        FocusStart = true;
                    }, (param) => true);
                }
                return this._ClearCommand;
            }
        }
        public ICommand SaveCommand
        {
            get
            {
                if (this._SaveCommand == null)
                {
                    this._SaveCommand = new RelayCommand((param) =>
                    {
                        // TrackingNumberData is read at publish time, so subscribers receive a
                        // snapshot of the current text. The window closes only after the publish
                        // call returns.
                        if (LANNEVELForm)
                            this._EventAggregator.GetEvent<UpdatePreassignedTrackingNumbersPackage>().Publish(this.TrackingNumberData);
                        else
                            this._EventAggregator.GetEvent<UpdatePreassignedTrackingNumbersShipment>().Publish(this.TrackingNumberData);
                        this.WindowState = PopupWindowState.Closed;
                    }, (param) => true);
                }
                return this._SaveCommand;
            }
        }
        public ICommand CancelCommand
        {
            get
            {
                if (this._CancelCommand == null)
                {
                    this._CancelCommand = new RelayCommand((param) =>
                    {
                        // Cancel closes without publishing, so the typed values remain in this
                        // instance's fields until Clear or the TrackingNumberData setter resets
                        // them.
                        this.WindowState = PopupWindowState.Closed;
                    }, (param) => true);
                }
                return this._CancelCommand;
            }
        }
        #endregion
    }
}
