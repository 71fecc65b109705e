using System;
using PriraVik.BusinessObjects.Enums;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.BusinessObjects.Pickup;
using PriraVik.BusinessObjects.Pickup.DataProviders;
using PriraVik.BusinessObjects.Pickup.Integration;
using PriraVik.BusinessObjects.Pickup.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Pickups.AsyncOperations;
using PriraVik.Desktop.Pickups.Interfaces;
using PriraVik.Desktop.Pickups.Models;
using PriraVik.Desktop.Pickups.Services;
using PickupModel = PriraVik.BusinessObjects.Pickup.Models.Pickup;
using Time = PriraVik.BusinessObjects.Shipping.Time;
using AmPm = PriraVik.BusinessObjects.Shipping.Enums.AmPm;

namespace PriraVik.Desktop.Pickups.ViewModels
{
    /// <summary>
    /// The "Pickups" screen: create, check availability and cancel pickups through IPickup, list
    /// and delete the stored ones through IPickupProvider, and show the results of pickup batches.
    /// The Link integration's pickup hooks (IWizard) run around each IPickup call; a Before hook can
    /// stop it.
    /// </summary>
    public class PickupViewModel : ViewModelBase, IPickupViewModel
    {
        private readonly IEventAggregator _EventAggregator;
        private readonly ILogger _Logger;
        private PickupModel _CurrentPickup;
        private string _Message;
        private string _SearchText;
        private bool _AllDates = true;
        private PickupModel _SelectedPickup;
        private ObservableCollection<PickupModel> _Pickups = new ObservableCollection<PickupModel>();
        private ObservableCollection<BatchItem> _Batches = new ObservableCollection<BatchItem>();

        public PickupViewModel(IPickupView view, IUnityContainer container, IEventAggregator eventAggregator, ILogger logger)
            : base(view, container, "Pickups")
        {
            _EventAggregator = eventAggregator;
            _Logger = logger;
            CarrierCodes = (CarrierCodeType[])EnumValues.Of(typeof(CarrierCodeType));
            PackageLocations = (PickupBuildingLocationType[])Enum.GetValues(typeof(PickupBuildingLocationType));
            BuildingParts = (BuildingPartCode[])EnumValues.Of(typeof(BuildingPartCode));
            BatchSuccesses = new ObservableCollection<PickupModel>();
            BatchFailures = new ObservableCollection<SaveBatchPickupPayload>();
            NewPickup();
            _EventAggregator.GetEvent<SaveBatchPickupEvent>().Subscribe(OnBatchPickup, ThreadOption.UIThread, true);
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.IntegrationWizardObjectLoadedEvent>().Subscribe(LoadIntegrationWizardObject);
            LoadBatches();
        }

        #region Properties
        public PickupModel CurrentPickup
        {
            get { return _CurrentPickup; }
            set { _CurrentPickup = value; OnPropertyChanged("CurrentPickup"); }
        }

        public CarrierCodeType[] CarrierCodes { get; private set; }
        public string[] Hours { get; } = Enumerable.Range(1, 12).Select(h => h.ToString("00")).ToArray();
        public string[] Minutes { get; } = { "00", "15", "30", "45" };
        public AmPm[] AmPms { get; } = { AmPm.AM, AmPm.PM };

        private Time _ReadyTime, _LatestTime;

        /// <summary>
        /// The ready and latest times chosen in the hour, minute and AM/PM lists; SetTimes puts
        /// them on the pickup's ready date before it is sent.
        /// </summary>
        public Time ReadyTime
        {
            get { return _ReadyTime; }
            set { _ReadyTime = value; OnPropertyChanged("ReadyTime"); }
        }

        public Time LatestTime
        {
            get { return _LatestTime; }
            set { _LatestTime = value; OnPropertyChanged("LatestTime"); }
        }
        public PickupBuildingLocationType[] PackageLocations { get; private set; }
        public BuildingPartCode[] BuildingParts { get; private set; }
        public TrailerSizeType[] TrailerSizes { get; } = (TrailerSizeType[])EnumValues.Of(typeof(TrailerSizeType));
        public LinearUnits[] DimensionUnits { get; } = { LinearUnits.IN, LinearUnits.CM };
        public TruckType[] TruckTypes { get; } = (TruckType[])EnumValues.Of(typeof(TruckType));

