/*
 * Backs a popup that asks the shipping engine to reprint labels. It handles either one label given
 * by tracking number and ship date, or a batch handed in through Labels. Assigning Labels sets the
 * popup's mode: more than one label hides the single-label controls and shows a count message,
 * while exactly one label copies its tracking number and ship date into the fields. The reprint
 * command resolves the transaction store, shipping engine and shipment provider, publishes a
 * message and stops if any of them is null, and otherwise runs the reprints on a BackgroundWorker.
 * Errors gathered on the worker are shown when it completes, and the popup closes only when none
 * occurred.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Views;
using PriraVik.Desktop.Shipping.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using Message = PriraVik.Client.Infrastructure.Message;


namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class LabelReprintPopupViewModel : PopupViewModelBase, ILabelReprintPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private string _TrackingNumber;
        private RelayCommand _CloseCommand;
        private DateTime _ShipDate;
        private RelayCommand _LabelReprintCommand;
        private List<LabelReprint> _Labels;
        private string _MultipleReprintMessage;
        private bool _ShowControls;
        private bool _LabelFilePrinting;

        /// <summary>
        /// Sets the starting state: empty tracking number, current date and visible controls.
        /// Assigning the empty list through the Labels setter only stores it, because its count is
        /// zero.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Not needed")]
        public LabelReprintPopupViewModel(ILabelReprintPopupView view, 
                            IEventAggregator eventaggregator,
                            IUnityContainer container,
                            ILogger logger,
                            IUserSecurityPermissions securityRegistry): 
            base(view,
                 container,
                 "Label Reprint", 
                 "Shipping",
                 "LABEL REPRINT",
                 PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            TrackingNumber = "";
            LabelFilePrinting = false;
            Labels = new List<LabelReprint>();
            ShowControls = true;
            ShipDate = System.DateTime.Now;
        }

        /// <summary>
        /// AccountNumber and Printers are copied onto a label only when a single reprint is built
        /// from TrackingNumber. Batch labels carry their own values.
        /// </summary>
        public string AccountNumber { get; set; }

        public Printer Printers { get; set; }

        public string TrackingNumber
        {
            get { return _TrackingNumber; }
            set { _TrackingNumber = value; OnPropertyChanged("TrackingNumber"); }
        }

        public ICommand CloseCommand
        {
            get
            {
                if (this._CloseCommand == null)
                {
                    this._CloseCommand = new RelayCommand(param =>
                        {
                            // Clearing the tracking number before closing means the next opening
                            // starts with an empty field, unless Labels is assigned again.
                            TrackingNumber = ""; 
                            this.WindowState = PopupWindowState.Closed;
                       
                        }, 
                        param => true);
                }

                return _CloseCommand;
            }
        }

        /// <summary>
        /// For a single typed reprint, this date is what the one-day limit in Reprint is checked
        /// against.
        /// </summary>
        public DateTime ShipDate
        {
            get { return _ShipDate; }
            set { _ShipDate = value; OnPropertyChanged("ShipDate"); }
        }

        /// <summary>
        /// Delegates to Reprint and can always execute. Each execution starts a new worker.
        /// </summary>
        public ICommand LabelReprintCommand
        {
            get
            {
                if (this._LabelReprintCommand == null)
                {

                    this._LabelReprintCommand = new RelayCommand(param =>
                        {
                            Reprint();
                           
                        },
                        param => true);
                }

                return _LabelReprintCommand;
            }
        }

        /// <summary>
        /// The setter raises no notification for Labels itself. It pushes state into other bound
        /// properties instead. In this class only the constructor sets ShowControls to true, so
        /// after a multi-label list has been assigned, a later single-label list leaves the
        /// controls hidden. Example: assigning three labels sets the message to "Click Reprint to
        /// reprint the 3 selected shipments."
        /// </summary>
        public List<LabelReprint> Labels
        {
            get { return _Labels; }
            set
            {
                _Labels = value;
                
                if (_Labels.Count > 1)
                {
                    ShowControls = false;
                    MultipleReprintMessage = "Click Reprint to reprint the " + Labels.Count.ToString() + " selected shipments.";
                }
                else if (Labels.Count == 1)
                {
                    // With exactly one label, the popup acts like a single reprint with its fields
                    // prefilled.
                    TrackingNumber = Labels[0].TrackingNumber;
                    ShipDate = Labels[0].ShipDate;
                }
            }
        }

        public string MultipleReprintMessage
        {
            get { return _MultipleReprintMessage; }
            set { _MultipleReprintMessage = value; OnPropertyChanged("MultipleReprintMessage"); }
        }

        public bool ShowControls
        {
            get { return _ShowControls; }
            set { _ShowControls = value; OnPropertyChanged("ShowControls"); }
        }

        /// <summary>
        /// Setting it raises no change notification. When true, every label in the run is forced to
        /// ReprintFromFile and goes through the sender check and network path resolution in
        /// Reprint.
        /// </summary>
        public bool LabelFilePrinting
        {
            get
            {
                return _LabelFilePrinting;
            }

            set
            {
                _LabelFilePrinting = value;
            }
        }

        /// <summary>
        /// Runs the dependency checks on the calling thread and the reprints on a BackgroundWorker.
        /// Each of the three checks publishes a DisplayMessageEvent and returns, so no worker
        /// starts if a dependency is null.
        /// </summary>
        private void Reprint()
        {   
            var errors = new List<string>();
            int? userID = null;
            var groups = new List<int>();


            // Collects the authenticated user's id and the ids of groups that have a value. An
            // absent or unauthenticated user leaves both empty.
            var user = _Container.Resolve<IUser>();
            if (user != null)
            {
                if (user.IsAuthenticated)
                {
                    userID = user.UserId;
                    foreach (var group in user.Groups)
                        if (group.GroupId.HasValue)
                            groups.Add(group.GroupId.Value);
                }
                
            }
            var transactionStore = _Container.Resolve<ITransactionStore>();
            if (transactionStore == null)
            {
                 var message = new Message();
                    message.Title = "Transaction Store Missing";
                    message.MessageContents = "The Transaction Store is missing, please verify the module is in the framework.";
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                    return;
            }
            // The engine comes from the store's provider lookup cast to IShippingEngine. The
            // worker may replace it after switching senders.
            var shipService = (IShippingEngine)transactionStore.ResolveTransacationProvider(typeof(IShippingEngine));
            if (shipService == null)
            {
                var message = new Message();
                message.Title = "Ship Service";
                message.MessageContents = "The shipping  service is missing, please verify the module is in the framework.";
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                return;
            }
            var database = _Container.Resolve<IShipmentProvider>();
            if (database == null)
            {
                var message = new Message();
                message.Title = "Shipment Database";
                message.MessageContents = "The shipping database is missing, please verify the module is in the framework.";
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                return;
            }


            // Both worker handlers capture errors, connectedToFSMS and reply. DoWork fills them,
            // and RunWorkerCompleted reads them after DoWork has ended.
            var worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            var transactionId = Guid.NewGuid().ToString();
            var reply = new LabelReprintReply();

            errors = new List<string>();
            bool connectedToFSMS = false;

                worker.DoWork += (s, args) =>
                {
                    // With no batch but a typed tracking number, a one-element list is built from
                    // the popup fields. With no batch and an empty tracking number the list stays
                    // empty, nothing is attempted, and the completion handler takes its no-error
                    // branch.
                    var reprintLabels = Labels;
                    if (Labels.Count == 0 && TrackingNumber != "")
                    {
                        var label = new LabelReprint();
                        label.TrackingNumber = TrackingNumber;
                        label.AccountNumber = AccountNumber;
                        label.ShipDate = ShipDate;
                        label.Printers = Printers;
                        label.ReprintFromFile = LabelFilePrinting;
                        reprintLabels = new List<LabelReprint>();
                        reprintLabels.Add(label);
                    }

                    foreach (var label in reprintLabels)
                    {
                        try
                        {
                            // Example: a ship date 36 hours ago gives 1.5 days and is rejected,
                            // while one 20 hours ago gives about 0.83 and goes ahead. The check
                            // uses the local clock.
                            if ((System.DateTime.Now - label.ShipDate).TotalDays > 1)
                            {
                                errors.Add("Cannot reprint label  more than 1 day past the orginal Ship Date. Trk# " + label.TrackingNumber + " Ship Date: " + label.ShipDate.ToString());
                            }
                            else
                            {
                                if (LabelFilePrinting == true)
                                {
                                    label.ReprintFromFile = true;
                                    var svc = _Container.Resolve<ICurrentSender>();
                                    // The shipment is looked up by tracking number only when the
                                    // printer has no local save path. The sender is switched only
                                    // if the shipment's sender differs from the current one.
                                    if (label.Printers.LabelPrinter.LocalSaveFilePath == "")
                                    {
                                        var fsms = database.Get(label.TrackingNumber);
                                        if (fsms != null)
                                        {
                                            var senderName = fsms.SenderID;
                                            if (svc.CurrentSender.Name != senderName)
                                            {
                                                var waitingForChange = true;
                                                // The switch runs on the UI thread through the
                                                // dispatcher while this worker thread polls every
                                                // 100 ms. The empty catch ensures the flag is
                                                // cleared even if selection throws, so the wait
                                                // ends. Afterwards the engine is resolved again, so
                                                // the reprint goes through whatever provider the
                                                // store returns after the switch.
                                                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                {
                                                    try
                                                    {
                                                        var locService = _Container.Resolve<IIntegrationInteractionService>();
                                                        locService.SelectSenderByName(fsms.SenderID);
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                    waitingForChange = false;

                                                }));
                                                while (waitingForChange == true)
                                                {
                                                    System.Threading.Thread.Sleep(100);
                                                }
                                                shipService = (IShippingEngine)transactionStore.ResolveTransacationProvider(typeof(IShippingEngine));
                                            }
                                        }

                                    }
                                    // connectedToFSMS makes network path resolution happen once
                                    // per run. Example: with three file-printed labels,
                                    // ResolveNetworkPaths is called only for the first, once it
                                    // succeeds. If it fails, the return leaves DoWork, so the
                                    // remaining labels are not attempted and the completion
                                    // handler reports only the errors collected so far.
                                    if (!connectedToFSMS)
                                        if (!shipService.ResolveNetworkPaths())
                                        {
                                            var SenderID = svc.CurrentSender.ActiveFSMSServer.DisplayName;
                                            var message = new Message()
                                            {
                                                Title = "Network Drive Connection Error",
                                                MessageContents = "Unable to connect to the labels folder on " + SenderID
                                            };
                                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                            return;
                                        }

                                    connectedToFSMS = true;
                                    _EventAggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Label Reprint Request Trk# : " + label.TrackingNumber.ToString());
                                    // reply is overwritten for each label, so after the loop it
                                    // holds the last reply received. A reply with Error set
                                    // contributes the text of its first message.
                                    reply = shipService.LabelReprint(label);
                                    if (reply.Error)
                                    {
                                        errors.Add("Error: " + reply.Messages[0].Text);
                                    }
                                }
                                else
                                {
                                    // Unlike the file-printing path, this error text appends the
                                    // tracking number, which tells batch errors apart.
                                    reply = shipService.LabelReprint(label);
                                    if (reply.Error)
                                    {
                                        errors.Add("Error: " + reply.Messages[0].Text + " Trk#: " + label.TrackingNumber);
                                    }
                                }
                            }
                        }
                        catch (Exception ee)
                        {
                            // An exception for one label is recorded as its message, and the loop
                            // continues with the next label.
                            errors.Add(ee.Message);
                        }
                    }
                };

                worker.RunWorkerCompleted += (s, args) =>
                {

                    // Reporting depends on the error count: one error is shown alone, two to nine
                    // are all listed, and ten or more show the total with only the first ten
                    // listed. Example: 12 errors give "There were 12 reprint errors. First 10
                    // errors are shown below." followed by ten lines. In every error branch the
                    // popup stays open.
                    if (errors.Count == 1)
                    {
                        var message = new Message()
                        {
                            Title = "Label Reprint Error",
                            MessageContents = errors[0]
                        };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        _EventAggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Label Reprint Error");
                    }
                    else if (errors.Count > 1 && errors.Count < 10)
                    {
                        var errorList = "";
                        foreach (var err in errors)
                        {
                            errorList += err + "\n";
                        }
                        var message = new Message()
                        {
                            Title = "Label Reprint Errors",
                            MessageContents = "There were " + errors.Count.ToString() + " reprint errors. \n" + errorList
                        };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        _EventAggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Label Reprint Errors");
                    }
                    else if (errors.Count >= 10)
                    {
                        var errorList = "";
                        for (int k = 0; k < 10; k++)
                        {
                            errorList += errors[k] + "\n";
                        }
                        var message = new Message()
                        {
                            Title = "Label Reprint Errors",
                            MessageContents = "There were " + errors.Count.ToString() + " reprint errors. First 10 errors are shown below. \n" + errorList

                        };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        _EventAggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Label Reprint Errors");
                    }
                    else
                    {
                        // The popup closes only when no errors were collected. The status line
                        // shows the tracking number from reply, which after a batch is the last
                        // label processed.
                        _EventAggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Label Reprint Complete Trk#: " + reply.TrackingNumber.Number);
                        this.WindowState = PopupWindowState.Closed;
                    }
                };
                

   
            // Returns at once. Results are reported through the completion handler.
            worker.RunWorkerAsync();

            
        }


    }

}
