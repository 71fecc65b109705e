/*
 * Drives a popup for confirming or editing an already open shipment. A scanned or typed tracking
 * number is normalized by the TrackingNumber setter, which loads recipient and status from
 * IShipmentProvider and moves focus to the weight box. Scale readings arrive through two
 * aggregator events into HandleScaleRead. It writes Weight, and any measured Dimensions, unless
 * the user has typed a weight; that choice is held in _WeightManuallyTypedInIgnoreScaleRead and
 * reset when the shared ShipScreenFocus object reports a change while the weight box is flagged.
 * ConfirmCommand publishes the collected values as ConfirmOpenShipmentEditOptions, and a true
 * ConfirmOpenShipmentStatusEvent clears the form.
 */
namespace PriraVik.Desktop.Shipping.ViewModels
{
    #region using directives

    using PriraVik.BusinessObjects.Shipping;
    using Recipient = PriraVik.Shipping.Integration.Recipient;
    using PriraVik.BusinessObjects.Shipping.Common;
    using PriraVik.BusinessObjects.Shipping.DataProviders;
    using PriraVik.BusinessObjects.Shipping.Enums;
    using PriraVik.BusinessObjects.Shipping.Events;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Desktop.Shipping.Events;
    using PriraVik.Desktop.Shipping.Models;
    using PriraVik.Desktop.Shipping.Util;
    using PriraVik.Desktop.Shipping.Validation;
    using PriraVik.Desktop.Shipping.Views;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;
    using System.Windows.Threading;
    using ScaleReadEvent = PriraVik.Client.Infrastructure.Events.ScaleReadEvent;

    #endregion	// using directives