        private bool _Residential;
        private string _TrackingNumber;
        private Dimensions _Dimensions;
        private TrailerSizeType _TrailerSize;
        private TruckType _TruckType;
        private string _BookingNumber;

        /// <summary>
        /// The screen's values that the Pickup model does not keep; ToRequest puts them on the
        /// request.
        /// </summary>
        public bool Residential
        {
            get { return _Residential; }
            set { _Residential = value; OnPropertyChanged("Residential"); }
        }

        public string TrackingNumber
        {
            get { return _TrackingNumber; }
            set { _TrackingNumber = value; OnPropertyChanged("TrackingNumber"); }
        }

        public Dimensions Dimensions
        {
            get { return _Dimensions; }
            set { _Dimensions = value; OnPropertyChanged("Dimensions"); }
        }

        public TrailerSizeType TrailerSize
        {
            get { return _TrailerSize; }
            set { _TrailerSize = value; OnPropertyChanged("TrailerSize"); }
        }

        public TruckType TruckType
        {
            get { return _TruckType; }
            set { _TruckType = value; OnPropertyChanged("TruckType"); }
        }

        public string BookingNumber
        {
            get { return _BookingNumber; }
            set { _BookingNumber = value; OnPropertyChanged("BookingNumber"); }
        }

        public string Message
        {
            get { return _Message; }
            set { _Message = value; OnPropertyChanged("Message"); }
        }

        public string SearchText
        {
            get { return _SearchText; }
            set { _SearchText = value; OnPropertyChanged("SearchText"); }
        }

        /// <summary>
        /// When false, the history shows only pickups ready today or later.
        /// </summary>
        public bool AllDates
        {
            get { return _AllDates; }
            set { _AllDates = value; OnPropertyChanged("AllDates"); }
        }

        private CarrierCodeType _ShipmentType;

        /// <summary>
        /// The carrier the history lists; ALL lists every carrier.
        /// </summary>
        public CarrierCodeType ShipmentType
        {
            get { return _ShipmentType; }
            set { _ShipmentType = value; OnPropertyChanged("ShipmentType"); }
        }

        public ObservableCollection<PickupModel> Pickups
        {
            get { return _Pickups; }
            set { _Pickups = value; OnPropertyChanged("Pickups"); }
        }

        public PickupModel SelectedPickup
        {
            get { return _SelectedPickup; }
            set { _SelectedPickup = value; OnPropertyChanged("SelectedPickup"); }
        }

        public ObservableCollection<BatchItem> Batches
        {
            get { return _Batches; }
            set { _Batches = value; OnPropertyChanged("Batches"); }
        }

        public ObservableCollection<PickupModel> BatchSuccesses { get; private set; }
        public ObservableCollection<SaveBatchPickupPayload> BatchFailures { get; private set; }
        #endregion

        #region Commands
        RelayCommand _AvailabilityCommand, _CreatePickupCommand, _CancelPickupCommand, _SearchCommand, _DeleteCommand, _ClearCommand;

        public ICommand AvailabilityCommand
        {
            get { return _AvailabilityCommand ?? (_AvailabilityCommand = new RelayCommand(param => CheckAvailability(), param => true)); }
        }

        public ICommand CreatePickupCommand
        {
            get { return _CreatePickupCommand ?? (_CreatePickupCommand = new RelayCommand(param => CreatePickup(null), param => true)); }
        }

        public ICommand CancelPickupCommand
        {
            get
            {
                return _CancelPickupCommand ?? (_CancelPickupCommand = new RelayCommand(param =>
                {
                    PickupModel pickup = SelectedPickup;
                    Container.Resolve<ICancelPickupReasonPopupViewModel>().Open(reason => CancelPickup(pickup, reason));
                }, param => SelectedPickup != null));
            }
        }

