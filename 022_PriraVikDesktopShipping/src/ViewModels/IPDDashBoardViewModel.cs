/*
 * Backs a popup dashboard that lists IPD shipments for one ship day and one status, and starts the
 * add, confirm and delete flows for them. Changing ShipDate or SearchStatus, or receiving a
 * ReloadIPDList event, reloads the list on a BackgroundWorker from the IIPDProvider resolved from
 * the container, and a per-load job GUID lets only the newest load replace Shipments. Add and
 * confirm fill an IPDViewModel from IPDData and publish it through OpenPopupWindow. Delete asks
 * for confirmation, calls the shipping engine off the UI thread with optional integration hooks
 * around it, and then publishes ReloadIPDList so the list refreshes itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;

using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.Desktop.Shipping.Utils;

using PriraVik.Desktop.Shipping.Models;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Desktop.Shipping.Views;
using PriraVik.Shipping.Integration;
using Message = PriraVik.Client.Infrastructure.Message;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// Dashboard popup view model; all user-facing errors, wait indicators and child windows are
    /// raised as event-aggregator events rather than shown directly.
    /// </summary>
    public class IPDDashBoardViewModel : PopupViewModelBase, IIPDDashBoardViewModel
    {
        /// <summary>
        /// Injected services kept for the lifetime of the view model; the container is also used to
        /// resolve the provider, engine and child view models on every operation.
        /// </summary>
        IEventAggregator _eventaggregator;
        IUnityContainer _container;
        ILogger _logger;
        IUserSecurityPermissions _securityRegistry;

        /// <summary>
        /// Read when a child window opens and inside the delete worker; the value is copied into
        /// each IPDViewModel at the moment it is opened.
        /// </summary>
        bool _IntegrationEnabled;

        public bool IntegrationEnabled
        {
            get { return _IntegrationEnabled; }
            set
            {
                _IntegrationEnabled = value;
                OnPropertyChanged("IntegrationEnabled");
            }
        }

        /// <summary>
        /// Integration hooks object; it is only called when IntegrationEnabled is true, so it may
        /// stay null while integration is off.
        /// </summary>
        IShippingIntegration _Integration = null;

        public IShippingIntegration Integration
        {
            get { return _Integration; }
            set { _Integration = value; }
        }
        
		/// <summary>
		/// The base call opens the popup in the Closed state, so building this view model loads
		/// data without showing the window.
		/// </summary>
		public IPDDashBoardViewModel(IIPDDashBoardView view, IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "IPD/IED Dashboard", "Shipping", "IPDDashBoard", PopupWindowState.Closed)
        {
            _eventaggregator = eventAggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;
            
			// Backing fields are set directly so the ShipDate and SearchStatus setters, which each
			// start a load, are not triggered; the single explicit load below covers both values.
			_ShipDate = DateTime.Now;
			_SearchStatus = IPDShipmentStatus.Open;
			LoadIPDShipmentList();

            // Any publisher of ReloadIPDList, including DeleteIPD here, causes a fresh load;
            // Dispose removes this subscription.
            _eventaggregator.GetEvent<ReloadIPDList>().Subscribe(ReloadIPDListEvent);

            // Integration starts off; callers enable it by setting both properties after
            // construction.
            IntegrationEnabled = false;
            Integration = null;
        }

        /// <summary>
        /// The payload text is ignored; any ReloadIPDList event reloads with the current ShipDate
        /// and SearchStatus.
        /// </summary>
        private void ReloadIPDListEvent(string payload)
        {
            LoadIPDShipmentList();
        }

        /// <summary>
        /// Defaults for new shipments; AddCommand and ConfirmCommand read it without a null check,
        /// so it must be assigned before either command runs.
        /// </summary>
        IPDDataModel _IPDData;

        public IPDDataModel IPDData
        {
            get { return _IPDData; }
            set
            {
                _IPDData = value;
                OnPropertyChanged("IPDData");
            }
        }

        IPDShipmentStatus _SearchStatus;

        public IPDShipmentStatus SearchStatus
        {
            get { return _SearchStatus; }
            set
            {
                _SearchStatus = value;
                OnPropertyChanged("Status");
                // Every assignment reloads, even when the value does not change.
                LoadIPDShipmentList();
            }
        }

        DateTime _ShipDate;

        public DateTime ShipDate
        {
            get { return _ShipDate; }
            set
            {
                _ShipDate = value;
                OnPropertyChanged("ShipDate");

                // Only the date part matters to the load, but any assignment, including one that
                // only changes the time, starts a new load.
                LoadIPDShipmentList();
            }
        }

        /// <summary>
        /// GUID of the most recent load; a finishing load compares its own GUID with this to decide
        /// whether its result is still current.
        /// </summary>
        string _LoadJobGUID;

        private List<IPD> _Shipments;

        public List<IPD> Shipments
        {
            get { return _Shipments; }
            set
            {
                _Shipments = value;
                OnPropertyChanged("Shipments");
            }
        }

        /// <summary>
        /// Builds a one-day query from ShipDate and SearchStatus and runs it on a BackgroundWorker;
        /// if the provider cannot be resolved, it reports a message and leaves Shipments unchanged.
        /// </summary>
        private void LoadIPDShipmentList()
        {
            IIPDProvider ipdProvider = _container.Resolve<IIPDProvider>();
            if (ipdProvider == null)
            {
                Message msg = new Message() { MessageContents = "Error resolving the IPD database provider, please verify that the provider is loaded into the framework.", Title = "Database Error" };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }
            else
            {
                // The list is emptied before the query starts, so the view shows no rows while
                // loading.
                Shipments = new List<IPD>();
                // The range covers the whole calendar day of ShipDate: a ShipDate at 14:30 gives
                // start 00:00:00 and end 23:59:59 of that same day.
                DateTime start = new DateTime(ShipDate.Year, ShipDate.Month, ShipDate.Day);
                DateTime end = new DateTime(ShipDate.Year, ShipDate.Month, ShipDate.Day, 23, 59, 59);

                // Each IPDShipmentStatus case maps to the ShipmentStatus of the same name; any
                // value not listed keeps All.
                ShipmentStatus status = ShipmentStatus.All;
                switch (SearchStatus)
                {
                    case IPDShipmentStatus.All:
                        status = ShipmentStatus.All;
                        break;
                    case IPDShipmentStatus.Closed:
                        status = ShipmentStatus.Closed;
                        break;
                    case IPDShipmentStatus.Deleted:
                        status = ShipmentStatus.Deleted;
                        break;
                    case IPDShipmentStatus.Open:
                        status = ShipmentStatus.Open;
                        break;
                }

                // Each load gets its own GUID. If ShipDate and then SearchStatus change quickly,
                // two loads run; the first one to finish sees a GUID that is no longer current and
                // drops its result.
                string JobGUID = Guid.NewGuid().ToString();
                _LoadJobGUID = JobGUID;
                StatusCancel cancelData = new StatusCancel()
                {
                    JobGUID = JobGUID
                };
                try
                {
                    BackgroundWorker bgWorker = new BackgroundWorker();
                    bgWorker.WorkerReportsProgress = true;
                    bgWorker.WorkerSupportsCancellation = true;

                    // Paired with the ApplicationWaitCompleted published in the completion
                    // handler; that handler runs for every load, current or not.
                    _eventaggregator.GetEvent<ApplicationWaitStarted>().Publish("Finding Shipments");

                    // The worker assigns a new list to this captured variable, which the
                    // completion handler then reads. If the provider throws, the empty list made
                    // here is shown and the error is reported.
                    List<IPD> items = new List<IPD>();

                    // Runs off the UI thread; an exception here becomes args.Error in the
                    // completion handler instead of escaping.
                    bgWorker.DoWork += (sitem, args) =>
                    {
                        try
                        {
                            items = ipdProvider.Get(start, end, status);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    };
                    // BackgroundWorker raises this through the synchronization context captured by
                    // RunWorkerAsync, so when a load starts on the UI thread, assigning Shipments
                    // here happens on the UI thread.
                    bgWorker.RunWorkerCompleted += (sitem, args) =>
                    {
                        // Stale loads skip both the error message and the list update, so only the
                        // newest query's outcome is shown.
                        if (JobGUID == _LoadJobGUID)
                        {
                            if (args.Error != null)
                            {
                                Message errorMsg = new Message() { Title = "Error", MessageContents = args.Error.Message };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(errorMsg);
                            }
                            Shipments = items;
                        }
                        // The wait indicator and the status-dialog cancel are published even for
                        // stale loads, so each started load ends its own wait.
                        _eventaggregator.GetEvent<ApplicationWaitCompleted>().Publish("Opening Shipment");
                        _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(cancelData);
                    };
                    bgWorker.RunWorkerAsync();
                }
                catch (Exception ex)
                {
                    Message msg = new Message() { Title = "Error", MessageContents = ex.Message.ToString() };
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                }
            }

        }

        /// <summary>
        /// Created lazily once and then reused; it can always execute.
        /// </summary>
        RelayCommand _CloseCommand;

        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand((param) =>
                    {
                        // Closing happens only by setting WindowState back to Closed; nothing is
                        // saved or unloaded here.
                        WindowState = PopupWindowState.Closed;
                    }
                    , (param) => true);
                }
                return _CloseCommand;
            }
        }

        RelayCommand _AddCommand;

        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand((param) =>
                    {
                        // Each add resolves an IPDViewModel and fills it with the defaults held in
                        // IPDData before publishing it.
                        IPDViewModel vm = _container.Resolve<IPDViewModel>();
                        // Focus handling stays off while fields are filled and is turned on only
                        // after the window has been published.
                        vm.FocusStart = false;

                        vm.Countries = IPDData.Countries;

                        vm.ThirdPartyAccountList = IPDData.ThirdPartyAccounts;
                        
                        // The country from IPDData is copied only when the resolved view model's
                        // country code is not "US"; one already set to US keeps that value.
                        if (vm.Country.Code != "US")
                        {
                            vm.Country = IPDData.Country;
                        }
                        // An unset package type, meaning the enum default, is replaced by Other.
                        if (IPDData.PackageType != default(AdmissibilityPackageType))
                        {
                            vm.PackageType = IPDData.PackageType;
                        }
                        else
                        {
                            vm.PackageType = AdmissibilityPackageType.Other;
                        }
                        vm.References = IPDData.Reference;
                        vm.InvoiceNumber = IPDData.InvoiceNumber;
                        vm.PaymentType = IPDData.PaymentType;
                        vm.AccountNumber = IPDData.AccountNumber;
                        vm.CustomsCurrencyType = IPDData.CustomsCurrency;
                        vm.RateCurrencyType = IPDData.RateCurrency;
                        vm.WeightType = IPDData.WeightType;
                        // Only the three DirectDistribution services that the IPD form offers are kept. Any other service type
                        // is replaced by InternationalPriorityDirectDistribution.
                        if ((IPDData.ServiceType == ServiceType.InternationalPriorityDirectDistributionFreight || IPDData.ServiceType == ServiceType.InternationalPriorityDirectDistribution) || IPDData.ServiceType == ServiceType.InternationalEconomyDirectDistribution)
                        {
                            vm.ServiceType = IPDData.ServiceType;
                        }
                        else
                        {
                            vm.ServiceType = ServiceType.InternationalPriorityDirectDistribution;
                        }
                        // The new shipment takes the dashboard's current ShipDate, time part
                        // included.
                        vm.ShipDate = ShipDate;
                        vm.Integration = _Integration;
                        vm.IntegrationEnabled = _IntegrationEnabled;
                        // Marks the child as a new shipment rather than a confirmation;
                        // ConfirmCommand sets this to true.
                        vm.ConfirmShipment = false;
                        vm.DutyTaxPaymentType = IPDData.DutyTaxPaymentType;
                        // DutyTaxPaymentType is copied first and then replaced when it is NONE, so
                        // NONE becomes BillSender.
                        if( IPDData.DutyTaxPaymentType == DutyTaxPaymentTypes.NONE) vm.DutyTaxPaymentType = DutyTaxPaymentTypes.BillSender;
                        // Checks the value already copied into the child view model; NONE becomes
                        // Sender.
                        if (vm.PaymentType == PaymentTypes.NONE) vm.PaymentType = PaymentTypes.Sender;
                        vm.PortRouting = IPDData.UseIPDPortRouting;

                        vm.DutyTaxAccountNumber = IPDData.DutyTaxAccountNumber;



                        // Listeners of OpenPopupWindow show the filled view model.
                        _eventaggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                        vm.FocusStart = true;
                    },
                    (param) => true);
                }
                return _AddCommand;
            }
        }

        RelayCommand _ConfirmCommand;

        public ICommand ConfirmCommand
        {
            get
            {
                if (_ConfirmCommand == null)
                {
                    _ConfirmCommand = new RelayCommand((param) =>
                    {
                        // Parameters that are not IPD objects are ignored without any message.
                        if (param is IPD)
                        {
                            DialogBox db = new DialogBox()
                            {
                                Title = "Confirming?",
                                Message = "Confirming a shipment will prevent the addition or deletion of packages within the shipment.  Are you sure you wish to confirm?"
                            };
                            db.Buttons.Yes = true;
                            db.Buttons.No = true;
                            DialogBoxStatus status = DialogBoxStatus.UnSet;
                            // The dialog is shown from DoWork and its answer is stored in the
                            // captured status; the completion handler reads it after the worker
                            // ends.
                            BackgroundWorker backgroundWorkerDialog = new BackgroundWorker();
                            backgroundWorkerDialog.WorkerReportsProgress = true;
                            backgroundWorkerDialog.WorkerSupportsCancellation = false;
                            backgroundWorkerDialog.DoWork += (s, args) =>
                            {
                                var dialogService = _container.Resolve<DialogBoxService>();
                                status = dialogService.Show(db);
                            };
                            backgroundWorkerDialog.RunWorkerCompleted += (s, args) =>
                            {
                                // Only an explicit Yes continues; No or an unset answer leaves the
                                // shipment unchanged.
                                if (status == DialogBoxStatus.Yes)
                                {
                                    IPD ipd = (IPD)param;
                                    IPDViewModel vm = _container.Resolve<IPDViewModel>();
                                    vm.FocusStart = false;
                                    vm.Countries = IPDData.Countries;
                                    vm.ThirdPartyAccountList = IPDData.ThirdPartyAccounts;
                                    vm.IPD = ipd;
                                    // Opens the existing shipment in confirm mode; unlike
                                    // AddCommand, no IPDData defaults are applied, but the printer
                                    // list from IPDData is passed.
                                    vm.ConfirmShipment = true;
                                    vm.FocusStart = true;
                                    vm.Integration = _Integration;
                                    vm.IntegrationEnabled = _IntegrationEnabled;
                                    vm.PortRouting = IPDData.UseIPDPortRouting;
                                    vm.Printers = IPDData.Printers;
                                    _eventaggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                                }
                            };
                            backgroundWorkerDialog.RunWorkerAsync();                            
                        }
                    },
                    (param) => true);
                }
                return _ConfirmCommand;
            }
        }

        /// <summary>
        /// Deletes one shipment: it checks the IPD provider, transaction store and shipping engine
        /// in order, reports the first that is missing, and otherwise runs the delete on a
        /// BackgroundWorker.
        /// </summary>
        private void DeleteIPD(IPD ipd)
        {
            string JobGUID = "";
            StatusCancel cancelData;
            IIPDProvider ipdProvider = _container.Resolve<IIPDProvider>();
            if (ipdProvider == null)
            {
                Message msg = new Message() { MessageContents = "Error resolving the IPD database provider, please verify that the provider is loaded into the framework.", Title = "Database Error" };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }
            else
            {
                var transactionService = _container.Resolve<ITransactionStore>();
                if (transactionService == null)
                {
                    Message messageError = new Message();
                    messageError.Title = "Transaction Store Missing";
                    messageError.MessageContents = "The Transaction Store is missing, please verify the module is in the framework.";
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(messageError);
                }
                else
                {
                    // The shipping engine comes from the transaction store, not from the container
                    // directly.
                    IShippingEngine shipService = (IShippingEngine)transactionService.ResolveTransacationProvider(typeof(IShippingEngine));
                    if (shipService == null)
                    {
                        Message messageError = new Message();
                        messageError.Title = "Ship Service";
                        messageError.MessageContents = "The shipping  service is missing, please verify the module is in the framework.";
                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(messageError);
                    }
                    else
                    {
                        ICurrentSender currentSender = _container.Resolve<ICurrentSender>();

                        // The GUID is used only for the StatusCancel event published when starting
                        // the worker fails.
                        JobGUID = Guid.NewGuid().ToString();
                        cancelData = new StatusCancel()
                        {
                            JobGUID = JobGUID
                        };

                        try
                        {
                            BackgroundWorker bgWorker = new BackgroundWorker();
                            bgWorker.WorkerReportsProgress = true;
                            bgWorker.WorkerSupportsCancellation = true;

                            // ApplicationWaitStarted is ended by the completion handler on every
                            // outcome.
                            _eventaggregator.GetEvent<ApplicationWaitStarted>().Publish("Deleting Shipment");
                            _eventaggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Deleting Shipment");

                            // Captured by the worker; BeforeIPDDelete can set it to false through
                            // its ref parameter, and it may also replace ipd.
                            bool proceed = true;

                            IPDReply reply = new IPDReply();
                            bgWorker.DoWork += (sitem, args) =>
                            {
                                if (_IntegrationEnabled)
                                {
                                    _Integration.BeforeIPDDelete(ref ipd, ref proceed);
                                }

                                // When the integration vetoes, no engine call is made; a failed
                                // reply with a single "Canceled by integration" message is built
                                // instead, so the completion handler reports it like an engine
                                // error.
                                if (proceed)
                                    reply = shipService.DeleteIPDShipment(ipd);
                                else
                                {
                                    reply = new IPDReply();
                                    reply.Error = true;
                                    reply.Messages.Add(new PriraVik.BusinessObjects.Shipping.Message(MessageType.Error, "Canceled by integration", "IN", 1));

                                }
                            };
                            // Outcomes are checked in order: an exception from DoWork, then a
                            // failed reply, then success.
                            bgWorker.RunWorkerCompleted += (sitem, args) =>
                            {
                                _eventaggregator.GetEvent<ApplicationWaitCompleted>().Publish("Deleting Shipment");
                                if (args.Error != null)
                                {
                                    Message errorResult = new Message()
                                    {
                                        Title = "Error deleting DirectDistribution shipment",
                                        MessageContents = args.Error.Message
                                    };
                                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(errorResult);
                                }
                                else if (reply.Error)
                                {
                                    // Each reply message is followed by a newline: two messages
                                    // "A" and "B" give "A\nB\n".
                                    String errs = "";
                                    foreach (PriraVik.BusinessObjects.Shipping.Message m in reply.Messages)
                                    {
                                        errs = errs + m.ToStringWithoutPackagNo + "\n";
                                    }
                                    Message messageResult = new Message()
                                    {
                                        Title = "Error deleting DirectDistribution shipment",
                                        MessageContents = errs
                                    };
                                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(messageResult);
                                }
                                else
                                {
                                    // On success, the shipment is marked Deleted locally and saved
                                    // through the IPD provider, so the list keeps it under the
                                    // Deleted status.
                                    ipd.Status = ShipmentStatus.Deleted;
                                    ipdProvider.Update(ipd);

                                    // The after-hook receives the ipd object, which may be the one
                                    // BeforeIPDDelete replaced.
                                    if (_IntegrationEnabled)
                                    {
                                        
                                        _Integration.AfterIPDDelete(ipd);

                                    }

                                    // This view model subscribes to ReloadIPDList, so publishing
                                    // it here makes the dashboard reload itself.
                                    _eventaggregator.GetEvent<ReloadIPDList>().Publish("Now");
                                }                                
                            };
                            bgWorker.RunWorkerAsync();
                            // Runs as soon as the worker starts, so the status text is cleared
                            // while the delete is still in progress.
                            _eventaggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("");
                        }
                        catch (Exception ex)
                        {
                            // Only failures while creating or starting the worker reach here;
                            // errors inside DoWork are handled by the completion handler.
                            _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(cancelData);
                            Message msg = new Message() { Title = "Error", MessageContents = ex.Message.ToString() };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Stops reload events reaching this instance and empties the current list.
        /// </summary>
        public void Dispose()
        {
            _eventaggregator.GetEvent<ReloadIPDList>().Unsubscribe(ReloadIPDListEvent);
            if (Shipments != null)
                Shipments.Clear();
         }

        RelayCommand _DeleteCommand;

        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    // Asks for confirmation on a BackgroundWorker in the same way as
                    // ConfirmCommand, and calls DeleteIPD only on Yes.
                    _DeleteCommand = new RelayCommand((param) =>
                    {
                        if (param is IPD)
                        {
                            IPD ipd = (IPD)param;

                            DialogBox db = new DialogBox()
                            {
                                Title = "Delete?",
                                Message = "Deleting the shipment will delete all child packages.  Are you sure you wish to delete?"
                            };
                            db.Buttons.Yes = true;
                            db.Buttons.No = true;
                            DialogBoxStatus status = DialogBoxStatus.UnSet;
                            BackgroundWorker backgroundWorkerDialog = new BackgroundWorker();
                            backgroundWorkerDialog.WorkerReportsProgress = true;
                            backgroundWorkerDialog.WorkerSupportsCancellation = false;
                            backgroundWorkerDialog.DoWork += (s, args) =>
                            {
                                var dialogService = _container.Resolve<DialogBoxService>();
                                status = dialogService.Show(db);
                            };
                            // DeleteIPD starts from this completion handler, so its own worker and
                            // events are raised from the thread that receives this callback.
                            backgroundWorkerDialog.RunWorkerCompleted += (s, args) =>
                            {
                                if (status == DialogBoxStatus.Yes)
                                {
                                    DeleteIPD(ipd);
                                }
                            };
                            backgroundWorkerDialog.RunWorkerAsync();
                        }
                    },
                    (param) => true);
                }

                return _DeleteCommand;
            }
        }
    }
}