    /// <summary>
    /// Implements IDisposable so the three aggregator subscriptions made in the constructor can be
    /// removed; whoever creates the instance is responsible for calling Dispose.
    /// </summary>
    public class EditOpenShipmentPopupViewModel : 
        PopupViewModelBase,
        IEditOpenShipmentPopupViewModel,
        IDisposable
    {
        #region variables

        /// <summary>
        /// Shared Prism event aggregator. It is the source of scale and confirm-status events and
        /// the target of status-line, force-read and confirm-edit publications.
        /// </summary>
        private IEventAggregator    _EventAggregator    = null;
        /// <summary>
        /// Container used to resolve IShipmentProvider on every tracking-number lookup.
        /// </summary>
        private IUnityContainer     _Container          = null;
        private ILogger _Logger = null;
        
        private IUserSecurityPermissions _SecurityRegistry = null;
        /// <summary>
        /// Backing field for the shared focus object; the ShipScreenFocusManager setter keeps the
        /// PropertyChanged subscription matched to whichever instance is held here.
        /// </summary>
        private ShipScreenFocus _ShipScreenFocusManager = null;

        #endregion // variables	

        #region constructors

        /// <summary>
        /// Puts the form into an empty state through the property setters, then subscribes.
        /// Assigning an empty TrackingNumber stays below the 12-character lookup threshold, so it
        /// does not reach ShipScreenFocusManager, which is still null at this point.
        /// </summary>
        public EditOpenShipmentPopupViewModel
        (
            IEditOpenShipmentPopupView  view,
            IEventAggregator            eventaggregator,
            IUnityContainer             container,
            ILogger                     logger,
            IUserSecurityPermissions    securityRegistry 
        )
            : base(view, container, "Edit Open Shipment", "Shipping", "EditOpenShipment", PopupWindowState.WindowedMinimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Running the Weight setter here also sets CanConfirm to false, because the weight is
            // zero.
            this.Weight = 0;
            this.Recipient = new Recipient();
            this.TrackingNumber = "";
            this.DimensionTypes = new ObservableCollection<DimensionMeasurementType>();
            this.Dimensions = new Dimensions();
            this.DimensionList = new ObservableCollection<Dimensions>();
            this.SelectedDimensionItem = new Dimensions();
            // Starting checked makes the ConfirmShipmentChecked setter give the button its confirm
            // caption.
            this.ConfirmShipmentChecked = true;
            
            // Both scale events feed the same handler, and Dispose must remove each of the three
            // subscriptions made here.
            _EventAggregator.GetEvent<ConfirmOpenShipmentStatusEvent>().Subscribe(HandleConfirmEvent);
            _EventAggregator.GetEvent<ScaleReadEvent>().Subscribe(HandleScaleRead);
            _EventAggregator.GetEvent<ScaleReadFromShippingViewModel>().Subscribe(HandleScaleRead);
        }
        
        /// <summary>
        /// Applies a scale reading to the popup. ReadWeight is cleared first, so no stale hint
        /// survives a new reading, even a null or ignored one. A reading is used only while the
        /// focus object flags the weight box; otherwise it is dropped.
        /// </summary>
        void HandleScaleRead(ScaleResults r)
        {
            ReadWeight = "";
            if (r == null)
                return;

            if (ShipScreenFocusManager.ConfirmEdit_Weight)
            {
                // A scale error goes to the shipping status line and leaves Weight and Dimensions
                // unchanged.
                if (r.Error)
                {
                    _EventAggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Scale Error: " + r.Message);
                    return;
                }
                
                // After the user has typed a weight, a positive reading appears only as a hint and
                // the typed Weight is kept; for example, a reading of 3 becomes "(read: 3.0)".
                // Null or non-positive readings produce no hint.
                if (_WeightManuallyTypedInIgnoreScaleRead)
                {
                    if ((r.Weight != null) && r.Weight > 0)
                    {
                        var i = Convert.ToDouble(r.Weight.Value);
                        ReadWeight = string.Format("(read: {0})", i.ToString("0.0"));
                    }
                }
                else
                {
                    // if ShipScreenFocusManager.ConfirmEdit_Weight == true (the Weight is enabled and/or focused on the Confirm/Edit popup right now)
                    // then accept the Weight from the Scale (place in Weight box on Confirm/Edit popup)
                    if ((r.Weight != null) && r.Weight > 0)
                    {
                        ReadWeight = "";                    // clear manual-entry
                        Weight = Convert.ToDouble(r.Weight.Value);  // place weight scale read on txtWeight on Confirm/Edit popup

                        // Measured dimensions replace the popup's dimensions.
                        if (r.DimensionsRead)
                        {
                            // Assigning a new Dimensions object, rather than editing the current
                            // one, makes the Dimensions setter raise its change notification; the
                            // units are converted with ToShipping.
                            var dims = new Dimensions();
                            dims.Height = r.Dimensions.Height;
                            dims.Width = r.Dimensions.Width;
                            dims.Length = r.Dimensions.Length;
                            dims.MeasurementType = r.Dimensions.Units.ToShipping();
                            this.Dimensions = dims;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Shared focus state for the popup's fields. The setter moves the PropertyChanged
        /// subscription from the old instance to the new one, so one focus object drives this view
        /// model at a time, and then flags the weight box.
        /// </summary>
        public ShipScreenFocus ShipScreenFocusManager
        {
            get
            {
                return _ShipScreenFocusManager;
            }
            set
            {
                if (_ShipScreenFocusManager != null)
                    _ShipScreenFocusManager.PropertyChanged -= _ShipScreenFocusManager_PropertyChanged;
                
                _ShipScreenFocusManager = value;
                
                if (_ShipScreenFocusManager != null)
                    _ShipScreenFocusManager.PropertyChanged += _ShipScreenFocusManager_PropertyChanged;
                
                OnPropertyChanged("ShipScreenFocusManager");
                // This runs after the handler is attached, so any notification the focus object
                // raises for this change reaches _ShipScreenFocusManager_PropertyChanged. The
                // assigned value must not be null here.
                ShipScreenFocusManager.ConfirmEdit_Weight = true;
            }
        }

        /// <summary>
        /// Reacts to any property change on the focus object, not only the weight flag. The flag
        /// reset and the forced read happen only while the weight box is flagged.
        /// </summary>
        void _ShipScreenFocusManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // if the user switches-to or off Weight box, restart scale reading (force it to send reading to SV)
            // and clear the manual-enter flag to resume accepting scale weight updates.
            if (ShipScreenFocusManager.ConfirmEdit_Weight)
            {
                _WeightManuallyTypedInIgnoreScaleRead = false;
                _EventAggregator.GetEvent<ScaleForceRead>().Publish("Confirm/Edit shipment view model");
            }

            // Re-raising the view model's own property lets bindings that go through
            // ShipScreenFocusManager pick up the nested change.
            this.OnPropertyChanged("ShipScreenFocusManager");
        }

        #endregion // constructors

        #region EventAggregator handling

        /// <summary>
        /// Clears the form when the aggregator reports a successful confirm; a false result leaves
        /// the entered values in place.
        /// </summary>
        private void HandleConfirmEvent(bool result)
        {
            if (result)
            {
                Clear();
            }
        }

        #endregion EventAggregator handling

        #region properties

        private ShipmentWriteBackInformation _ShipmentInfo;
        /// <summary>
        /// Stored only. The setter raises no change notification, and LoadShipmentInfo does not
        /// assign this property.
        /// </summary>
        public ShipmentWriteBackInformation ShipmentInfo
        {
            get { return _ShipmentInfo; }
            set
            {
                _ShipmentInfo = value;
            }
        }

        private PriraVik.BusinessObjects.Shipping.ShipmentStatus _Status;
        /// <summary>
        /// Set by LoadShipmentInfo and Clear. CanConfirm reads Status only when Weight is assigned,
        /// so a status change affects CanConfirm at the next Weight assignment.
        /// </summary>
        public PriraVik.BusinessObjects.Shipping.ShipmentStatus Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                this.OnPropertyChanged("Status");
            }
        }
        /// <summary>
        /// Resolves the shipment provider from the container on every call. It copies the fetched
        /// company, contact, first address line, city, state and postal code into the existing
        /// Recipient instance. Because the Recipient setter does not run, the explicit Recipient
        /// notification at the end is what refreshes the bound fields.
        /// </summary>
        private void LoadShipmentInfo(string trackingNumber)
        {
            IShipmentProvider provider = this._Container.Resolve<IShipmentProvider>();
            ShipmentWriteBackInformation info = provider.Get(trackingNumber);

            Recipient.CompanyName = info.Company;
            Recipient.ContactName = info.Contact;
            Recipient.Address1 = info.Address1;
            Recipient.City = info.City;
            Recipient.State = info.State;
            Recipient.PostalCode = info.Zip;
            Status = info.Status;
            OnPropertyChanged("Recipient");
        }
        
        private Recipient _Recipient;
        /// <summary>
        /// The constructor and Clear replace the whole Recipient, while LoadShipmentInfo edits it
        /// in place.
        /// </summary>
        public Recipient Recipient
        {
            get
            {
                return _Recipient;
            }
            set
            {
                _Recipient = value;
                this.OnPropertyChanged("Recipient");
            }
        }

        private double _Weight;
        /// <summary>
        /// Each assignment recomputes CanConfirm from the current Status. For example, Status Open
        /// with Weight 2.5 gives true, while a Weight of 0 or any Status other than Open gives
        /// false.
        /// </summary>
        public double Weight
        {
            get { return _Weight; }
            set
            {
                _Weight = value;
                this.OnPropertyChanged("Weight");
                this.CanConfirm = Status == ShipmentStatus.Open && Weight > 0;
            }
        }

        private Dimensions _Dimensions;
        /// <summary>
        /// Working dimensions that ConfirmCommand sends. They are filled from the scale or from a
        /// clone of SelectedDimensionItem.
        /// </summary>
        public Dimensions Dimensions
        {
            get
            {
                return _Dimensions;
            }
            set
            {
                _Dimensions = value;
                this.OnPropertyChanged("Dimensions");
            }
        }

        private ObservableCollection<DimensionMeasurementType> _DimensionTypes;
        public ObservableCollection<DimensionMeasurementType> DimensionTypes
        {
            get
            {
                return _DimensionTypes;
            }
            set
            {
                _DimensionTypes = value;
                this.OnPropertyChanged("DimensionTypes");
            }
        }

        private ObservableCollection<Dimensions> _DimensionList;
        /// <summary>
        /// Assigning a non-empty list also selects its first entry, which runs the
        /// SelectedDimensionItem setter; an empty list leaves the selection unchanged.
        /// </summary>
        public ObservableCollection<Dimensions> DimensionList
        {
            get
            {
                return _DimensionList;
            }
            set
            {
                _DimensionList = value;
                this.OnPropertyChanged("DimensionList");
                if (this.DimensionList.Count > 0)
                {
                    this.SelectedDimensionItem = this.DimensionList[0];
                }
            }
        }

        private Dimensions _SelectedDimensionItem;
        /// <summary>
        /// Selecting an entry whose height, width and length are all positive copies a clone into
        /// Dimensions, so later edits to Dimensions do not alter the list entry. An entry with any
        /// dimension missing or non-positive changes only the selection.
        /// </summary>
        public Dimensions SelectedDimensionItem
        {
            get
            {
                return _SelectedDimensionItem;
            }
            set
            {
                _SelectedDimensionItem = value;
                this.OnPropertyChanged("SelectedDimensionItem");

                if (value == null)
                    return;

                if (value.Height > 0 
                    && value.Width > 0 
                    && value.Length > 0)
                {
                    this.Dimensions = (Dimensions)(value.Clone());
                    // When the list's first entry has no Length, the selection snaps back to that
                    // entry after the copy. The reassignment runs this setter again, but the null
                    // Length fails the positive check, so the recursion stops after one level. For
                    // example, picking a 10x8x6 entry sets Dimensions to 10x8x6 and reselects
                    // entry 0.
                    if (this.DimensionList.Count > 0)
                        if (DimensionList[0].Length == null)
                        {
                            SelectedDimensionItem = DimensionList[0];
                            OnPropertyChanged("SelectedDimensionItem");
                        }
                }
            }
        }

        private bool _CanConfirm;
        /// <summary>
        /// Assigned only by the Weight setter; it raises its own change notification.
        /// </summary>
        public bool CanConfirm
        {
            get { return _CanConfirm; }
            set
            {
                _CanConfirm = value;
                this.OnPropertyChanged("CanConfirm");
            }
        }

        private string _TrackingNumber;
        /// <summary>
        /// Normalizes a scanned or typed tracking number. Each length check tests the raw value, so
        /// only the branch matching the input's length applies. The value must be non-null; Clear
        /// and the constructor pass an empty string, which stays below the lookup threshold.
        /// </summary>
        public string TrackingNumber
        {
            get { return _TrackingNumber; }
            set
            {
                _TrackingNumber = value;
                // A 34-character value keeps its last 14 characters (positions 20 through 33). If
                // it starts with "00", the whole value with every leading zero removed is kept
                // instead.
                if(value.Length == 34)
                {
                    _TrackingNumber = value.Substring(20, 14);
                    if(value.StartsWith("00"))
                    {
                        _TrackingNumber = value.TrimStart(new Char[] { '0' });
                    }
                }
                // A 14-character value starting with "00" loses those two characters, leaving 12,
                // which is exactly enough to trigger the lookup below.
                if (value.Length == 14
                    && value.StartsWith("00"))
                {
                    _TrackingNumber = value.Substring(2, 12);
                }
                // A 22-character value drops its first two characters, leaving 20.
                if (value.Length == 22)
                {
                    _TrackingNumber = value.Substring(2, 20);
                }
                // Only numbers of at least 12 characters after normalization are looked up. The
                // lookup needs a provider registered in the container, and the focus change needs
                // ShipScreenFocusManager to be set.
                if (_TrackingNumber.Length >= 12)
                {
                    LoadShipmentInfo(_TrackingNumber);
                    
                    // force focus onto Weight box...
                    ShipScreenFocusManager.ConfirmEdit_Weight = true;
                }
                // Raised after the normalized value is stored, so the bound text box shows the
                // normalized form rather than the raw input.
                OnPropertyChanged("TrackingNumber");
            }
        }
        #endregion // properties

        #region commands

        #region CancelCommand ...

        private RelayCommand _CancelCommand;            // Field
        /// <summary>
        /// Minimizes instead of closing, so the entered values remain when the popup is shown
        /// again.
        /// </summary>
        public ICommand CancelCommand                   // Property
        {
            get
            {
                if (_CancelCommand == null)     // If not already created...
                {
                    _CancelCommand = new RelayCommand
                    (
                        param =>
                        {
                            this.WindowState = PopupWindowState.WindowedMinimized;
                        }
                        ,
                        param => true        // This command is always enabled (can always be executed)
                    );
                }

                return _CancelCommand;
            }
        }

        #endregion // CancelCommand

        #region ClearCommand ...

        private RelayCommand _ClearCommand;             // Field
        /// <summary>
        /// Runs the same reset as a successful confirm.
        /// </summary>
        public ICommand ClearCommand                    // Property
        {
            get
            {
                if (_ClearCommand == null)      // If not already created...
                {
                    _ClearCommand = new RelayCommand
                    (
                        param =>
                        {
                            Clear();
                        }
                        ,
                        param => true        // This command is always enabled (can always be executed)
                    );
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Resets the form for the next shipment. Weight is set to 0, so CanConfirm ends false, and
        /// focus returns to the tracking-number box.
        /// </summary>
        private void Clear()
        {
            // clear here
            this.TrackingNumber = "";
            this.Weight = 0;
            this.Dimensions = new Dimensions();
            this.Recipient = new Recipient();
            this.Status = ShipmentStatus.Unknown;
            ShipScreenFocusManager.ConfirmEdit_TrackingNumber = true;
        }

        #endregion // ClearCommand

        /// <summary>
        /// Removes the three aggregator subscriptions, so this instance stops handling scale and
        /// confirm events, and empties both collections.
        /// </summary>
        public void Dispose()
        {
            _EventAggregator.GetEvent<ConfirmOpenShipmentStatusEvent>().Unsubscribe(HandleConfirmEvent);
            _EventAggregator.GetEvent<ScaleReadEvent>().Unsubscribe(HandleScaleRead);
            _EventAggregator.GetEvent<ScaleReadFromShippingViewModel>().Unsubscribe(HandleScaleRead);

            if (DimensionTypes != null)
                this.DimensionTypes.Clear();

            if (DimensionList != null)
                this.DimensionList.Clear();
        }

        private string _EditButtonText;
        /// <summary>
        /// Caption of the confirm/edit button, set by ConfirmShipmentChecked; the underscore marks
        /// the WPF access key.
        /// </summary>
        public string EditButtonText
        {
            get
            {
                return _EditButtonText;
            }
            set
            {
                _EditButtonText = value;
                OnPropertyChanged("EditButtonText");
            }
        }

        private bool _ConfirmShipmentChecked;
        /// <summary>
        /// Chooses between EditAndConfirm and Edit in ConfirmCommand and keeps the button caption
        /// in step.
        /// </summary>
        public bool ConfirmShipmentChecked
        {
            get
            {
                return _ConfirmShipmentChecked;
            }
            set
            {
                _ConfirmShipmentChecked = value;
                OnPropertyChanged("ConfirmShipmentChecked");
                EditButtonText = _ConfirmShipmentChecked ? "_Confirm (F12)" : "_Edit (F12)";
            }
        }
        #region ConfirmCommand ...

        private RelayCommand _ConfirmCommand;             // Field
        /// <summary>
        /// Packs the popup's values into ConfirmOpenShipmentEditOptions and publishes them.
        /// Dimensions are copied only when all three are positive; otherwise options.Dimensions is
        /// left as the options constructor built it.
        /// </summary>
        public ICommand ConfirmCommand                    // Property
        {
            get
            {
                if (_ConfirmCommand == null)      // If not already created...
                {
                    _ConfirmCommand = new RelayCommand
                    (
                        param =>
                        {
                            ConfirmOpenShipmentEditOptions options = new ConfirmOpenShipmentEditOptions();
                            options.Weight = this.Weight;
                            if (this.Dimensions.Height > 0
                                && this.Dimensions.Width > 0
                                && this.Dimensions.Length > 0)
                            {
                                options.Dimensions.Height = this.Dimensions.Height;
                                options.Dimensions.Width = this.Dimensions.Width;
                                options.Dimensions.Length = this.Dimensions.Length;
                            }
                            // The tracking number sent is the normalized form produced by the
                            // TrackingNumber setter.
                            options.TrackingNumber.Number = this.TrackingNumber;
                            if (ConfirmShipmentChecked)
                            {
                                options.EditConfirmType = EditConfirmType.EditAndConfirm;
                            }
                            else
                            {
                                options.EditConfirmType = EditConfirmType.Edit;
                            }
                            _EventAggregator.GetEvent<ConfirmOpenShipmentEditEvent>().Publish(options);
                        }
                        ,
                        param => true        // This command is always enabled (can always be executed)
                    );
                }
                return _ConfirmCommand;
            }
        }

        #endregion // ConfirmCommand
        #region WeightKeyPressedCommand ...

        private RelayCommand _WeightKeyPressedCommand;             // Field
        /// <summary>
        /// Marks the weight as typed by the user, but only while the focus object flags the weight
        /// box. The flag makes HandleScaleRead show readings as a hint instead of overwriting
        /// Weight.
        /// </summary>
        public ICommand WeightKeyPressedCommand                    // Property
        {
            get
            {
                if (_WeightKeyPressedCommand == null)      // If not already created...
                {
                    _WeightKeyPressedCommand = new RelayCommand
                    (
                        param =>
                        {
                            if (ShipScreenFocusManager.ConfirmEdit_Weight)
                            {
                                _WeightManuallyTypedInIgnoreScaleRead = true;   // turn off scale readings from updating Weight box until focus changes or user starts new Confirm/Edit
                            }
                        }
                        ,
                        param => true        // This command is always enabled (can always be executed)
                    );
                }
                return _WeightKeyPressedCommand;
            }
        }
        
        #endregion // WeightKeyPressedCommand
        #endregion // commands
        
        /// <summary>
        /// Set by WeightKeyPressedCommand and cleared by the focus handler whenever the weight box
        /// is flagged.
        /// </summary>
        private bool _WeightManuallyTypedInIgnoreScaleRead = false;
        private string _ReadWeight;
        /// <summary>
        /// Hint text beside the weight box. It is empty unless a positive reading arrived after the
        /// user typed a weight.
        /// </summary>
        public string ReadWeight
        {
            get
            {
                return _ReadWeight;
            }
            set
            {
                _ReadWeight = value;
                OnPropertyChanged("ReadWeight");
            }
        }
    }

}
