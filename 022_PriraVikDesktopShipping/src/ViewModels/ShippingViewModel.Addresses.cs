using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Shipping.Models;
using Unity;
using Hazardous = PriraVik.Desktop.Shipping.Models.Hazardous;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// The shipping screen's address commands over the command fields ShippingViewModel.cs
    /// declares: the address book and integration ID switches of the shipping, returns and freight
    /// forms, the address checker, the country and postal code lookups, the freight billing
    /// address, the special service dialogs, the multi-piece form, the express tag check and the
    /// weight key flag. A command that takes "Returns" as its parameter works on the returns form.
    /// </summary>
    public partial class ShippingViewModel
    {
        /// <summary>Opens the address book search; the chosen address becomes the recipient.</summary>
        public ICommand AddressBookCommand
        {
            get
            {
                return _AddressBookCommand ?? (_AddressBookCommand = new RelayCommand(param =>
                {
                    ShowAddressBook();
                    SearchAddressBook(_ShippingScreenGUID, param as string);
                }, param => true));
            }
        }

        /// <summary>Opens the address book search for the freight form's recipient.</summary>
        public ICommand AddressBookLTLCommand
        {
            get
            {
                return _AddressBookLTLCommand ?? (_AddressBookLTLCommand = new RelayCommand(param =>
                {
                    ShowAddressBookLTL();
                    SearchAddressBook(_ShippingScreenGUID, param as string);
                }, param => true));
            }
        }

        /// <summary>Opens the address book search; the chosen address becomes the return sender.</summary>
        public ICommand AddressBookReturnsCommand
        {
            get
            {
                return _AddressBookReturnsCommand ?? (_AddressBookReturnsCommand = new RelayCommand(param =>
                {
                    ShowAddressBookReturns();
                    SearchAddressBook(_ReturnsScreenGUID, param as string);
                }, param => true));
            }
        }

        /// <summary>Switches the shipping form between the address book ID and the integration ID.</summary>
        public ICommand IntegrationAddressBookCommand
        {
            get
            {
                return _IntegrationAddressBookCommand ?? (_IntegrationAddressBookCommand = new RelayCommand(param =>
                {
                    if (IntegrationVisible)
                        ShowAddressBook();
                    else
                    {
                        AddressBookVisible = false;
                        IntegrationVisible = true;
                        _CurrentAddressIntegrationName = _IntegrationName;
                    }
                }, param => true));
            }
        }

        /// <summary>Switches the freight form between the address book ID and the integration ID.</summary>
        public ICommand IntegrationAddressBookLTLCommand
        {
            get
            {
                return _IntegrationAddressBookLTLCommand ?? (_IntegrationAddressBookLTLCommand = new RelayCommand(param =>
                {
                    if (LTLIntegrationVisible)
                        ShowAddressBookLTL();
                    else
                    {
                        _LTLAddressBookVisible = false;
                        LTLIntegrationVisible = true;
                        CurrentAddressIntegrationNameLTL = _IntegrationName;
                    }
                }, param => true));
            }
        }

        /// <summary>Switches the returns form between the address book ID and the integration ID.</summary>
        public ICommand IntegrationAddressBookReturnCommand
        {
            get
            {
                return _IntegrationAddressBookReturnCommand ?? (_IntegrationAddressBookReturnCommand = new RelayCommand(param =>
                {
                    if (ReturnIntegrationVisible)
                        ShowAddressBookReturns();
                    else
                    {
                        _ReturnAddressBookVisible = false;
                        ReturnIntegrationVisible = true;
                        CurrentAddressIntegrationNameReturns = _IntegrationName;
                    }
                }, param => true));
            }
        }

        /// <summary>Checks the recipient's address; the address the user picks replaces it.</summary>
        public ICommand AddressCheckerCommand
        {
            get { return _AddressCheckerCommand ?? (_AddressCheckerCommand = new RelayCommand(param => CheckAddress(false), param => true)); }
        }

        /// <summary>Checks the return sender's address; the address the user picks replaces it.</summary>
        public ICommand AddressCheckerReturnsCommand
        {
            get { return _AddressCheckerReturnsCommand ?? (_AddressCheckerReturnsCommand = new RelayCommand(param => CheckAddress(true), param => true)); }
        }

        /// <summary>Opens the country lookup; the country found goes to the recipient (or return sender).</summary>
        public ICommand CountryCommand
        {
            get
            {
                return _CountryCommand ?? (_CountryCommand = new RelayCommand(param =>
                {
                    bool returns = IsReturns(param);
                    CountryLookupInformation lookup = null;
                    RunLookup(() => lookup = _container.Resolve<ICountryLookupService>().FindCountry(), () =>
                    {
                        if (lookup != null && !lookup.Canceled && !string.IsNullOrEmpty(lookup.CountryCode))
                            ApplyCountry(lookup.CountryCode, returns);
                    });
                }, param => true));
            }
        }

        /// <summary>Opens the postal code lookup for the recipient (or return sender) and fills in what is chosen.</summary>
        public ICommand PostalCommand
        {
            get
            {
                return _PostalCommand ?? (_PostalCommand = new RelayCommand(param =>
                {
                    bool returns = IsReturns(param);
                    var lookup = new PostalCodeLookup();
                    if (returns)
                    {
                        var s = ReturnItem.Sender;
                        lookup.PostalCode = s.Zip ?? ""; lookup.CityName = s.City ?? ""; lookup.StateCode = s.State ?? ""; lookup.CountryCode = s.Country ?? "";
                    }
                    else
                    {
                        lookup.PostalCode = Recipient.PostalCode ?? ""; lookup.CityName = Recipient.City ?? ""; lookup.StateCode = Recipient.State ?? ""; lookup.CountryCode = Recipient.Country ?? "";
                    }
                    PostalCodeSelected results = null;
                    RunLookup(() => results = _container.Resolve<IPostalCodeService>().Lookup(lookup), () =>
                    {
                        if (results == null || !results.Selected) return;
                        if (!string.IsNullOrEmpty(results.CountryCode)) ApplyCountry(results.CountryCode, returns);
                        if (!string.IsNullOrEmpty(results.StateCode)) SetState(results.StateCode, returns);
                        if (returns)
                        {
                            ReturnItem.Sender.City = results.CityName;
                            ReturnItem.Sender.Zip = results.PostalCode;
                            OnPropertyChanged("ReturnItem");
                        }
                        else
                        {
                            Recipient.City = results.CityName;
                            Recipient.PostalCode = results.PostalCode;
                            OnPropertyChanged("Recipient");
                        }
                    });
                }, param => true));
            }
        }

        /// <summary>Opens the freight billing address dialog; it hands the address back through UpdateLTLBillingAddressEvent.</summary>
        public ICommand LTLBillingAddressCommand
        {
            get
            {
                return _LTLBillingAddressCommand ?? (_LTLBillingAddressCommand = new RelayCommand(param =>
                {
                    var vm = _container.Resolve<ILTLBillingAddressPopupViewModel>() as LTLBillingAddressPopupViewModel;
                    if (vm == null) return;
                    vm.Senders = _Senders ?? new List<Sender>();
                    vm.Countries = _Countries ?? new List<Country>();
                    vm.ThirdPartyAccounts = _ThirdPartyAccountList ?? new List<ThirdPartyAccount>();
                    vm.PayorRoleType = LTLPayorRoleType;
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                }, param => true));
            }
        }

        /// <summary>Opens the importer of record dialog; it hands the importer back through UpdateIOREvent.</summary>
        public ICommand CreateIORCommand
        {
            get
            {
                return _CreateIORCommand ?? (_CreateIORCommand = new RelayCommand(param =>
                {
                    var vm = _container.Resolve<IIORPopupViewModel>() as IORPopupViewModel;
                    if (vm == null) return;
                    vm.FullStateList = _Statez ?? new List<State>();
                    vm.Countries = _Countries ?? new List<Country>();
                    int? user;
                    List<int> groups;
                    GetUserAndGroups(out user, out groups);
                    TryLoad<IIORProvider>(p => vm.IORS = p.Get(user, groups, true));
                    TryLoad<IBrokerProvider>(p => vm.Brokers = p.Get(user, groups, true));
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                }, param => true));
            }
        }

        /// <summary>
        /// Opens the dialog of a shipment special service (the parameter: a SpecialServiceTypes
        /// value or its name) with the service as it stands; the dialog hands it back through its
        /// update event.
        /// </summary>
        public ICommand SpecialServiceCommand
        {
            get { return _SpecialServiceCommand ?? (_SpecialServiceCommand = new RelayCommand(param => OpenSpecialService(param), param => true)); }
        }

        /// <summary>A special service was checked: its dialog opens to fill it in.</summary>
        public ICommand OnCheckedCommand
        {
            get { return _OnCheckedCommand ?? (_OnCheckedCommand = new RelayCommand(param => OpenSpecialService(param), param => true)); }
        }

        /// <summary>Opens the multi-piece form for the shipping form's packages.</summary>
        public ICommand LANNEVELFormCommand
        {
            get { return _LANNEVELFormCommand ?? (_LANNEVELFormCommand = new RelayCommand(param => OpenLANNEVELForm(false), param => true)); }
        }

        /// <summary>Opens the multi-piece form for a return shipment.</summary>
        public ICommand LANNEVELFormReturnsCommand
        {
            get { return _LANNEVELFormReturnsCommand ?? (_LANNEVELFormReturnsCommand = new RelayCommand(param => OpenLANNEVELForm(true), param => true)); }
        }

        /// <summary>Asks the return tag service which tag pickups are available and shows its reply.</summary>
        public ICommand ExpressTagCheckCommand
        {
            get
            {
                return _ExpressTagCheckCommand ?? (_ExpressTagCheckCommand = new RelayCommand(param =>
                {
                    IReturnTag engine;
                    try
                    {
                        ITransactionStore store = _container.Resolve<ITransactionStore>();
                        engine = store == null ? null : (IReturnTag)store.ResolveTransacationProvider(typeof(IReturnTag));
                    }
                    catch (Exception e)
                    {
                        UpdateShipmentStatusMessage("Return Tag Service: " + e.Message);
                        return;
                    }
                    if (engine == null)
                    {
                        UpdateShipmentStatusMessage("The return tag service is missing, please verify the module is in the framework.");
                        return;
                    }
                    var vm = _container.Resolve<IExpressTagAvailabilityPopupViewModel>() as ExpressTagAvailabilityPopupViewModel;
                    if (vm == null) return;
                    vm.Reply = engine.Availability(new TagAvailabilityRequest());
                    vm.WindowState = PopupWindowState.Normal;
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                }, param => true));
            }
        }

        /// <summary>A key typed in a weight field: scale readings no longer replace that weight.</summary>
        public ICommand WeightKeyPressedCommand
        {
            get
            {
                return _WeightKeyPressedCommand ?? (_WeightKeyPressedCommand = new RelayCommand(param =>
                {
                    if (ShipScreenFocusManager.PackageWeight)
                        _WeightManuallyTypedInIgnoreScaleRead = true;
                    else if (ShipScreenFocusManager.Returns_PackageWeight)
                        _WeightManuallyTypedInIgnoreScaleReadReturns = true;
                }, param => true));
            }
        }

        private static bool IsReturns(object param)
        {
            return string.Equals(param as string, "Returns", StringComparison.OrdinalIgnoreCase);
        }

        private void ShowAddressBook()
        {
            AddressBookVisible = true;
            IntegrationVisible = false;
            _CurrentAddressIntegrationName = _AddressBookName;
        }

        private void ShowAddressBookLTL()
        {
            _LTLAddressBookVisible = true;
            LTLIntegrationVisible = false;
            CurrentAddressIntegrationNameLTL = _AddressBookName;
        }

        private void ShowAddressBookReturns()
        {
            _ReturnAddressBookVisible = true;
            ReturnIntegrationVisible = false;
            CurrentAddressIntegrationNameReturns = _AddressBookName;
        }

        /// <summary>
        /// Asks the shell for the address book search; the address chosen comes back through
        /// AddressBookSendAddressToScreen to the screen named.
        /// </summary>
        private void SearchAddressBook(string screenID, string searchValue)
        {
            _EventAggregator.GetEvent<AddressBookDisplaySearchForm>().Publish(new AddressBookSearchFormPayload
            {
                ModuleGUID = _ModuleGUID,
                ScreenID = screenID,
                SearchValue = searchValue ?? ""
            });
        }

        /// <summary>
        /// Runs a lookup that waits on its own dialog off the screen's thread, then applies its
        /// result on the screen's thread.
        /// </summary>
        private void RunLookup(Action lookup, Action apply)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += (s, args) => lookup();
            worker.RunWorkerCompleted += (s, args) =>
            {
                if (args.Error != null)
                    UpdateShipmentStatusMessage(args.Error.Message);
                else
                    apply();
            };
            worker.RunWorkerAsync();
        }

        private void ApplyCountry(string code, bool returns)
        {
            SetCountry(code, returns);
            if (returns)
            {
                LoadStatesReturns(ReturnItem.Sender.Country);
                OnPropertyChanged("ReturnItem");
            }
            else
            {
                LoadStates(Recipient.Country);
                ApplyProfileCountryChanged();
                OnPropertyChanged("Recipient");
            }
        }

        /// <summary>
        /// Checks the recipient's (or return sender's) address with the address checker, which
        /// shows the candidates; the one picked replaces the address on screen.
        /// </summary>
        private void CheckAddress(bool returns)
        {
            var address = new Address();
            if (returns)
            {
                var s = ReturnItem.Sender;
                address.Address1 = s.Address1; address.Address2 = s.Address2; address.City = s.City;
                address.State = s.State; address.PostalCode = s.Zip; address.Country = s.Country;
            }
            else
            {
                address.Address1 = Recipient.Address1; address.Address2 = Recipient.Address2; address.City = Recipient.City;
                address.State = Recipient.State; address.PostalCode = Recipient.PostalCode; address.Country = Recipient.Country;
            }
            AddressVerificationSelectionReply results;
            try
            {
                results = _container.Resolve<IAddressVerificationService>().CheckAndDisplayAddress(address);
            }
            catch (Exception e)
            {
                UpdateShipmentStatusMessage("Address Checker: " + e.Message);
                return;
            }
            if (results == null) return;
            if (results.Status == AddressVerificationSelection.Error)
            {
                UpdateShipmentStatusMessage(results.Message);
                return;
            }
            if (results.Status != AddressVerificationSelection.Success || results.Addresses == null) return;
            var a = results.Addresses;
            bool residential = a.residentialStatus == ResidentialType.RESIDENTIAL;
            if (returns)
            {
                var s = ReturnItem.Sender;
                s.Address1 = a.address1; s.Address2 = a.address2; s.City = a.city; s.Zip = a.zip; s.Residential = residential;
            }
            else
            {
                Recipient.Address1 = a.address1; Recipient.Address2 = a.address2; Recipient.City = a.city;
                Recipient.PostalCode = a.zip; Recipient.Residential = residential;
            }
            if (!string.IsNullOrEmpty(a.country)) ApplyCountry(a.country, returns);
            if (!string.IsNullOrEmpty(a.state)) SetState(a.state, returns);
            OnPropertyChanged(returns ? "ReturnItem" : "Recipient");
        }

        private void OpenSpecialService(object param)
        {
            SpecialServiceTypes type;
            if (param is SpecialServiceTypes)
                type = (SpecialServiceTypes)param;
            else if (!(param is string) || !Enum.TryParse((string)param, out type))
                return;
            SpecialServices services = ShipmentSpecialServices.Services;
            PopupViewModelBase popup = null;
            switch (type)
            {
                case SpecialServiceTypes.COD:
                    var cod = _container.Resolve<ICODViewModel>() as CODViewModel;
                    if (cod != null)
                    {
                        cod.States = _Statez;
                        cod.Countries = _Countries;
                        cod.Senders = _Senders ?? new List<Sender>();
                        cod.CollectionTypes = Enum.GetValues(typeof(CODCollectionType)).Cast<CODCollectionType>().ToList();
                        cod.CODItem = TabLTLSelected ? LTLSpecialServices.COD : services.COD;
                    }
                    popup = cod;
                    break;
                case SpecialServiceTypes.DryIce:
                    var dryIce = _container.Resolve<IDryIceViewModel>() as DryIceViewModel;
                    if (dryIce != null && services.DryIce != null) dryIce.DryIce = services.DryIce;
                    popup = dryIce;
                    break;
                case SpecialServiceTypes.HoldAtPriraVikLocation:
                    var hal = _container.Resolve<IHoldAtLocationViewModel>() as HoldAtLocationViewModel;
                    if (hal != null)
                    {
                        if (services.HoldAtLocation != null) hal.HoldAtLocation = services.HoldAtLocation;
                        hal.Ground = _ServiceType == ServiceType.Ground;
                        hal.CountryCode = Recipient.Country;
                        hal.PostalCode = Recipient.PostalCode;
                    }
                    popup = hal;
                    break;
                case SpecialServiceTypes.HomeDeliveryOptions:
                    var home = _container.Resolve<IHomeDeliveryViewModel>() as HomeDeliveryViewModel;
                    if (home != null && services.HomeDeliveryOptions != null) home.Options = services.HomeDeliveryOptions;
                    popup = home;
                    break;
                case SpecialServiceTypes.PriorityAlert:
                    var alert = _container.Resolve<IPriorityAlertViewModel>() as PriorityAlertViewModel;
                    if (alert != null && services.PriorityAlert != null) alert.Alert = (PriorityAlert)services.PriorityAlert.Clone();
                    popup = alert;
                    break;
                case SpecialServiceTypes.HazMat:
                    var hazMat = _container.Resolve<IHazMatViewModel>() as HazMatViewModel;
                    if (hazMat != null && ShipmentSpecialServices.HazMat != null) hazMat.Hazardous = ShipmentSpecialServices.HazMat;
                    popup = hazMat;
                    break;
                case SpecialServiceTypes.BrokerSelect:
                    var broker = _container.Resolve<IBrokerViewModel>() as BrokerViewModel;
                    if (broker != null)
                    {
                        broker.StateList = _Statez ?? new List<State>();
                        broker.Countries = _Countries;
                        TryLoad<IBrokerProvider>(k =>
                        {
                            int? user;
                            List<int> groups;
                            GetUserAndGroups(out user, out groups);
                            broker.Brokers = k.Get(user, groups, true) ?? new List<Broker>();
                        });
                        if (services.BrokerSelect != null) broker.BrokerSelect = services.BrokerSelect;
                    }
                    popup = broker;
                    break;
                case SpecialServiceTypes.HandlingCharges:
                    var handling = _container.Resolve<IHandlingChargesPopupViewModel>() as HandlingChargesPopupViewModel;
                    if (handling != null)
                    {
                        if (services.HandlingCharges != null) handling.Charges = (HandlingCharge)services.HandlingCharges.Clone();
                        handling.ShipmentEnabled = true;
                    }
                    popup = handling;
                    break;
                case SpecialServiceTypes.PreassignedTrackingNumbers:
                    var numbers = _container.Resolve<IPreassignedTrackingNumberPopupViewModel>() as PreassignedTrackingNumberPopupViewModel;
                    if (numbers != null && ShipmentSpecialServices.PreassignedTrackingNumber != null)
                        numbers.TrackingNumberData = (PreAssignedTrackingNumber)ShipmentSpecialServices.PreassignedTrackingNumber.Clone();
                    popup = numbers;
                    break;
                case SpecialServiceTypes.EmailDocuments:
                    popup = _container.Resolve<ILTLEmailDocumentsPopupViewModel>() as LTLEmailDocumentsPopupViewModel;
                    break;
                case SpecialServiceTypes.ImporterOfRecords:
                    CreateIORCommand.Execute(null);
                    return;
            }
            if (popup != null) _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
        }

        /// <summary>
        /// Opens the multi-piece form with the screen's lists; it hands its packages back through
        /// ProcessLANNEVELEvent (HandleLANNEVELForm).
        /// </summary>
        private void OpenLANNEVELForm(bool returns)
        {
            var vm = _container.Resolve<IMPSViewModel>() as LANNEVELViewModel;
            if (vm == null) return;
            vm.ShipScreenFocusManager = ShipScreenFocusManager;
            vm.ShippingProfileItems = _ShippingProfileItems;
            vm.AllowedSpecialServices = _AllowedSpecialServices;
            vm.ReferenceDatabase = _referenceDatabase ?? new List<ReferenceItem>();
            vm.References = References;
            vm.PONumbers = PONumbers;
            vm.InvoiceNumbers = InvoiceNumbers;
            vm.RMAs = RMANumbers;
            vm.DimensionList = DimensionList;
            vm.BoxList = BoxList;
            vm.SignatureOptions = _SignatureOptions;
            if (_WeightTypes != null) vm.WeightTypes = _WeightTypes;
            if (_DimensionTypes != null) vm.DimensionTypes = _DimensionTypes;
            vm.Packages = new ObservableCollection<LANNEVELPackage>(Packages ?? new ObservableCollection<LANNEVELPackage>());
            if (returns) vm.ReturnShipment = true;
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }
    }
}
