using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Models;
using Unity;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// The shipping screen's commands over the command fields ShippingViewModel.cs declares: ship,
    /// rate, rate all, save to the hold file, the history and hold file searches, clear, and the
    /// label reprint, delete and close dialogs.
    /// </summary>
    public partial class ShippingViewModel
    {
        public ICommand ShipCommand
        {
            get { return _ShipCommand ?? (_ShipCommand = new RelayCommand(param => Ship(), param => !_ShipmentBeingProcessed)); }
        }

        /// <summary>Rates the shipment on screen with its service; the charges show in the charges dialog.</summary>
        public ICommand RateCommand
        {
            get { return _RateCommand ?? (_RateCommand = new RelayCommand(param => Rate(), param => true)); }
        }

        /// <summary>Rates the shipment on screen for every service; the services show in the rate all dialog.</summary>
        public ICommand RateAllCommand
        {
            get { return _RateAllCommand ?? (_RateAllCommand = new RelayCommand(param => RateAll(), param => true)); }
        }

        /// <summary>Saves the shipment on screen to the hold file, to be shipped later.</summary>
        public ICommand SaveShipmentLookupCommand
        {
            get { return _SaveShipmentLookupCommand ?? (_SaveShipmentLookupCommand = new RelayCommand(param => SaveToHoldFile(), param => true)); }
        }

        public ICommand HistorySearchCommand
        {
            get { return _HistorySearchCommand ?? (_HistorySearchCommand = new RelayCommand(param => SearchHistory(param as string), param => true)); }
        }

        public ICommand HoldFileSearchCommand
        {
            get { return _HoldFileSearchCommand ?? (_HoldFileSearchCommand = new RelayCommand(param => SearchHoldFile(param as string), param => true)); }
        }

        public ICommand ClearCommand
        {
            get { return _ClearCommand ?? (_ClearCommand = new RelayCommand(param => ClearScreen("Shipping"), param => true)); }
        }

        /// <summary>Opens the label reprint dialog for the tracking number shown.</summary>
        public ICommand LabelReprintCommand
        {
            get
            {
                return _LabelReprintCommand ?? (_LabelReprintCommand = new RelayCommand(param =>
                {
                    var vm = _container.Resolve<ILabelReprintPopupViewModel>() as LabelReprintPopupViewModel;
                    if (vm == null) return;
                    vm.TrackingNumber = DisplayedTrackingNumber ?? "";
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                }, param => true));
            }
        }

        /// <summary>Opens the delete by tracking number dialog.</summary>
        public ICommand DeleteCommand
        {
            get { return _DeleteCommand ?? (_DeleteCommand = new RelayCommand(param => OpenPopup<IDeleteShipmentByTrackingNumberPopupViewModel>(), param => true)); }
        }

        /// <summary>Opens the end of day close dialog.</summary>
        public ICommand CloseCommand
        {
            get { return _CloseCommand ?? (_CloseCommand = new RelayCommand(param => OpenPopup<ICloseViewModel>(), param => true)); }
        }

        private void OpenPopup<T>()
        {
            var vm = _container.Resolve<T>() as PopupViewModelBase;
            if (vm != null) _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }

        private IRate ResolveRateEngine()
        {
            try
            {
                ITransactionStore store = _container.Resolve<ITransactionStore>();
                var engine = store == null ? null : (IRate)store.ResolveTransacationProvider(typeof(IRate));
                if (engine == null) UpdateShipmentStatusMessage("The rating service is missing, please verify the module is in the framework.");
                return engine;
            }
            catch (Exception e)
            {
                UpdateShipmentStatusMessage("Rate Service: " + e.Message);
                return null;
            }
        }

        private void Rate()
        {
            Shipment s = BuildShipment();
            List<string> errors = ValidateShipment(s);
            if (errors.Count > 0)
            {
                UpdateShipmentStatusMessage(string.Join(" ", errors));
                return;
            }
            IRate engine = ResolveRateEngine();
            if (engine == null) return;
            ShipmentReply reply = engine.Rate(s);
            if (reply == null || reply.Error)
            {
                var m = reply == null || reply.Messages == null ? null : reply.Messages.FirstOrDefault();
                UpdateShipmentStatusMessage("Rate failed: " + (m == null ? "" : m.Text));
                return;
            }
            _Charges = new DisplayedCharges { Charges = reply.Charges, Service = s.Service, TrackingNumber = "", TransitTime = reply.TransitTime, Weight = reply.TotalShipmentWeight };
            var vm = _container.Resolve<IShipmentChargesPopupViewModel>() as ShipmentChargesPopupViewModel;
            if (vm == null) return;
            vm.Charges = _Charges;
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }

        private void RateAll()
        {
            Shipment s = BuildShipment();
            IRate engine = ResolveRateEngine();
            if (engine == null) return;
            List<ShipmentReply> replies = engine.RateAll(s) ?? new List<ShipmentReply>();
            var vm = _container.Resolve<IRateAllPopupViewModel>() as RateAllPopupViewModel;
            if (vm == null) return;
            vm.Rates = replies;
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }

        /// <summary>
        /// The shipment on screen goes to the hold file for the signed-in user; the hold file list
        /// is read again.
        /// </summary>
        private void SaveToHoldFile()
        {
            Shipment s = BuildShipment();
            TryLoad<IHoldFileProvider>(p =>
            {
                int? user;
                List<int> groups;
                GetUserAndGroups(out user, out groups);
                p.Insert(s, user, null);
                UpdateShipmentStatusMessage("Shipment saved to the hold file");
            });
            SearchHoldFile(null);
        }
    }
}