        public ICommand SearchCommand
        {
            get { return _SearchCommand ?? (_SearchCommand = new RelayCommand(param => Search(), param => true)); }
        }

        /// <summary>
        /// The parameter is the history grid's selected items.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                return _DeleteCommand ?? (_DeleteCommand = new RelayCommand(param =>
                {
                    List<PickupModel> selected = (param as IList)?.OfType<PickupModel>().ToList() ?? new List<PickupModel>();
                    if (selected.Count == 0)
                    {
                        return;
                    }
                    Container.Resolve<IConfirmMultipleDeletePopupViewModel>().Open(selected.Count, () => Delete(selected));
                }, param => true));
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                return _ClearCommand ?? (_ClearCommand = new RelayCommand(param =>
                {
                    NewPickup();
                    PickupsBatchProvider.ResolveWizard(Container)?.AfterClearScreen("Pickups");
                }, param => true));
            }
        }
        #endregion

        #region Jobs
        private const string CanceledByIntegration = "The pickup was canceled by the integration.";

        public void NewPickup()
        {
            var pickup = new PickupModel();
            pickup.ReadyTimestamp = DateTime.Now;
            pickup.CompanyCloseTime = DateTime.Today.AddHours(17);
            pickup.PackageCount = 1;
            CurrentPickup = pickup;
            ReadyTime = TimeOf(pickup.ReadyTimestamp);
            LatestTime = TimeOf(pickup.CompanyCloseTime);
            Residential = false;
            TrackingNumber = "";
            Dimensions = new Dimensions();
            TrailerSize = TrailerSizeType.None;
            TruckType = TruckType.NONE;
            BookingNumber = "";
        }

        /// <summary>
        /// The create pickup request for the pickup with the screen's residential flag and tracking
        /// number and, for an Express Freight pickup, its dimensions, trailer size, truck type and
        /// booking number.
        /// </summary>
        private CreatePickupRequest ToRequest(PickupModel pickup)
        {
            CreatePickupRequest request = PickupsBatchProvider.ToCreatePickupRequest(pickup);
            request.OriginDetail.PickupLocation.Address.Residential = Residential;
            request.OriginDetail.PickupLocation.Address.ResidentialSpecified = true;
            request.TrackingNumber = TrackingNumber;
            if (pickup.CarrierCode == CarrierCodeType.FDEF)
            {
                request.ExpressFreightDetail = new ExpressFreightPickupDetail { Dimensions = Dimensions, TrailerSize = TrailerSize, TruckType = TruckType, BookingNumber = BookingNumber };
            }
            return request;
        }

        private static Time TimeOf(DateTime t)
        {
            return new Time { Hour = t.ToString("hh"), Minute = (t.Minute / 15 * 15).ToString("00"), AmPm = t.Hour < 12 ? AmPm.AM : AmPm.PM };
        }

        private static DateTime At(DateTime date, Time t)
        {
            return date.Date.AddHours(t.GetHour() % 12 + (t.AmPm == AmPm.PM ? 12 : 0)).AddMinutes(t.GetMinute());
        }

        /// <summary>
        /// The date picker sets the ready date; the lists set the ready and latest times on it.
        /// </summary>
        private void SetTimes(PickupModel pickup)
        {
            pickup.ReadyTimestamp = At(pickup.ReadyTimestamp, ReadyTime);
            pickup.CompanyCloseTime = At(pickup.ReadyTimestamp, LatestTime);
        }

        /// <summary>
        /// Asks IPickup for the schedule options of the current pickup and shows them in the
        /// available pickups popup, whose selection comes back to CreatePickup.
        /// </summary>
        public void CheckAvailability()
        {
            try
            {
                SetTimes(CurrentPickup);
                CreatePickupRequest created = ToRequest(CurrentPickup);
                var request = new PickupAvailabilityRequest();
                request.PickupAddress = created.OriginDetail.PickupLocation.Address;
                request.ShipmentAttributes = new PickupShipmentAttributes { Dimensions = Dimensions };
                request.Carriers = new[] { CurrentPickup.CarrierCode };
                request.DispatchDate = CurrentPickup.ReadyTimestamp.Date;
                request.DispatchDateSpecified = true;
                request.PackageReadyTime = CurrentPickup.ReadyTimestamp;
                request.PackageReadyTimeSpecified = true;
                request.CustomerCloseTime = CurrentPickup.CompanyCloseTime;
                request.CustomerCloseTimeSpecified = true;
                request.PickupRequestType = new[] { CurrentPickup.ReadyTimestamp.Date > DateTime.Today ? PickupRequestType.FUTURE_DAY : PickupRequestType.SAME_DAY };

                IWizard wizard = PickupsBatchProvider.ResolveWizard(Container);
                bool proceed = true;
                wizard?.BeforePickupAvailability(ref request, ref proceed);
                if (!proceed)
                {
                    Message = CanceledByIntegration;
                    return;
                }
                PickupAvailabilityReply reply = PickupsBatchProvider.ResolvePickupEngine(Container)
                    .AvailabilityRequest(request, Container, _Logger, _EventAggregator, WebServiceSettings.GetSettings(Container));
                wizard?.AfterPickupAvailability(request, reply);
                Message = string.Join(Environment.NewLine, (reply.Notifications ?? new Notification[0]).Select(n => n.Message));
                if (reply.Options != null && reply.Options.Length > 0)
                {
                    var popup = Container.Resolve<IAvailablePickupsPopupPopupViewModel>();
                    popup.SetAvailableOptions(reply.Options);
                    popup.SetPickViewModelDelegate(this);
                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish((PopupViewModelBase)popup);
                }
            }
            catch (Exception ex)
            {
                Message = ex.Message;
            }
        }

        /// <summary>
        /// Sends the current pickup through IPickup (on the date and carrier of option, when one
        /// was picked) and stores it when the carrier confirms it.
        /// </summary>
        public void CreatePickup(PickupScheduleOption option)
        {
            PickupModel pickup = CurrentPickup;
            SetTimes(pickup);
            if (option != null)
            {
                pickup.CarrierCode = option.Carrier;
                pickup.ReadyTimestamp = option.PickupDate.Date + pickup.ReadyTimestamp.TimeOfDay;
                OnPropertyChanged("CurrentPickup");
            }

            try
            {
                CreatePickupRequest request = ToRequest(pickup);
                IWizard wizard = PickupsBatchProvider.ResolveWizard(Container);
                bool proceed = true;
                wizard?.BeforeCreatePickup(ref request, ref proceed);
                if (!proceed)
                {
                    Message = CanceledByIntegration;
                    return;
                }
                CreatePickupReply reply = PickupsBatchProvider.ResolvePickupEngine(Container)
                    .CreatePickup(request, Container, _Logger, _EventAggregator, WebServiceSettings.GetSettings(Container));
                Message = PickupsBatchProvider.ReplyMessage(reply);
                if (!reply.Error)
                {
                    pickup.SetConfirmationCode(reply.PickupConfirmationNumber);
                    pickup.SetLocation(reply.Location);
                }
                wizard?.AfterCreatePickup(pickup, PickupsBatchProvider.ToIntegrationReply(reply, Message));
                if (reply.Error)
                {
                    return;
                }

                PickupsBatchProvider.SavePickup(Container, pickup);
                NewPickup();
            }
            catch (Exception ex)
            {
                Message = ex.Message;
            }
        }

        /// <summary>
        /// Cancels a stored pickup with the carrier and, once cancelled, removes it from the
        /// database.
        /// </summary>
        public void CancelPickup(PickupModel pickup, string reason)
        {
            try
            {
                var request = new CancelPickupRequest();
                request.CarrierCode = pickup.CarrierCode;
                request.CarrierCodeSpecified = true;
                request.PickupConfirmationNumber = pickup.ConfirmationCode;
                request.Location = pickup.Location;
                request.ScheduledDate = pickup.ReadyTimestamp.Date;
                request.ScheduledDateSpecified = true;
                request.ContactName = pickup.ContactName;
                request.PhoneNumber = pickup.PhoneNumber;
                request.Reason = reason;

                IWizard wizard = PickupsBatchProvider.ResolveWizard(Container);
                bool proceed = true;
                wizard?.BeforeCancelPickup(ref request, ref proceed);
                if (!proceed)
                {
                    Message = CanceledByIntegration;
                    return;
                }
                CancelPickupReply reply = PickupsBatchProvider.ResolvePickupEngine(Container)
                    .CancelPickup(request, Container, _Logger, _EventAggregator, WebServiceSettings.GetSettings(Container), "");
                wizard?.AfterCancelPickup(request, reply);
                var notes = reply.Notifications ?? new Notification[0];
                Message = string.Join(Environment.NewLine, new[] { reply.Message }.Concat(notes.Select(n => n.Message)).Where(m => !string.IsNullOrEmpty(m)));
                if (reply.HighestSeverity == NotificationSeverityType.ERROR || reply.HighestSeverity == NotificationSeverityType.FAILURE)
                {
                    return;
                }
                Container.Resolve<IPickupProvider>().Delete(pickup.ConfirmationCode, pickup.Location);
                Pickups.Remove(pickup);
            }
            catch (Exception ex)
            {
                Message = ex.Message;
            }
        }

        /// <summary>
        /// Lists the stored pickups of the chosen carrier whose confirmation, company or contact holds
        /// the search text.
        /// </summary>
        public void Search()
        {
            try
            {
                IEnumerable<PickupModel> found = Container.Resolve<IPickupProvider>().Get();
                if (!AllDates)
                {
                    found = found.Where(p => p.ReadyTimestamp.Date >= DateTime.Today);
                }
                if (ShipmentType != CarrierCodeType.ALL)
                {
                    found = found.Where(p => p.CarrierCode == ShipmentType);
                }
                if (!string.IsNullOrWhiteSpace(SearchText))
                {
                    string text = SearchText.Trim();
                    found = found.Where(p => new[] { p.ConfirmationCode, p.CompanyName, p.ContactName }
                        .Any(v => v != null && v.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
                }
                Pickups = new ObservableCollection<PickupModel>(found);
            }
            catch (Exception ex)
            {
                Message = ex.Message;
            }
        }

        private void Delete(List<PickupModel> pickups)
        {
            IPickupProvider provider = Container.Resolve<IPickupProvider>();
            foreach (PickupModel pickup in pickups)
            {
                provider.Delete(pickup.DatabaseID);
                Pickups.Remove(pickup);
            }
        }

        private async void LoadBatches()
        {
            try
            {
                var operation = Container.Resolve<ILoadBatchesAsyncOperation>();
                await operation.LoadBatches();
                Batches = operation.Batches;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
            }
        }

        /// <summary>
        /// The pickup that Link's "Pickups Import" loaded for the order number typed on the screen
        /// fills the form, and the screen reports it published; other imports pass by.
        /// </summary>
        private void LoadIntegrationWizardObject(PriraVik.Client.Infrastructure.Events.IntegrationWizardObjectLoadedEventPayload payload)
        {
            if (payload != null && payload.IntegrationGUID == "PickupCreate-AD2B-8CB749C2D46D" && payload.MappedItems != null && payload.MappedItems.Count > 0)
            {
                CurrentPickup = (PickupModel)payload.MappedItems[0];
                ReadyTime = TimeOf(CurrentPickup.ReadyTimestamp);
                LatestTime = TimeOf(CurrentPickup.CompanyCloseTime);
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.IntegrationWizardObjectPublishedEvent>().Publish(payload);
            }
        }

        private void OnBatchPickup(SaveBatchPickupPayload payload)
        {
            if (payload.Reply != null && !payload.Reply.Error)
            {
                BatchSuccesses.Add(payload.Pickup);
            }
            else
            {
                BatchFailures.Add(payload);
            }
        }
        #endregion
    }
}
