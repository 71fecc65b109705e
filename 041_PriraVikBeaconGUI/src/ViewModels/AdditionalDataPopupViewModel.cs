using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using PriraVik.Beacon.GUI.Events;
using PriraVik.Beacon.GUI.Models;
using PriraVik.Beacon.GUI.Views;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Beacon.GUI.ViewModels
{
    /// <summary>
    /// This is the view model for the popup view that will allow a user to select additional data
    /// for their shipment to be cloned.
    /// </summary>
    public class AdditionalDataPopupViewModel : PopupViewModelBase, IAdditionalDataPopupViewModel
    {
        #region Private Variables and Properties

        private readonly IEventAggregator _EventAggregator;
        private readonly IUnityContainer _Container;
        private readonly ILogger _Logger;
        private readonly IUserSecurityPermissions _SecurityRegistry;
        private ConfigValues configuration;

        private ObservableCollection<AdditionalData> _DataItems;
        public ObservableCollection<AdditionalData> DataItems
        {
            get => _DataItems;
            set
            {
                _DataItems = value;
                // GetCurrentMethod().Name is "set_DataItems" here, and Substring(4) drops "set_"
                // to give "DataItems". This only works while the call stays inside the setter.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        private string _uniqueID = "";

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Standard construction.  Using Unity.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="eventaggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        /// <param name="securityRegistry"></param>
        public AdditionalDataPopupViewModel(IAdditionalDataPopupView view,
            IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry) :
            base(view, container, "Additional Data Needed", "Beacon", "AdlDataNeeded", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            DataItems = new ObservableCollection<AdditionalData>();

            // This is one ID per popup instance. SetShipments returns it and every payload carries
            // it, so the listener can match an answer to its request. The handler is attached
            // after the base constructor has set the Closed state, so construction publishes no
            // cancel.
            _uniqueID = System.Guid.NewGuid().ToString();

            // I just want events that effect the WindowState Property.
            PropertyChanged += AdditionalDataPopupViewModel_PropertyChanged;
        }


        #endregion

        #region Implementation of IAdditionalDataPopupViewModel

        /// <summary>
        /// This is the method that is called when the dialog opens.  Passing in the collection of items to process
        /// for this user moment.  The list of shipments is used to package up the data per shipment so each data in the
        /// shipment collection gets its own list of items.  Also the list is used to populate the grid.
        /// </summary>
        /// <param name="items">This is a list of RecordBase items to be used to dynamically generate the
        /// list of items in the DataGrid.  And Validate.</param>
        /// <param name="data">This is the list of additional data to apply to each shipment.</param>
        public string SetShipments(List<ProcessItem> items, List<AdditionalDataItem> data, ConfigValues configurati)
        {
            configuration = configurati;

            // With null items nothing is added, but the ID is still returned. Items are appended,
            // not replacing earlier calls, because DataItems is never cleared here.
            if (items != null)
            {
                // Create a separate list of AdditionalData for each shipment.
                foreach (var i in items)
                {
                    List<AdditionalDataItem> Cl = new List<AdditionalDataItem>();
                    // data must not be null whenever items has entries. Each shipment gets its own
                    // list of Clone() results instead of sharing the data list.
                    foreach (var k in data)
                        Cl.Add(k.Clone());

                    // The scan date is copied only when the record has one, the configuration
                    // enables it and a CUSTOM_SCAN_DATE item exists. configurati must be non-null
                    // once a record has a scan time.
                    if (i.Record.CustomScanTime != null)
                    {
                        if (configurati.CustomScanDate == true)
                        {
                            if (Cl.Count(k1 => k1.UniqueKey == "CUSTOM_SCAN_DATE") > 0)
                            {
                                // Only the first item with that key receives the date.
                                Cl.First(k1 => k1.UniqueKey == "CUSTOM_SCAN_DATE").ValueDate = i.Record.CustomScanTime.Value;
                            }
                        }
                    }
                    DataItems.Add(new AdditionalData{DataItems = Cl, Shipment = i});
                }
            }

            //Return unique id for processing of return event
            return _uniqueID;
        }

        #endregion

        #region Public Properties and Commands

        private RelayCommand _SubmitCommand;

        public ICommand SubmitCommand
        {
            get
            {
                return _SubmitCommand ?? (_SubmitCommand = new RelayCommand(param =>
                {
                    // This is set before closing so the WindowState handler sees a submit and does
                    // not also publish a cancel. It is never reset, so any later close publishes
                    // nothing.
                    _submit = true;
                    //Close
                    WindowState = PopupWindowState.Closed;

                    // Notify the main module view model that I have data that it requested.  It can pass it back to the 
                    // running process already in flight.
                    _EventAggregator.GetEvent<AdditionalDataReturnedEvent>().Publish(new AdditionalDataReturnedPayload
                    {
                        Data = DataItems.ToList(),
                        GUID = _uniqueID,
                        Configuration = configuration
                    });
                }, param => true));
            }
        }

        private RelayCommand _CancelCommand;

        public ICommand CancelCommand
        {
            get
            {
                return _CancelCommand ?? (_CancelCommand = new RelayCommand(param =>
                {
                    // The list is cleared before closing, so the cancel payload that the handler
                    // publishes carries an empty Data list.
                    DataItems.Clear();
                    WindowState = PopupWindowState.Closed;
                }, param => true));
            }
        }

        #endregion

        #region Private Methods

        private bool _submit = false;

        /// <summary>
        /// Make sure to publish a cancel string, if the user did not submit.  This is an easy way to just look
        /// at the close event, instead of filtering through the potentially 4 sources for closing, the way the
        /// WindowState works.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdditionalDataPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every close without a submit, whatever its source, reports a cancel with the same
            // GUID. The listener can then release the process that is waiting on it.
            if(e.PropertyName == "WindowState" && WindowState == PopupWindowState.Closed && _submit == false)
            {
                _EventAggregator.GetEvent<AdditionalDataReturnedEvent>().Publish(new AdditionalDataReturnedPayload
                {
                    Data = DataItems.ToList(),
                    GUID = _uniqueID,
                    Configuration = configuration,
                    Cancel = true
                });
            }
        }

        #endregion
    }
}
