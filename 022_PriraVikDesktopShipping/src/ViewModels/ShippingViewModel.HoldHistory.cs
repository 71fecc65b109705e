using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.Models;
using Unity;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// The shipping screen's history and hold file commands over the command fields
    /// ShippingViewModel.cs declares: a history row is tracked, confirmed, deleted or gets a
    /// package added; a hold file entry is shipped, edited on screen, duplicated, deleted or gets
    /// a status; the shipment on screen is confirmed, tracked, and its charges and tracking
    /// numbers shown; the history list is printed or exported.
    /// </summary>
    public partial class ShippingViewModel
    {
        #region History

        /// <summary>Adds a package to the open shipment of the history row.</summary>
        public ICommand AddHistoryItemCommand
        {
            get
            {
                return _AddHistoryItemCommand ?? (_AddHistoryItemCommand = new RelayCommand(param =>
                {
                    var row = param as ShipmentWriteBackInformation;
                    if (row != null) AddPackageToShipment(row);
                }, param => true));
            }
        }

        /// <summary>Confirms the open shipment of the history row (its master when it has one).</summary>
        public ICommand ConfirmHistoryItemCommand
        {
            get
            {
                return _ConfirmHistoryItemCommand ?? (_ConfirmHistoryItemCommand = new RelayCommand(param =>
                {
                    var row = param as ShipmentWriteBackInformation;
                    if (row == null) return;
                    string number = string.IsNullOrEmpty(row.MasterTrackingNumber) ? row.TrackingNumber : row.MasterTrackingNumber;
                    ConfirmHistoryItem(new ConfirmOpenShipmentEditOptions { TrackingNumber = new TrackingNumbers { Number = number } });
                }, param => true));
            }
        }

        /// <summary>Opens the delete package or shipment dialog for the history row.</summary>
        public ICommand DeleteHistoryItemCommand
        {
            get
            {
                return _DeleteHistoryItemCommand ?? (_DeleteHistoryItemCommand = new RelayCommand(param =>
                {
                    var row = param as ShipmentWriteBackInformation;
                    if (row == null) return;
                    var vm = _container.Resolve<IDeleteShipmentPopupViewModel>() as DeleteShipmentPopupViewModel;
                    if (vm == null) return;
                    vm.Shipments = new List<DeleteShipment>
                    {
                        new DeleteShipment
                        {
                            DeleteMethod = DeleteType.PieceUnconfirmed,
                            TrackingNumber = row.TrackingNumber,
                            MasterTrackingNumber = row.MasterTrackingNumber,
                            OpenShipID = row.OpenShipmentID,
                            AccountNumber = row.AccountNumber,
                            MeterNumber = row.MeterNumber,
                            CountryCode = row.Country,
                            Service = row.ServiceType,
                            ShipDate = row.ShipDate
                        }
                    };
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                }, param => true));
            }
        }

        /// <summary>Tracks the package of the history row (tracking module).</summary>
        public ICommand TrackHistoryItemCommand
        {
            get
            {
                return _TrackHistoryItemCommand ?? (_TrackHistoryItemCommand = new RelayCommand(param =>
                {
                    var row = param as ShipmentWriteBackInformation;
                    if (row != null) TrackHistoryRow(row.TrackingNumber, row, false);
                }, param => true));
            }
        }

        /// <summary>Tracks all packages of the multi-piece shipment of the history row.</summary>
        public ICommand TrackHistoryLANNEVELCommand
        {
            get
            {
                return _TrackHistoryLANNEVELCommand ?? (_TrackHistoryLANNEVELCommand = new RelayCommand(param =>
                {
                    var row = param as ShipmentWriteBackInformation;
                    if (row != null)
                        TrackHistoryRow(string.IsNullOrEmpty(row.MasterTrackingNumber) ? row.TrackingNumber : row.MasterTrackingNumber, row, true);
                }, param => true));
            }
        }

        private void TrackHistoryRow(string trackingNumber, ShipmentWriteBackInformation row, bool multiPiece)
        {
            var args = new TrackShipmentEventArgs();
            args.TrackingNumber = trackingNumber ?? "";
            args.AccountNumber = row.AccountNumber ?? "";
            args.ShipDate = row.ShipDate == DateTime.MinValue ? (DateTime?)null : row.ShipDate;
            args.LANNEVELTracking = multiPiece;
            _EventAggregator.GetEvent<TrackPackageRequested>().Publish(args);
        }

        /// <summary>Prints the shipping history listed.</summary>
        public ICommand PrintCommand
        {
            get
            {
                return _PrintCommand ?? (_PrintCommand = new RelayCommand(param =>
                {
                    var payload = new PrintEvent();
                    payload.DataTableToExport = null;
                    payload.ExportType = typeof(ShipmentWriteBackInformation);
                    payload.ItemToExport = null;
                    payload.ItemsToExport = (ShippingHistory ?? Enumerable.Empty<ShipmentWriteBackInformation>()).Cast<object>().ToList();
                    payload.PrintObjectType = PrintEvent.PrintTypes.ObjectList;
                    _EventAggregator.GetEvent<PrintRequested>().Publish(payload);
                }, param => true));
            }
        }

        /// <summary>Exports the shipping history listed.</summary>
        public ICommand ExportCommand
        {
            get
            {
                return _ExportCommand ?? (_ExportCommand = new RelayCommand(param =>
                {
                    var payload = new ExportEvent();
                    payload.DataTableToExport = null;
                    payload.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
                    payload.ExportType = typeof(ShipmentWriteBackInformation);
                    payload.ItemsToExport = (ShippingHistory ?? Enumerable.Empty<ShipmentWriteBackInformation>()).Cast<object>().ToList();
                    payload.ItemToExport = null;
                    _EventAggregator.GetEvent<ExportRequested>().Publish(payload);
                }, param => true));
            }
        }

        #endregion

        #region Shipment on screen

        /// <summary>Confirms the open shipment shown on screen.</summary>
        public ICommand ConfirmCommand
        {
            get
            {
                return _ConfirmCommand ?? (_ConfirmCommand = new RelayCommand(param =>
                {
                    if (string.IsNullOrEmpty(DisplayedTrackingNumber))
                    {
                        UpdateShipmentStatusMessage("No shipment to confirm");
                        return;
                    }
                    ConfirmHistoryItem(new ConfirmOpenShipmentEditOptions { TrackingNumber = new TrackingNumbers { Number = DisplayedTrackingNumber } });
                }, param => true));
            }
        }

        /// <summary>Opens the track shipment dialog for the tracking number shown.</summary>
        public ICommand TrackCommand
        {
            get
            {
                return _TrackCommand ?? (_TrackCommand = new RelayCommand(param =>
                {
                    var vm = _container.Resolve<ITrackShipmentViewModel>() as TrackShipmentViewModel;
                    if (vm == null) return;
                    vm.TrackingNumber = DisplayedTrackingNumber ?? "";
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                }, param => true));
            }
        }

        /// <summary>Opens the confirm or edit open shipment dialog.</summary>
        public ICommand EditOpenShipmentCommand
        {
            get
            {
                return _EditOpenShipmentCommand ?? (_EditOpenShipmentCommand = new RelayCommand(param =>
                {
                    var vm = _container.Resolve<IEditOpenShipmentPopupViewModel>() as EditOpenShipmentPopupViewModel;
                    if (vm == null) return;
                    vm.ShipScreenFocusManager = ShipScreenFocusManager;
                    vm.DimensionList = DimensionList;
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                }, param => true));
            }
        }

        /// <summary>Shows the charges of the last rate or shipment.</summary>
        public ICommand DisplayChargesCommand
        {
            get
            {
                return _DisplayChargesCommand ?? (_DisplayChargesCommand = new RelayCommand(param =>
                {
                    if (_Charges == null)
                    {
                        UpdateShipmentStatusMessage("No charges to show");
                        return;
                    }
                    var vm = _container.Resolve<IShipmentChargesPopupViewModel>() as ShipmentChargesPopupViewModel;
                    if (vm == null) return;
                    vm.Charges = _Charges;
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                }, param => true));
            }
        }

        /// <summary>Shows the tracking numbers of the shipment made.</summary>
        public ICommand DisplayTrackingNumbersCommand
        {
            get
            {
                return _DisplayTrackingNumbersCommand ?? (_DisplayTrackingNumbersCommand = new RelayCommand(param =>
                {
                    var vm = _container.Resolve<IShipmentTrackingNumbersViewModel>() as ShipmentTrackingNumbersViewModel;
                    if (vm == null) return;
                    vm.Shipments = TrackingNumbers.ToList();
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                }, param => true));
            }
        }

        #endregion

        #region Hold file

        /// <summary>The hold file entry selected in the grid; the entry commands use it when given none.</summary>
        public ICommand HoldFileSelectionChangedCommand
        {
            get
            {
                return _HoldFileSelectionChangedCommand ?? (_HoldFileSelectionChangedCommand = new RelayCommand(param =>
                {
                    _SelectedHoldFileItem = param as HoldFileShipment;
                    _SelectedHoldFileID = _SelectedHoldFileItem == null || _SelectedHoldFileItem.Shipment == null ? null : _SelectedHoldFileItem.Shipment.ID;
                }, param => true));
            }
        }

        /// <summary>Deletes the signed-in user's whole hold file.</summary>
        public ICommand DeleteHoldFileCommand
        {
            get
            {
                return _DeleteHoldFileCommand ?? (_DeleteHoldFileCommand = new RelayCommand(param =>
                {
                    TryLoad<IHoldFileProvider>(p =>
                    {
                        int? user;
                        List<int> groups;
                        GetUserAndGroups(out user, out groups);
                        p.Delete(user, null, false);
                        UpdateShipmentStatusMessage("Hold file deleted");
                    });
                    SearchHoldFile(null);
                }, param => true));
            }
        }

        /// <summary>Deletes the hold file entry.</summary>
        public ICommand DeleteHoldFileItemCommand
        {
            get
            {
                return _DeleteHoldFileItemCommand ?? (_DeleteHoldFileItemCommand = new RelayCommand(param =>
                {
                    var item = HoldFileItem(param);
                    if (item == null || !item.DatabaseID.HasValue) return;
                    TryLoad<IHoldFileProvider>(p => p.Delete(item.DatabaseID.Value));
                    SearchHoldFile(null);
                }, param => true));
            }
        }

        /// <summary>Saves a copy of the hold file entry's shipment to the hold file.</summary>
        public ICommand DuplicateHoldFileItemCommand
        {
            get
            {
                return _DuplicateHoldFileItemCommand ?? (_DuplicateHoldFileItemCommand = new RelayCommand(param =>
                {
                    var item = HoldFileItem(param);
                    if (item == null || item.Shipment == null) return;
                    TryLoad<IHoldFileProvider>(p =>
                    {
                        int? user;
                        List<int> groups;
                        GetUserAndGroups(out user, out groups);
                        p.Insert(item.Shipment, user, null);
                    });
                    SearchHoldFile(null);
                }, param => true));
            }
        }

        /// <summary>Puts the hold file entry's shipment on the ship screen to be edited.</summary>
        public ICommand EditHoldFileItemCommand
        {
            get
            {
                return _EditHoldFileItemCommand ?? (_EditHoldFileItemCommand = new RelayCommand(param =>
                {
                    var item = HoldFileItem(param);
                    if (item == null || item.Shipment == null) return;
                    LoadHoldFileShipment(item.Shipment);
                    TabShippingSelected = true;
                }, param => true));
            }
        }

        /// <summary>
        /// Ships the hold file entry's shipment through the shipping engine; once shipped it
        /// leaves the hold file.
        /// </summary>
        public ICommand ShipHoldFileItemCommand
        {
            get
            {
                return _ShipHoldFileItemCommand ?? (_ShipHoldFileItemCommand = new RelayCommand(param =>
                {
                    var item = HoldFileItem(param);
                    if (item == null || item.Shipment == null) return;
                    List<string> errors = ValidateShipment(item.Shipment);
                    if (errors.Count > 0)
                    {
                        UpdateShipmentStatusMessage(string.Join(" ", errors));
                        return;
                    }
                    IShippingEngine engine = ResolveShippingEngine();
                    if (engine == null) return;
                    ShipmentReply reply = engine.CreateShipment(item.Shipment);
                    if (reply == null || reply.Error)
                    {
                        var m = reply == null || reply.Messages == null ? null : reply.Messages.FirstOrDefault();
                        UpdateShipmentStatusMessage("Ship failed: " + (m == null ? "" : m.Text));
                        return;
                    }
                    UpdateShipmentStatusMessage("Shipment complete");
                    if (item.DatabaseID.HasValue) TryLoad<IHoldFileProvider>(p => p.Delete(item.DatabaseID.Value));
                    SearchHoldFile(null);
                }, param => true));
            }
        }

        /// <summary>Opens the held shipment status dialog for the hold file entry.</summary>
        public ICommand StatusHoldFileItemCommand
        {
            get
            {
                return _StatusHoldFileItemCommand ?? (_StatusHoldFileItemCommand = new RelayCommand(param =>
                {
                    var item = HoldFileItem(param);
                    if (item == null) return;
                    var vm = _container.Resolve<IHoldFileStatusPopupViewModel>() as HoldFileStatusPopupViewModel;
                    if (vm == null) return;
                    vm.Shipment = item;
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                }, param => true));
            }
        }

        private HoldFileShipment HoldFileItem(object param)
        {
            return param as HoldFileShipment ?? _SelectedHoldFileItem;
        }

        /// <summary>
        /// The order number, sender, recipient, service, package type, payment, weight, dimensions
        /// and references of a held or imported shipment go to the screen.
        /// </summary>
        private void LoadHoldFileShipment(Shipment s)
        {
            IntegrationID = s.IntegrationID;
            var sender = s.Sender == null || _Senders == null ? null : _Senders.FirstOrDefault(k => k.Name == s.Sender.ID);
            if (sender != null) { CurrentSender = sender; DisplayedSenderAddress = FormatSender(sender); }
            SetRecipient(s.Recipient ?? new RecipientAddress());
            _ServiceType = s.Service;
            OnPropertyChanged("ServiceType");
            PackageType = s.PackageType;
            if (s.Payment != null) { PaymentType = s.Payment.PaymentType; AccountNumber = s.Payment.AccountNumber; }
            var p = s.Packages == null ? null : s.Packages.FirstOrDefault();
            if (p != null) SetPackage(p);
        }

        #endregion
    }
}
