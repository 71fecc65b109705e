/*
 * Moves a set of shipments to a new ship date from a popup that starts hidden, with the current
 * time as its date. The caller must set Shipments before Save runs. Save runs SaveDate on a
 * background task, which opens a status dialog under a new GUID, checks the date and writes each
 * shipment through the shipping provider. Save then closes that dialog with the same GUID, hides
 * the popup unless the date was rejected, and logs any failure.
 */
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.GUI.Views;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public class ChangeShipDateViewModel : PopupViewModelBase, IChangeShipDateViewModel
    {
        #region Constructor
        /// <summary>
        /// The provider, dispatcher and application commands come from the container, not from
        /// parameters, so they must be registered before this view model is built.
        /// </summary>
        public ChangeShipDateViewModel(IChangeShipDateView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, PriraVik.Languages.Resources.Resources.ChangeShipDate, "PELVAVIO Shipping", PriraVik.Languages.Resources.Resources.ChangeShipDate, PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _DatabaseProvider = _Container.Resolve<ITNTShippingProvider>();
            _Dispatcher = _Container.Resolve<IDispatcher>();
            _Commands = _Container.Resolve<IApplicationCommands>();

            // Going through the ShipDate setter raises the change notification, so a bound date
            // picker starts with a value.
            Clear();
        }

        #endregion

        #region Private Properties
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private ITNTShippingProvider _DatabaseProvider;
        private IApplicationCommands _Commands;
        private IDispatcher _Dispatcher;
        /// <summary>
        /// Keeps the time of day as picked or set by Clear, but only its Date part is checked and
        /// saved.
        /// </summary>
        private DateTime _ShipDate;
        #endregion

        #region Public Properties
        public DateTime ShipDate
        {
            get { return _ShipDate; }
            set
            {
                _ShipDate = value;
                OnPropertyChanged("ShipDate");
            }
        }
        #endregion

        #region Commands
        #region Save
        /// <summary>
        /// The command is created on first read and then reused. Its can-execute is always true, so
        /// Save stays enabled even when Shipments is empty.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param => this.Save(), param => true);
                }
                return _SaveCommand;
            }
        }
        private RelayCommand _SaveCommand;
        #endregion
        #region Cancel
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param => this.Cancel(), param => true);
                }
                return _CancelCommand;
            }
        }
        /// <summary>
        /// Only hides the popup and leaves ShipDate and Shipments as they are, so the next opening
        /// shows the old values unless they are set again.
        /// </summary>
        private void Cancel()
        {
            WindowState = PopupWindowState.Hidden;
        }
        private RelayCommand _CancelCommand;
        #endregion
        #region Clear
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param => this.Clear(), param => true);
                }
                return _ClearCommand;
            }
        }
        private void Clear()
        {
            ShipDate = DateTime.Now;
        }
        private RelayCommand _ClearCommand;
        #endregion
        #endregion
        #region Private Methods

        /// <summary>
        /// Returns a pair: Item1 is false only when the date was rejected, and Item2 holds the last
        /// error seen, or null.
        /// </summary>
        private async Task<Tuple<bool, Exception>> SaveDate(string processID)
        {
            Exception exOutput = null;
            bool cancel = true;
            // The loop runs on a pool thread, and the UI work goes through the dispatcher.
            // Awaiting it makes Save wait until every shipment has been handled.
            await Task.Run(() =>
            {
                try
                {
                    OpenStatus(PriraVik.Languages.Resources.Resources.PleaseWait, PriraVik.Languages.Resources.Resources.UpdatingShipments, processID);
                    foreach (Shipment s in Shipments)
                    {
                        // Only the dates are compared, so today at 08:00 passes when it is now
                        // 17:00 today, but yesterday fails. The check does not depend on the
                        // shipment, so a past date stops the loop before any shipment changes. An
                        // empty list skips the check, and Item1 stays true.
                        if (ShipDate.Date < DateTime.Now.Date)
                        {
                            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                            _Logger.Log(methodName + Environment.NewLine + PriraVik.Languages.Resources.Resources.ShipDateError, "PELVAVIO Shipping", 0, 0, TraceEventType.Critical);
                            _Commands.DisplayMessage(PriraVik.Languages.Resources.Resources.Error, PriraVik.Languages.Resources.Resources.ShipDateError);
                            cancel = false;
                            break;
                        }
                        else
                        {
                            s.ShipDate = ShipDate.Date;

                            // Waiting for each update on this pool thread writes the shipments one
                            // at a time, in list order.
                            DatabaseMessage<string> message = _DatabaseProvider.UpdateAsync(s.DatabaseID.Value, s, false).GetAwaiter().GetResult();
                            // Any text that is not empty counts as a failure. The loop still goes
                            // on, and a later failure replaces an earlier one.
                            if (message.Result != "")
                            {
                                exOutput = new Exception(message.Result);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A throw here ends the loop, and shipments already written keep their new
                    // date.
                    exOutput = ex;
                }

            });
            return Tuple.Create<bool, Exception>(cancel, exOutput);
        }
        private async void Save()
        {
            string processID = Guid.NewGuid().ToString();
            Tuple<bool, Exception> results = await SaveDate(processID);
            // The status dialog closes before the results are read, so it closes on success and on
            // failure alike.
            CloseStatus(processID);
           
            
            // A rejected date keeps the popup open for another try. Database errors still close it
            // and are only logged.
            if (results.Item1) Cancel();
            if (results.Item2 != null)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                _Logger.Log(methodName + Environment.NewLine + results.Item2.Message, "PELVAVIO Shipping", 0, 0, TraceEventType.Critical);
            }
        }

        private void OpenStatus(string message, string title, string processID)
        {
            // BeginInvoke queues the work without waiting, so SaveDate goes on to its first update
            // while the dialog opens.
            _Dispatcher.BeginInvoke((Action)(() =>
            {
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(new OpenStatusEvent { JobGUID = processID, AllowCancel = false, Message = message, Title = title });
            }));
        }

        private void UpdateStatus(string processId, string message)
        {
            _Dispatcher.BeginInvoke((Action)(() =>
            {
                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = processId, Message = message });
            }));
        }
        /// <summary>
        /// A dialog is closed by publishing the cancel event with the GUID it was opened under.
        /// </summary>
        private void CloseStatus(string processId)
        {
            _Dispatcher.BeginInvoke((Action)(() =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processId });
            }));
        }
        #endregion
        #region Properties
        /// <summary>
        /// The setter stores the list as given, and SaveDate walks this same list.
        /// </summary>
        public System.Collections.Generic.List<Shipment> Shipments
        {
            get { return _Shipments; }
            set
            {
                _Shipments = value;
                OnPropertyChanged("ShippingHistory");
            }
        }
        private System.Collections.Generic.List<Shipment> _Shipments;
        #endregion
    }
}
