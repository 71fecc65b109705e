/*
 * Edits the status and comment of a held shipment in a popup. Assigning Shipment copies its status
 * and comment into the editable properties. SaveCommand writes them through
 * IHoldFileProvider.UpdateStatus on a BackgroundWorker. Only when the write succeeds does it copy
 * the values back onto Shipment, publish UpdateHoldFileItemEvent and close; a failure shows a
 * "Database Error" message and leaves the popup open. The view model also watches its own
 * WindowState so it can raise focus shortly after the popup is maximized.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Input;
using Message = PriraVik.Client.Infrastructure.Message;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class HoldFileStatusPopupViewModel : PopupViewModelBase, IHoldFileStatusPopupViewModel
    {
        #region << Variables >>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Filled once in the constructor with every HoldFileStatus except All, in the order
        /// Enum.GetValues returns them, which is by underlying value.
        /// </summary>
        private List<HoldFileStatus> _StatusTypes;
        private string _Comment;
        private HoldFileStatus _Status;
        private HoldFileShipment _Shipment;

        public List<HoldFileStatus> StatusTypes
        {
            get { return _StatusTypes; }
            set
            {
                _StatusTypes = value;
                OnPropertyChanged("StatusTypes");
            }
        }

        public string Comment
        {
            get { return _Comment; }
            set
            {
                _Comment = value;
                OnPropertyChanged("Comment");
            }
        }

        public HoldFileStatus Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }

        public HoldFileShipment Shipment
        {
            get
            {
                return _Shipment;
            }
            set
            {
                _Shipment = value;
                OnPropertyChanged("Shipment");
                // Assigning null keeps the current Status and Comment.
                if (value != null)
                {
                    // Status and Comment are edited as copies. The shipment itself is changed only
                    // after a successful save.
                    Status = value.HoldItemStatus;
                    Comment = value.Comment;
                }
            }
        }
        #endregion

        #region << Constructors >>
        public HoldFileStatusPopupViewModel(IHoldFileStatusPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Held Shipment Status", "Shipping", "Held Shipment Status", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Built from the enum itself, so a status value added later appears in the list
            // without any change here.
            var l = new List<HoldFileStatus>();
            // All is a search filter and never offered as a status, but a record holding All still shows
            // that value through Status.
            foreach (var o in Enum.GetValues(typeof(HoldFileStatus)))
            {
                if ((HoldFileStatus)o != HoldFileStatus.All) { 
                    l.Add((HoldFileStatus)o);
                }
            }
            StatusTypes = l;
            // A new popup starts at Pending until a Shipment is assigned.
            Status = HoldFileStatus.Pending;
            // The handler is attached after the initial values are set. It acts only on
            // WindowState changes in any case.
            this.PropertyChanged += HoldFileStatusPopupViewModel_PropertyChanged;

        }
        /// <summary>
        /// When the popup becomes maximized, FocusStart drops to false and goes back to true about
        /// 200 ms later. The completion handler runs on the thread that started the worker.
        /// </summary>
        private void HoldFileStatusPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Maximized)
            {
                FocusStart = false;
                BackgroundWorker b = new BackgroundWorker();
                b.WorkerReportsProgress = true;
                b.WorkerSupportsCancellation = false;
                b.DoWork += new DoWorkEventHandler((s, args) =>
                {
                    // The wait runs on a worker thread, so the UI thread is not blocked during the
                    // delay.
                    Thread.Sleep(200);
                });
                b.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                {
                    FocusStart = true;
                });
                b.RunWorkerAsync();
            }
        }

        #endregion

        /// <summary>
        /// Unlike the constructor's Pending, this resets to Approved. It also empties Comment and
        /// does not touch Shipment.
        /// </summary>
        private void Clear()
        {
            FocusStart = false;
            Comment = "";
            // Clear resets to Approved, while the constructor starts at Pending.
            Status = HoldFileStatus.Approved;
            FocusStart = true;
        }
        #region Command ClearCommand

        private RelayCommand _ClearCommand;

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(new Action<object>((param) =>
                    {
                        Clear();
                    }), new Predicate<object>((param) => { return true; }));
                }
                return _ClearCommand;
            }
        }
        #endregion

        #region Command CancelCommand

        private RelayCommand _CancelCommand;

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(new Action<object>((param) =>
                    {
                        // Closes without a database call or any change to Shipment. The edited
                        // values stay until Shipment is assigned again.
                        WindowState = PopupWindowState.Closed;
                    }), new Predicate<object>((param) => { return true; }));
                }
                return _CancelCommand;
            }
        }
        #endregion

        #region Command SaveCommand
        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(new Action<object>((param) =>
                    {
                        BackgroundWorker b = new BackgroundWorker();
                        b.WorkerReportsProgress = true;
                        b.WorkerSupportsCancellation = true;
                        var id = Guid.NewGuid().ToString();
                        // An empty string means success. DoWork catches its own exceptions, so
                        // args.Error is never set and this text is the only failure signal.
                        string error = "";
                        // The provider is resolved on the UI thread before the worker starts.
                        var database = _Container.Resolve<IHoldFileProvider>();
                        b.DoWork += new DoWorkEventHandler((s, args) =>
                        {
                            try
                            {
                                // A null Shipment, a DatabaseID without a value, or a null Comment
                                // throws here. The catch turns that exception's message into the
                                // text shown as "Database Error".
                                database.UpdateStatus(Shipment.DatabaseID.Value, Status, Comment.Trim());
                            }
                            catch (Exception ex)
                            {
                                error = ex.Message;
                            }
                        });
                        b.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                        {
                            // On failure the popup stays open with the edited values, so the user
                            // can retry Save.
                            if (error.Length > 0)
                            {
                                var m = new Message() { Title = "Database Error", MessageContents = error };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            }
                            else
                            {
                                // The values written back match what was saved, including the
                                // trimmed comment.
                                Shipment.HoldItemStatus = Status;
                                Shipment.Comment = Comment.Trim();
                                // Publishing the updated shipment lets subscribers refresh their
                                // copy of this item.
                                _EventAggregator.GetEvent<UpdateHoldFileItemEvent>().Publish(Shipment);
                                WindowState = PopupWindowState.Closed;
                            }
                        });
                        b.RunWorkerAsync();
                    }), new Predicate<object>((param) => { return true; }));
                }
                return _SaveCommand;
            }
        }
        #endregion
    }
}
