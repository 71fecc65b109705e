using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping.Enums;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.Models;
using Unity;
using COD = PriraVik.BusinessObjects.Shipping.COD;
using Hazardous = PriraVik.Desktop.Shipping.Models.Hazardous;
using Dimensions = PriraVik.BusinessObjects.Shipping.Dimensions;
using SearchQualifier = PriraVik.BusinessObjects.Shipping.SearchQualifier;
using ReturnType = PriraVik.BusinessObjects.Shipping.ReturnType;
using ReferenceType = PriraVik.BusinessObjects.Enums.ReferenceType;
using ScaleReadEvent = PriraVik.Client.Infrastructure.Events.ScaleReadEvent;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// The shipping screen's handlers of the events it subscribes to, and the loading, clearing
    /// and profile steps its constructor and ApplyProfile call.
    /// </summary>
    public partial class ShippingViewModel
    {
        #region Screen state read by the handlers

        public double? Weight
        {
            get { return _Weight; }
            set { _Weight = value; OnPropertyChanged("Weight"); }
        }

        /// <summary>The last weight the scale gave the returns form.</summary>
        public string ReadWeightReturns
        {
            get { return _ReadWeightReturns; }
            set { _ReadWeightReturns = value; OnPropertyChanged("ReadWeightReturns"); }
        }

        public string DisplayedSenderAddress
        {
            get { return _DisplayedSenderAddress; }
            set { _DisplayedSenderAddress = value; OnPropertyChanged("DisplayedSenderAddress"); }
        }

        public string DisplayedLTLBillingAddress
        {
            get { return _DisplayedLTLBillingAddress; }
            set { _DisplayedLTLBillingAddress = value; OnPropertyChanged("DisplayedLTLBillingAddress"); }
        }

        public string DisplayedLTLSenderAddress
        {
            get { return _DisplayedLTLSenderAddress; }
            set { _DisplayedLTLSenderAddress = value; OnPropertyChanged("DisplayedLTLSenderAddress"); }
        }

        public bool AddressCheckerVisible
        {
            get { return _AddressCheckerVisible; }
            set { _AddressCheckerVisible = value; OnPropertyChanged("AddressCheckerVisible"); }
        }

        public bool BatchProgressBarVisible
        {
            get { return _BatchProgressBarVisible; }
            set { _BatchProgressBarVisible = value; OnPropertyChanged("BatchProgressBarVisible"); }
        }

        public string BatchProgressBarMessage
        {
            get { return _BatchProgressBarMessage; }
            set { _BatchProgressBarMessage = value; OnPropertyChanged("BatchProgressBarMessage"); }
        }

        public string DisplayedTrackingNumber
        {
            get { return _DisplayedTrackingNumber; }
            set { _DisplayedTrackingNumber = value; OnPropertyChanged("DisplayedTrackingNumber"); }
        }

        public ObservableCollection<Profile> ShippingProfiles
        {
            get { return _ShippingProfiles; }
            set { _ShippingProfiles = value; OnPropertyChanged("ShippingProfiles"); }
        }

        /// <summary>The profile on screen; picking another applies it (not while the list is read again).</summary>
        public Profile ShippingProfile
        {
            get { return _ShippingProfile; }
            set { if (value != null && value != _ShippingProfile && !_LoadingProfiles) SelectProfile(value); }
        }

        public ObservableCollection<ShipmentWriteBackInformation> ShippingHistory
        {
            get { return _ShippingHistory; }
            set { _ShippingHistory = value; OnPropertyChanged("ShippingHistory"); }
        }

        public int TotalRecords
        {
            get { return _TotalRecords; }
            set { _TotalRecords = value; OnPropertyChanged("TotalRecords"); }
        }

        public int HoldFileTotalRecords
        {
            get { return _HoldFileTotalRecords; }
            set { _HoldFileTotalRecords = value; OnPropertyChanged("HoldFileTotalRecords"); }
        }

        public ObservableCollection<string> Hours
        {
            get { return _Hours; }
            set { _Hours = value; OnPropertyChanged("Hours"); }
        }

        public ObservableCollection<string> Minutes
        {
            get { return _Minutes; }
            set { _Minutes = value; OnPropertyChanged("Minutes"); }
        }

        public string PickupStatusMessage
        {
            get { return _PickupStatusMessage; }
            set { _PickupStatusMessage = value; OnPropertyChanged("PickupStatusMessage"); }
        }

        public string PickupStatusMessageColor
        {
            get { return _PickupStatusMessageColor; }
            set { _PickupStatusMessageColor = value; OnPropertyChanged("PickupStatusMessageColor"); }
        }

        /// <summary>Labels are written to a file instead of the printer.</summary>
        public bool LabelFilePrinting
        {
            get { return _LabelDriveFilePrinting; }
            set { _LabelDriveFilePrinting = value; OnPropertyChanged("LabelFilePrinting"); }
        }

        public ObservableCollection<ReturnType> ReturnTypes
        {
            get { return _ReturnTypes; }
            set { _ReturnTypes = value; OnPropertyChanged("ReturnTypes"); }
        }

        public ObservableCollection<ServiceType> Services
        {
            get { return _Services; }
            set { _Services = value; OnPropertyChanged("Services"); }
        }

        public bool PrintAsYouGoLANNEVEL
        {
            get { return _PrintAsYouGoLANNEVEL; }
            set { _PrintAsYouGoLANNEVEL = value; OnPropertyChanged("PrintAsYouGoLANNEVEL"); }
        }

        public bool InternationalVisible
        {
            get { return _InternationalVisible; }
            set { _InternationalVisible = value; OnPropertyChanged("InternationalVisible"); }
        }

        public string IORCode
        {
            get { return _IORCode; }
            set { _IORCode = value; OnPropertyChanged("IORCode"); }
        }

        public Sender LTLShippingAddress
        {
            get { return _LTLShippingAddress; }
            set { _LTLShippingAddress = value; OnPropertyChanged("LTLShippingAddress"); }
        }

        public bool ReturnInternational
        {
            get { return ReturnItem != null && ReturnItem.International; }
        }

        /// <summary>The shipment on screen has been shipped and waits to be cleared.</summary>
        public string CurrentShipmentID
        {
            get { return _CurrentShipmentID; }
            set { _CurrentShipmentID = value; OnPropertyChanged("CurrentShipmentID"); }
        }

        #endregion

        #region Start, clear and load

        /// <summary>
        /// Keeps the ship date current: once a minute, a ship date left on an earlier day moves to
        /// now, so a screen left open overnight does not ship with yesterday's date.
        /// </summary>
        private void StartTimer()
        {
            _timer = new System.Timers.Timer(60000);
            _timer.AutoReset = true;
            _timer.Elapsed += (s, e) => KeepShipDateCurrent(DateTime.Now);
            _timer.Start();
        }

        private void KeepShipDateCurrent(DateTime now)
        {
            if (ShipDate.Date < now.Date)
                ShipDate = now;
        }

        /// <summary>
        /// The function key that ships (profile item "ShipFKey"); F12 where the profile names
        /// none. The ship button shows it.
        /// </summary>
        private void SetShipFKey()
        {
            string key = _ProfileService == null ? null : _ProfileService.ProfileGetString(ShipFKeyProfileID);
            _ShipFKey = string.IsNullOrWhiteSpace(key) ? "F12" : key.Trim().ToUpper();
            _ShipButtonText = "Ship (" + _ShipFKey + ")";
            OnPropertyChanged("ShipButtonText");
        }

        internal const string ShipFKeyProfileID = "ShipFKey-22F3-4511-A779-07A51F4FB6E8";

        public string ShipButtonText
        {
            get { return _ShipButtonText; }
        }

        /// <summary>The freight pickup's ready and close time lists: hours 1-12, minutes in quarters.</summary>
        private void LoadHoursMinutes()
        {
            Hours = new ObservableCollection<string>(Enumerable.Range(1, 12).Select(h => h.ToString("00")));
            Minutes = new ObservableCollection<string>(new[] { "00", "15", "30", "45" });
            _AmPms = Enum.GetValues(typeof(AmPm)).Cast<AmPm>().ToList();
            OnPropertyChanged("AmPms");
        }

        /// <summary>
        /// Fills the screen's pick lists from the user's databases: references, P.O., invoice and
        /// department notes, dimensions, boxes, third party accounts, letterhead and signature
        /// images. A database that is not registered leaves its list empty.
        /// </summary>
        private void LoadDatabases()
        {
            int? user;
            List<int> groups;
            GetUserAndGroups(out user, out groups);

            TryLoad<IReferenceProvider>(p =>
            {
                _referenceDatabase = p.Get(user, groups, true) ?? new List<ReferenceItem>();
                FillReferenceList(References, ReferenceType.Reference);
                FillReferenceList(PONumbers, ReferenceType.PONumber);
                FillReferenceList(InvoiceNumbers, ReferenceType.InvoiceNumber);
                FillReferenceList(Departments, ReferenceType.Department);
                FillReferenceList(RMANumbers, ReferenceType.RMANumber);
            });
            TryLoad<ISenderProvider>(p => _Senders = p.Get(user, groups, true) ?? new List<Sender>());
            TryLoad<IDimensionProvider>(p =>
            {
                DimensionList.Clear();
                foreach (var d in p.Get(user, groups, true) ?? new List<DimensionItem>())
                    DimensionList.Add(new Dimensions { Length = d.Length, Width = d.Width, Height = d.Height, MeasurementType = (PriraVik.BusinessObjects.Shipping.DimensionMeasurementType)d.Units });
            });
            TryLoad<IThirdPartyAccountProvider>(p =>
            {
                Accounts.Clear();
                foreach (var a in p.Get(user, groups, true) ?? new List<ThirdPartyAccount>())
                    Accounts.Add(a);
            });
            TryLoad<IImageProvider>(p =>
            {
                LetterheadImages = new ObservableCollection<ImageItem> { _EmptyImage };
                SignatureImages = new ObservableCollection<ImageItem> { _EmptyImage };
                foreach (var i in p.Get(user, groups, true, ImageTypes.Image) ?? new List<ImageItem>())
                    LetterheadImages.Add(i);
                foreach (var i in p.Get(user, groups, true, ImageTypes.Signature) ?? new List<ImageItem>())
                    SignatureImages.Add(i);
            });
            if (LetterheadImages == null) LetterheadImages = new ObservableCollection<ImageItem> { _EmptyImage };
            if (SignatureImages == null) SignatureImages = new ObservableCollection<ImageItem> { _EmptyImage };
        }

        private void FillReferenceList(ObservableCollection<string> list, ReferenceType type)
        {
            list.Clear();
            foreach (var r in _referenceDatabase.Where(k => k.Type == type))
                list.Add(r.Value);
        }

        private void TryLoad<T>(Action<T> load) where T : class
        {
            try
            {
                var provider = _container.Resolve<T>();
                if (provider != null) load(provider);
            }
            catch (Exception e)
            {
                UpdateShipmentStatusMessage(typeof(T).Name + ": " + e.Message);
            }
        }

        private void GetUserAndGroups(out int? user, out List<int> groups)
        {
            user = null;
            groups = new List<int>();
            try
            {
                IUser u = _container.Resolve<IUser>();
                if (u != null && u.IsAuthenticated)
                {
                    user = u.UserId;
                    foreach (Group g in u.Groups)
                        if (g.GroupId.HasValue) groups.Add(g.GroupId.Value);
                }
            }
            catch (Exception)
            {
                // No signed-in user: the global entries only.
            }
        }

        /// <summary>
        /// The screen's fixed choices and starting values: the country list, the services, the
        /// return types, the weight unit and the profiles.
        /// </summary>
        private void PopulateDefaults()
        {
            try
            {
                LoadCountryList();
            }
            catch (Exception e)
            {
                UpdateShipmentStatusMessage(e.Message);
                if (Countries == null || Countries.Count == 0)
                    Countries = new List<Country> { new Country { Code = "", Name = "Select Country", ZipCityLookup = false } };
            }
            LoadStates("US");
            LoadStatesReturns("US");
            Services = new ObservableCollection<ServiceType>(Enum.GetValues(typeof(ServiceType)).Cast<ServiceType>().Where(k => k != ServiceType.NONE).Distinct());
            LoadReturnTypes();
            PackageTypes = new ObservableCollection<Enum>(Enum.GetValues(typeof(PriraVik.BusinessObjects.Shipping.PackageTypes)).Cast<Enum>().Distinct());
            PaymentTypes = new ObservableCollection<PriraVik.BusinessObjects.Shipping.PaymentTypes>(Enum.GetValues(typeof(PriraVik.BusinessObjects.Shipping.PaymentTypes)).Cast<PriraVik.BusinessObjects.Shipping.PaymentTypes>().Distinct());
            PaymentType = PriraVik.BusinessObjects.Shipping.PaymentTypes.Sender;
            InternationalPaymentTypes = new ObservableCollection<DutyTaxPaymentTypes>(Enum.GetValues(typeof(DutyTaxPaymentTypes)).Cast<DutyTaxPaymentTypes>());
            LTLServiceTypes = new ObservableCollection<ServiceType> { ServiceType.PriraVikFreightPriority, ServiceType.PriraVikFreightEconomy };
            WeightType = PriraVik.BusinessObjects.Shipping.WeightType.LBS;
            WeightTypes = new ObservableCollection<PriraVik.BusinessObjects.Shipping.WeightType> { PriraVik.BusinessObjects.Shipping.WeightType.LBS, PriraVik.BusinessObjects.Shipping.WeightType.KGS };
            DimensionTypes = new ObservableCollection<PriraVik.BusinessObjects.Shipping.DimensionMeasurementType> { PriraVik.BusinessObjects.Shipping.DimensionMeasurementType.IN, PriraVik.BusinessObjects.Shipping.DimensionMeasurementType.CM };
            Dimensions = new Dimensions();
            Recipient = new PriraVik.Shipping.Integration.Recipient();
            CustomerReferenceLabelText = "References";
            PurchaseOrderNumberLabelText = "P.O. Number";
            InvoiceNumberLabelText = "Invoice Number";
            DepartmentNotesLabelText = "Department";
            RMANumberLabelText = "RMA Number";
            ExtendedKeysLabelText = "Extended Keys";
        }

        /// <summary>
        /// The open shipment index the next multi-piece shipment is filed under: one past the
        /// highest open shipment ID the shipping database holds for this user.
        /// </summary>
        private void GetNextOpenShipIndex()
        {
            int next = 1;
            TryLoad<IShipmentProvider>(p =>
            {
                int? user;
                List<int> groups;
                GetUserAndGroups(out user, out groups);
                int n;
                var ids = (p.Get(user, groups, true) ?? new List<ShipmentWriteBackInformation>())
                    .Select(k => int.TryParse(k.OpenShipmentID, out n) ? n : 0);
                if (ids.Any()) next = ids.Max() + 1;
            });
            _CurrentShipmentID = next.ToString();
        }

        /// <summary>
        /// The open shipment index a new shipment took is not given again: the next one is read
        /// from the shipping database and is at least one past it.
        /// </summary>
        private void NextOpenShipIndex(string used)
        {
            GetNextOpenShipIndex();
            int u, n;
            if (int.TryParse(used, out u) && int.TryParse(_CurrentShipmentID, out n) && n <= u) _CurrentShipmentID = (u + 1).ToString();
        }

        /// <summary>
        /// Reads the signed-in user's profiles, then applies the default profile (or the first one).
        /// </summary>
        private void LoadUserSettings()
        {
            LoadProfiles();
            try
            {
                int? defaultProfile = _container.Resolve<DefaultUserProfileEnabledSettings>().DefaultUserProfileName;
                Profile p = ShippingProfiles.FirstOrDefault(k => k.DatabaseID == defaultProfile) ?? ShippingProfiles.FirstOrDefault();
                if (p != null) SelectProfile(p);
            }
            catch (Exception e)
            {
                UpdateShipmentStatusMessage("Profile: " + e.Message);
            }
        }

        private void SelectProfile(Profile p)
        {
            _ShippingProfile = p;
            OnPropertyChanged("ShippingProfile");
            if (_ProfileService == null) return;
            _ProfileService.SetProfileItems(_container, p, p.DatabaseID ?? -1);
            _ShippingProfileItems = _ProfileService.ProfileItems;
            ApplyProfile();
            ApplyProfileDefaultTab();
        }

        /// <summary>The user's profiles (own, group and global).</summary>
        private void LoadProfiles()
        {
            if (ShippingProfiles == null) ShippingProfiles = new ObservableCollection<Profile>();
            _LoadingProfiles = true;
            TryLoad<IProfileProvider>(p =>
            {
                int? user;
                List<int> groups;
                GetUserAndGroups(out user, out groups);
                ShippingProfiles.Clear();
                foreach (var profile in (p.Get(user, groups, true) ?? new List<Profile>()).OrderBy(k => k.Name))
                    ShippingProfiles.Add(profile);
            });
            _LoadingProfiles = false;
        }

        /// <summary>One profile was saved again: re-apply it when it is the one on screen.</summary>
        private void UpdateProfile(int profileID)
        {
            LoadProfiles();
            if (_ShippingProfile != null && _ShippingProfile.DatabaseID == profileID)
            {
                var p = ShippingProfiles.FirstOrDefault(k => k.DatabaseID == profileID);
                if (p != null) SelectProfile(p);
            }
        }

        /// <summary>Saved settings may change the profiles and the databases: load both again.</summary>
        private void ReloadSettings(string settingName)
        {
            LoadDatabases();
            LoadUserSettings();
        }

        /// <summary>The return types the returns form offers.</summary>
        private void LoadReturnTypes()
        {
            ReturnTypes = new ObservableCollection<ReturnType>(Enum.GetValues(typeof(ReturnType)).Cast<ReturnType>());
        }

        /// <summary>
        /// The services offered: SmartPost services only where the profile supports SmartPost.
        /// </summary>
        private void SetAllowedServiceTypes()
        {
            var all = Enum.GetValues(typeof(ServiceType)).Cast<ServiceType>().Where(k => k != ServiceType.NONE).Distinct();
            if (!SmartPostSupported)
                all = all.Where(k => !k.ToString().StartsWith("SmartPost", StringComparison.OrdinalIgnoreCase));
            Services = new ObservableCollection<ServiceType>(all);
        }

        /// <summary>
        /// Country-dependent parts of the profile: the international tabs show when the recipient's
        /// country differs from the sender's.
        /// </summary>
        private void ApplyProfileCountryChanged()
        {
            string from = CurrentSender == null ? null : CurrentSender.Country;
            string to = Recipient == null ? null : Recipient.Country;
            bool international = !string.IsNullOrEmpty(from) && !string.IsNullOrEmpty(to) && from != to;
            InternationalVisible = international;
            _TabCommoditiesEnabled = international && InternationalCommodities;
            _TabDocumentsEnabled = international;
            _TabCustomsEnabled = international;
            OnPropertyChanged("TabCommoditiesEnabled");
            OnPropertyChanged("TabDocumentsEnabled");
            OnPropertyChanged("TabCustomsEnabled");
        }

        /// <summary>The history search starts on today's shipments; with the profile's flag it runs at once.</summary>
        private void ApplyProfileShippingHistory()
        {
            HistoryShipDate = DateTime.Today;
            if (SearchHistoryOnTabSelected)
                SearchHistory(null);
        }

        /// <summary>The freight tab's defaults from the profile and the current sender.</summary>
        private void ApplyProfileLTL()
        {
            TabLTLEnabled = LTLTabVisible == "Visible";
            if (CurrentSender != null && !string.IsNullOrEmpty(CurrentSender.LTLAccountNumber))
                LTLAccountNumber = CurrentSender.LTLAccountNumber;
        }

        /// <summary>
        /// Empties the shipping form for the next shipment. With resetAll, the special services,
        /// the international part and the packages are dropped too.
        /// </summary>
        private void Clear(bool resetAll)
        {
            Recipient = new PriraVik.Shipping.Integration.Recipient();
            SetCountry("US");
            Weight = null;
            Dimensions = new Dimensions();
            SelectedDimensionItem = null;
            _Reference = "";
            _PONumber = "";
            _InvoiceNumber = "";
            _Department = "";
            IntegrationID = "";
            _WeightManuallyTypedInIgnoreScaleRead = false;
            DisplayedTrackingNumber = "";
            _ShipmentBeingProcessed = false;
            if (_AddPackageFromShippingHistory) GetNextOpenShipIndex();
            _AddPackageFromShippingHistory = false;
            if (resetAll)
            {
                ShipmentSpecialServices.Clear();
                _AlternateReturn = null;
                International = new Models.International();
                B13AFilingOption = default(B13AFilingOptions);
                ExportStatementData = "";
                CanadianExportPermit = "";
                Packages.Clear();
                TrackingNumbers.Clear();
                LTLSpecialServices = new LTLSpecialServices();
                LTL = new LTL();
            }
            ShipDate = DateTime.Now;
            OnPropertyChanged("Reference");
            OnPropertyChanged("PONumber");
            OnPropertyChanged("InvoiceNumber");
            OnPropertyChanged("Department");
        }

        /// <summary>Empties the returns form.</summary>
        private void ClearReturns(bool resetAll)
        {
            ReturnItem.Clear();
            _ReferenceReturn = "";
            _PONumberReturn = "";
            _InvoiceNumberReturn = "";
            _DepartmentReturn = "";
            _RMAReturn = "";
            _IntegrationIDReturns = "";
            _WeightManuallyTypedInIgnoreScaleReadReturns = false;
            ReadWeightReturns = "";
            if (resetAll)
                ReturnItem.Sender.Country = "US";
            OnPropertyChanged("ReturnItem");
        }

        /// <summary>Another screen asks this one to clear (payload: "Returns" clears the returns form).</summary>
        private void ClearScreenEvent(string screen)
        {
            ClearScreen(string.Equals(screen, "Returns", StringComparison.OrdinalIgnoreCase) ? "Returns" : "Shipping");
        }

        /// <summary>Clears the named form, unless the selected integration's hook keeps it.</summary>
        private void ClearScreen(string screen)
        {
            bool clear = true;
            var integration = _Integration;
            if (integration != null) integration.BeforeClearScreen(screen, ref clear);
            if (!clear) return;
            if (screen == "Returns") ClearReturns(true);
            else Clear(true);
            if (integration != null) integration.AfterClearShipScreen(screen);
            // Link's "Shipping: after start or clear" event.
            if (screen != "Returns") _eventaggregator.GetEvent<CallIntegrationLookupBox>().Publish(screen);
        }

        #endregion

        #region Addresses

        /// <summary>The address book sends a recipient to the shipping form.</summary>
        private void SendAddressToShipEvent(AddressBookItem item)
        {
            if (item == null) return;
            SendAddressToScreen(item, false);
        }

        /// <summary>
        /// An address book entry goes to the shipping form's recipient or the returns form's
        /// sender, unless the selected integration's hook turns it away.
        /// </summary>
        private void SendAddressToScreen(AddressBookItem item, bool returns)
        {
            bool send = true;
            var integration = _Integration;
            if (integration != null)
            {
                if (returns) integration.BeforeAddressBookSendToReturnsScreen(ref item, ref send);
                else integration.BeforeAddressBookSendToScreen(ref item, ref send);
            }
            if (!send || item == null) return;
            if (returns) SetReturnSender(item);
            else SetRecipient(item);
            if (integration == null) return;
            if (returns) integration.AfterAddressBookSendToReturnsScreen(ref item);
            else integration.AfterAddressBookSendToScreen(ref item);
        }

        /// <summary>
        /// An address chosen in the address book search for this module: the returns screen's
        /// search fills the return sender, the others the recipient.
        /// </summary>
        private void AddressSendToScreen(AddressBookSearchSendToScreenPayload payload)
        {
            if (payload == null || payload.Address == null) return;
            if (!string.IsNullOrEmpty(payload.ModuleGUID) && payload.ModuleGUID != _ModuleGUID) return;
            SendAddressToScreen(payload.Address, payload.ScreenID == _ReturnsScreenGUID);
        }

        private void SetRecipient(AddressBookItem item)
        {
            var a = item.Address ?? new Address();
            var r = new PriraVik.Shipping.Integration.Recipient();
            r.ContactName = a.Contact;
            r.CompanyName = a.Company;
            r.Address1 = a.Address1;
            r.Address2 = a.Address2;
            r.City = a.City;
            r.PostalCode = a.PostalCode;
            r.Residential = a.Residential;
            r.LocationNumber = a.LocationNumber;
            r.PhoneNumber = item.PhoneNumber == null ? "" : item.PhoneNumber.PhoneNumber;
            Recipient = r;
            _AddressBookLookupID = item.ID;
            SetCountry(string.IsNullOrEmpty(a.Country) ? "US" : a.Country);
            LoadStates(Recipient.Country);
            if (!string.IsNullOrEmpty(a.State)) SetState(a.State);
            DutiesTaxesAccountNumber = item.DutiesAndTaxesAccountNumber ?? "";
            ApplyProfileCountryChanged();
            OnPropertyChanged("Recipient");
        }

        /// <summary>A recipient address (a held or integration shipment's) becomes the recipient.</summary>
        private void SetRecipient(RecipientAddress a)
        {
            var r = new PriraVik.Shipping.Integration.Recipient();
            r.ContactName = a.ContactName;
            r.CompanyName = a.CompanyName;
            r.Address1 = a.Address1;
            r.Address2 = a.Address2;
            r.City = a.City;
            r.PostalCode = a.Zip;
            r.Residential = a.Residential;
            r.PhoneNumber = a.Phone == null ? "" : a.Phone.Number;
            Recipient = r;
            SetCountry(string.IsNullOrEmpty(a.Country) ? "US" : a.Country);
            LoadStates(Recipient.Country);
            if (!string.IsNullOrEmpty(a.State)) SetState(a.State);
            OnPropertyChanged("Recipient");
        }

        private void SetReturnSender(AddressBookItem item)
        {
            var a = item.Address ?? new Address();
            var s = ReturnItem.Sender;
            s.ContactName = a.Contact;
            s.CompanyName = a.Company;
            s.Address1 = a.Address1;
            s.Address2 = a.Address2;
            s.City = a.City;
            s.Zip = a.PostalCode;
            s.Residential = a.Residential;
            _AddressBookReturnLookupID = item.ID;
            SetCountry(string.IsNullOrEmpty(a.Country) ? "US" : a.Country, true);
            if (!string.IsNullOrEmpty(a.State)) SetState(a.State, true);
            OnPropertyChanged("ReturnItem");
        }

        /// <summary>The address book changed: its IDs are read again.</summary>
        private void AddressBookChanged(AddressBookItem item)
        {
            RebindAddressBook(null);
        }

        /// <summary>Reads the recipient IDs of the address book again.</summary>
        private void RebindAddressBook(string reason)
        {
            TryLoad<IAddressBookProvider>(p =>
            {
                int? user;
                List<int> groups;
                GetUserAndGroups(out user, out groups);
                AddressBookIDs.Clear();
                foreach (var a in (p.GetAddressList(AddressType.Address, user, groups, true) ?? new List<AdressBookLookupItem>()).OrderBy(k => k.Code))
                    AddressBookIDs.Add(a.Code);
            });
        }

        /// <summary>
        /// The address checker of an address integration announces itself: the checker button
        /// shows once one is there.
        /// </summary>
        private void AddressCheckFromIntegration(string checkerGUID)
        {
            _ShippingAddressCheckerGUID = checkerGUID ?? "";
            DetermineIfAddressCheckerVisible();
        }

        private void DetermineIfAddressCheckerVisible()
        {
            AddressCheckerVisible = !string.IsNullOrEmpty(_ShippingAddressCheckerGUID);
        }

        /// <summary>
        /// The global sender changed: the current sender service's sender becomes the shipping
        /// sender, and the sender address is shown again.
        /// </summary>
        private void SenderChanged(int? senderID)
        {
            Sender s = null;
            try
            {
                var service = _container.Resolve<ICurrentSender>();
                if (service != null) s = service.CurrentSender;
            }
            catch (Exception)
            {
                // No sender service registered: the sender stays as it is.
            }
            if (s != null) CurrentSender = s;
            DisplayedSenderAddress = FormatSender(CurrentSender);
            DisplayedLTLSenderAddress = DisplayedSenderAddress;
            if (CurrentSender != null && !string.IsNullOrEmpty(CurrentSender.LTLAccountNumber))
                LTLAccountNumber = CurrentSender.LTLAccountNumber;
            ApplyProfileCountryChanged();
        }

        private static string FormatSender(Sender s)
        {
            if (s == null) return "";
            return string.Join(Environment.NewLine, new[] { s.Company, s.Contact, s.Address1, s.Address2,
                string.Join(" ", new[] { s.City, s.State, s.PostalCode }.Where(k => !string.IsNullOrEmpty(k))), s.Country }
                .Where(k => !string.IsNullOrEmpty(k)));
        }

        /// <summary>
        /// After a shipment, the recipient (named by its address book ID) is written back to the
        /// address book when the user asked for it.
        /// </summary>
        private void ShipmentCompletedUpdateAddressEvent(string addressBookID)
        {
            if (!_UpdateAddressBook || Recipient == null) return;
            TryLoad<IAddressBookProvider>(p =>
            {
                int? user;
                List<int> groups;
                GetUserAndGroups(out user, out groups);
                var item = new AddressBookItem();
                item.ID = string.IsNullOrEmpty(addressBookID) ? (Recipient.CompanyName ?? Recipient.ContactName) : addressBookID;
                item.AddressType = AddressType.Address;
                item.Address.Contact = Recipient.ContactName;
                item.Address.Company = Recipient.CompanyName;
                item.Address.Address1 = Recipient.Address1;
                item.Address.Address2 = Recipient.Address2;
                item.Address.City = Recipient.City;
                item.Address.State = Recipient.State;
                item.Address.PostalCode = Recipient.PostalCode;
                item.Address.Country = Recipient.Country;
                item.Address.Residential = Recipient.Residential;
                item.PhoneNumber = new Telephone(Recipient.PhoneNumber);
                var existing = p.Get(new List<AddressSearchCriteria>(), AddressType.Address, user, groups, true)
                    .FirstOrDefault(k => k.ID == item.ID);
                if (existing != null)
                {
                    item.DatabaseID = existing.DatabaseID;
                    p.Update(item);
                }
                else
                    p.Insert(item, user, null);
            });
        }

        /// <summary>The recipient's state list follows the recipient's country.</summary>
        private void LoadStates(string countryCode)
        {
            States.Clear();
            foreach (var st in (_Statez ?? new List<State>()).Where(k => k.CountryCode == countryCode))
                States.Add(st);
        }

        /// <summary>The returns form's state list follows its country.</summary>
        private void LoadStatesReturns(string countryCode)
        {
            ReturnStates = new ObservableCollection<State>((_Statez ?? new List<State>()).Where(k => k.CountryCode == countryCode));
            _ReturnStatesEditable = ReturnStates.Count == 0;
            OnPropertyChanged("ReturnStatesEditable");
        }

        /// <summary>Marks the return as international (its customs part is asked for).</summary>
        private void SetInternationalReturns(bool international)
        {
            ReturnItem.International = international;
            OnPropertyChanged("ReturnInternational");
        }

        /// <summary>
        /// Makes a return of the shipment on screen: the recipient becomes the return sender,
        /// and the current sender the party it goes back to.
        /// </summary>
        private void CopyShipmentToReturn(string shipmentID)
        {
            ClearReturns(false);
            var s = ReturnItem.Sender;
            s.ContactName = Recipient.ContactName;
            s.CompanyName = Recipient.CompanyName;
            s.Address1 = Recipient.Address1;
            s.Address2 = Recipient.Address2;
            s.City = Recipient.City;
            s.State = Recipient.State;
            s.Zip = Recipient.PostalCode;
            s.Country = Recipient.Country;
            s.Residential = Recipient.Residential;
            if (CurrentSender != null)
            {
                var r = ReturnItem.Recipient;
                r.ContactName = CurrentSender.Contact;
                r.CompanyName = CurrentSender.Company;
                r.Address1 = CurrentSender.Address1;
                r.Address2 = CurrentSender.Address2;
                r.City = CurrentSender.City;
                r.State = CurrentSender.State;
                r.Zip = CurrentSender.PostalCode;
                r.Country = CurrentSender.Country;
                r.AccountNumber = CurrentSender.AccountNumber;
            }
            ReturnItem.ServiceType = _ServiceType;
            ReturnItem.IsEnabled = true;
            TabReturnsSelected = true;
            OnPropertyChanged("ReturnItem");
        }

        #endregion

        #region Special services

        private void UpdateBSO(BSO broker)
        {
            ShipmentSpecialServices.Services.BrokerSelect = broker;
            ShipmentSpecialServices.Changed("BrokerSelect");
        }

        /// <summary>A broker chosen in the broker dialog is kept in the broker database.</summary>
        private void AddBrokerToDatabase(BSO broker)
        {
            if (broker == null || string.IsNullOrEmpty(broker.BrokerID)) return;
            TryLoad<IBrokerProvider>(p =>
            {
                int? user;
                List<int> groups;
                GetUserAndGroups(out user, out groups);
                var b = new Broker();
                b.Name = broker.BrokerID;
                b.Contact = broker.BrokerName;
                b.Company = broker.BrokerCompany;
                b.Address1 = broker.Address1;
                b.Address2 = broker.Address2;
                b.City = broker.City;
                b.State = broker.State;
                b.PostalCode = broker.Zip;
                b.Country = broker.Country;
                b.AccountNumber = broker.AccountNumber;
                b.PhoneNumber = new Telephone(broker.Phone == null ? "" : broker.Phone.Number);
                b.Email = new EmailAddress { Address = broker.Email };
                p.Insert(b, user, null);
            });
        }

        private void UpdateBSOEmail(string email)
        {
            if (ShipmentSpecialServices.Services.BrokerSelect == null) return;
            ShipmentSpecialServices.Services.BrokerSelect.Email = email;
            ShipmentSpecialServices.Changed("BrokerSelect");
        }

        private void UpdateIOR(PriraVik.BusinessObjects.Shipping.ImporterOfRecord ior)
        {
            ShipmentSpecialServices.Services.ImporterOfRecord = ior;
            ShipmentSpecialServices.Changed("ImporterOfRecord");
        }

        private void UpdateCOD(COD cod)
        {
            if (TabLTLSelected) { LTLSpecialServices.COD = cod; OnPropertyChanged("LTLSpecialServices"); return; }
            ShipmentSpecialServices.Services.COD = cod;
            ShipmentSpecialServices.Changed("COD");
        }

        private void UpdateDryIce(DryIce dryIce)
        {
            ShipmentSpecialServices.Services.DryIce = dryIce;
            ShipmentSpecialServices.Changed("DryIce");
        }

        private void UpdateHoldAtLocation(HoldAtPriraVikLocation hal)
        {
            ShipmentSpecialServices.Services.HoldAtLocation = hal;
            ShipmentSpecialServices.Changed("HoldAtLocation");
        }

        private void UpdateHomeDelivery(HomeDeliveryOptions options)
        {
            ShipmentSpecialServices.Services.HomeDeliveryOptions = options;
            ShipmentSpecialServices.Changed("HomeDeliveryOptions");
        }

        private void UpdatePriorityAlert(PriorityAlert alert)
        {
            ShipmentSpecialServices.Services.PriorityAlert = alert;
            ShipmentSpecialServices.Changed("PriorityAlert");
        }

        private void AdditionalHandlingUpdate(HandlingCharge charge)
        {
            ShipmentSpecialServices.Services.HandlingCharges = charge;
            ShipmentSpecialServices.Changed("HandlingCharges");
        }

        private void UpdatePreassignedTrackingNumber(PreAssignedTrackingNumber numbers)
        {
            ShipmentSpecialServices.PreassignedTrackingNumber = numbers;
        }

        private void UpdateHazMat(Hazardous hazmat)
        {
            ShipmentSpecialServices.HazMat = hazmat;
        }

        private void UpdateLTLCustomDelivery(LTLCustomDeliveryOptions options)
        {
            LTLSpecialServices.CustomDelivery = options;
            OnPropertyChanged("LTLSpecialServices");
        }

        private void UpdateLTLAddressLabel(LTLAddressLabel label)
        {
            LTLSpecialServices.AddressLabel = label;
            OnPropertyChanged("LTLSpecialServices");
        }

        private void UpdateLTLEmailDocuments(PriraVik.BusinessObjects.Shipping.LTLEmailDocuments documents)
        {
            LTLSpecialServices.EmailDocuments = documents;
            OnPropertyChanged("LTLSpecialServices");
        }

        /// <summary>The freight billing address dialog hands back the address to bill.</summary>
        private void UpdateLTLBillingAddress(object address)
        {
            var r = address as RecipientAddress;
            if (r == null) return;
            LTL.BillingAddress = r;
            DisplayedLTLBillingAddress = string.Join(Environment.NewLine, new[] { r.CompanyName, r.ContactName, r.Address1, r.Address2,
                string.Join(" ", new[] { r.City, r.State, r.Zip }.Where(k => !string.IsNullOrEmpty(k))), r.Country }
                .Where(k => !string.IsNullOrEmpty(k)));
        }

        /// <summary>The freight shipping address dialog hands back the sender to ship from.</summary>
        private void UpdateLTLShippingAddress(object address)
        {
            var s = address as Sender;
            if (s == null) return;
            LTL.ShippingAddress = s;
            LTLShippingAddress = s;
            DisplayedLTLSenderAddress = FormatSender(s);
        }

        private void HandleLTLPickupReply(CreateLTLPickupReplyPayload reply)
        {
            if (reply == null) return;
            LTLPickup.Created = reply.Status;
            LTLPickup.ReplyMessage = reply.Message;
            PickupStatusMessage = reply.Message;
            PickupStatusMessageColor = reply.Status ? "Green" : "Red";
        }

        private void UpdateExtendedSettings(ExtendedInformation information)
        {
            IntegrationExtendedInformation = information ?? new ExtendedInformation();
        }

        private void UpdateCustomLabel(CustomLabel label)
        {
            CustomLabel = label ?? new CustomLabel();
        }

        /// <summary>The electronic trade documents dialog hands back the documents to upload.</summary>
        private void ElectronicTradeDocumentsUpdated(ElectronicTradeDocuments etd)
        {
            International.ETD = etd ?? new ElectronicTradeDocuments();
            OnPropertyChanged("International");
        }

        /// <summary>The rate screen or an integration changes the service of the shipment.</summary>
        private void ChangeService(ChangeServicePayload payload)
        {
            if (payload == null) return;
            if (!string.IsNullOrEmpty(payload.ErrorMessage))
            {
                UpdateShipmentStatusMessage(payload.ErrorMessage);
                return;
            }
            _ServiceType = payload.ServiceType;
            OnPropertyChanged("ServiceType");
            if (OneRateEnabled) OneRate = payload.OneRate;
            if (ShipmentSpecialServices.Services.SaturdayDelivery != null)
                ShipmentSpecialServices.Services.SaturdayDelivery.IsEnabled = payload.SaturdayDelivery;
            ShipmentSpecialServices.Changed("SaturdayDelivery");
        }

        public bool OneRate
        {
            get { return _OneRate; }
            set { _OneRate = value; _StandardRate = !value; OnPropertyChanged("OneRate"); OnPropertyChanged("StandardRate"); }
        }

        public bool StandardRate
        {
            get { return _StandardRate; }
            set { OneRate = !value; }
        }

        #endregion

        #region Shipments, history and hold file

        /// <summary>
        /// A shipment was made: its tracking numbers join the list, the first is shown, and the
        /// address is written back to the address book.
        /// </summary>
        private void CaptureShipmentTrackingNumber(AfterShipmentEventPayload payload)
        {
            if (payload == null || payload.Reply == null) return;
            if (payload.Reply.Error)
            {
                var m = payload.Reply.Messages == null ? null : payload.Reply.Messages.FirstOrDefault();
                UpdateShipmentStatusMessage(m == null ? "Shipment failed" : m.Text);
                return;
            }
            foreach (var t in payload.Reply.TrackingNumber ?? new List<TrackingNumbers>())
                TrackingNumbers.Add(new ShipmentTrackingNumbers { TrackingNumber = t.Number });
            var first = TrackingNumbers.FirstOrDefault();
            DisplayedTrackingNumber = first == null ? "" : first.TrackingNumber;
            ShipmentCompletedUpdateAddressEvent(_AddressBookLookupID);
        }

        /// <summary>
        /// Deletes shipments or packages through the shipping engine, then marks them deleted in
        /// the shipping database.
        /// </summary>
        private void Delete(List<DeleteShipmentOrPackagePayload> items)
        {
            if (items == null || items.Count == 0) return;
            IShippingEngine engine = ResolveShippingEngine();
            if (engine == null) return;
            IShipmentProvider database = null;
            try { database = _container.Resolve<IShipmentProvider>(); } catch (Exception) { }
            int deleted = 0;
            foreach (var item in items)
            {
                var ds = new DeleteShipment();
                ds.DeleteMethod = item.DeleteMethod == DeleteShipmentOrPackagePayload.DeleteType.Shipment ? DeleteType.ShipmentUnconfirmed : DeleteType.PieceUnconfirmed;
                ds.OpenShipID = item.OpenShipID;
                ds.MasterTrackingNumber = item.MasterTrackingNumber;
                ds.TrackingNumber = item.TrackingNumber;
                ds.AccountNumber = item.AccountNumber;
                ds.Service = item.Service;
                ds.ShipDate = item.ShipDate;
                DeleteReply reply = engine.DeleteShipment(ds);
                if (reply != null && reply.Error)
                {
                    var m = reply.Messages == null ? null : reply.Messages.FirstOrDefault();
                    UpdateShipmentStatusMessage("Delete " + item.TrackingNumber + ": " + (m == null ? "failed" : m.Text));
                    continue;
                }
                deleted++;
                if (database != null)
                {
                    if (ds.DeleteMethod == DeleteType.ShipmentUnconfirmed && !string.IsNullOrEmpty(item.MasterTrackingNumber))
                        database.UpdateByMaster(item.MasterTrackingNumber, PriraVik.BusinessObjects.Shipping.ShipmentStatus.Deleted);
                    else
                        database.Update(item.TrackingNumber, PriraVik.BusinessObjects.Shipping.ShipmentStatus.Deleted, null);
                }
            }
            UpdateShipmentStatusMessage(deleted + " of " + items.Count + " deleted");
        }

        /// <summary>
        /// Confirms an open shipment (from the history or the open shipment edit) through the
        /// shipping engine, with the weight and dimensions the user gave.
        /// </summary>
        private void ConfirmHistoryItem(ConfirmOpenShipmentEditOptions options)
        {
            if (options == null || options.TrackingNumber == null) return;
            IShippingEngine engine = ResolveShippingEngine();
            if (engine == null) return;
            var confirm = new ConfirmShipment();
            confirm.TrackingNumber = options.TrackingNumber.Number;
            confirm.Weight = options.Weight;
            confirm.Dimensions = options.Dimensions;
            confirm.EditConfirmType = options.EditConfirmType;
            ShipmentReply reply = engine.ConfirmShipment(confirm);
            if (reply == null || reply.Error)
            {
                var m = reply == null || reply.Messages == null ? null : reply.Messages.FirstOrDefault();
                UpdateShipmentStatusMessage("Confirm failed: " + (m == null ? options.TrackingNumber.Number : m.Text));
                _EventAggregator.GetEvent<ConfirmOpenShipmentStatusEvent>().Publish(false);
                return;
            }
            UpdateShipmentStatusMessage("Shipment " + options.TrackingNumber.Number + " confirmed");
            _EventAggregator.GetEvent<ConfirmOpenShipmentStatusEvent>().Publish(true);
            SearchHistory(null);
        }

        private IShippingEngine ResolveShippingEngine()
        {
            try
            {
                ITransactionStore store = _container.Resolve<ITransactionStore>();
                var engine = store == null ? null : (IShippingEngine)store.ResolveTransacationProvider(typeof(IShippingEngine));
                if (engine == null) UpdateShipmentStatusMessage("The shipping service is missing, please verify the module is in the framework.");
                else engine.WebServiceSettings = _webServiceSettings;
                return engine;
            }
            catch (Exception e)
            {
                UpdateShipmentStatusMessage("Ship Service: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// End of day close through the shipping engine: the chosen carrier, for one sender's
        /// account or for all of them.
        /// </summary>
        private void Close(CloseShippingPayload payload)
        {
            if (payload == null) return;
            IShippingEngine engine = ResolveShippingEngine();
            if (engine == null) return;
            var request = new CloseRequest();
            request.Carrier = payload.Carrier;
            request.CloseAllMetersFlag = payload.AllAccounts;
            if (!payload.AllAccounts && payload.Sender != null)
                request.AccountNumbers = payload.Sender.AccountNumber;
            bool proceed = true;
            var integration = _Integration;
            if (integration != null) integration.BeforeClose(ref request, ref proceed);
            if (!proceed) return;
            CloseReply reply = engine.Close(request);
            if (integration != null) integration.AfterClose(request, reply);
            if (reply == null || reply.Error)
            {
                var m = reply == null || reply.Messages == null ? null : reply.Messages.FirstOrDefault();
                UpdateShipmentStatusMessage("Close failed: " + (m == null ? "" : m.Text));
            }
            else
                UpdateShipmentStatusMessage("Close complete");
        }

        /// <summary>
        /// Searches the shipping history with the history criteria: the ship date, and the text
        /// given (a tracking number, reference ...) under the chosen search type.
        /// </summary>
        private void SearchHistory(string value)
        {
            if (_LoadingShipmentHistory) return;
            _LoadingShipmentHistory = true;
            try
            {
                TryLoad<IShipmentProvider>(p =>
                {
                    int? user;
                    List<int> groups;
                    GetUserAndGroups(out user, out groups);
                    var criteria = new List<ShipmentSearchCriteria>();
                    if (!string.IsNullOrEmpty(value))
                        criteria.Add(new ShipmentSearchCriteria(HistorySearchType, SearchQualifier.Equals, value, null));
                    else if (HistoryShipDate != DateTime.MinValue)
                        criteria.Add(new ShipmentSearchCriteria(SearchType.ShipDate, SearchQualifier.Equals, HistoryShipDate.Date, null));
                    var found = p.Get(criteria, user, groups, true) ?? new List<ShipmentWriteBackInformation>();
                    ShippingHistory = new ObservableCollection<ShipmentWriteBackInformation>(found);
                    TotalRecords = found.Count;
                });
            }
            finally
            {
                _LoadingShipmentHistory = false;
            }
        }

        /// <summary>Searches the hold file for the given text (an ID), or lists it all.</summary>
        private void SearchHoldFile(string value)
        {
            if (_LoadingHoldFile) return;
            _LoadingHoldFile = true;
            try
            {
                TryLoad<IHoldFileProvider>(p =>
                {
                    int? user;
                    List<int> groups;
                    GetUserAndGroups(out user, out groups);
                    List<HoldFileShipment> found = string.IsNullOrEmpty(value)
                        ? p.Get(user, groups, true)
                        : p.Get(new List<ShipmentSearchCriteria> { new ShipmentSearchCriteria(SearchType.ShipmentID, SearchQualifier.Equals, value, null) }, user, groups, true);
                    found = found ?? new List<HoldFileShipment>();
                    HoldFileGridList = new ObservableCollection<HoldFileShipment>(found);
                    HoldFileTotalRecords = found.Count;
                    HoldFileIDs.Clear();
                    foreach (var h in found.Where(k => k.Shipment != null)) HoldFileIDs.Add(h.Shipment.ID);
                });
            }
            finally
            {
                _LoadingHoldFile = false;
            }
        }

        /// <summary>A hold file entry's status changed (shipped, error ...): the grid shows it.</summary>
        private void UpdateHoldFileStatus(HoldFileShipment item)
        {
            if (item == null) return;
            var old = HoldFileGridList.FirstOrDefault(k => k.DatabaseID == item.DatabaseID);
            if (old != null)
                HoldFileGridList[HoldFileGridList.IndexOf(old)] = item;
            else
                HoldFileGridList.Add(item);
        }

        /// <summary>
        /// A database this screen reads changed: the list it feeds is loaded again.
        /// </summary>
        private void HandleDatabaseUpdate(DatabaseUpdatePayload payload)
        {
            if (payload == null) return;
            string name = payload.DatabaseName ?? "";
            if (name.IndexOf("Address", StringComparison.OrdinalIgnoreCase) >= 0)
                RebindAddressBook(name);
            else if (name.IndexOf("Profile", StringComparison.OrdinalIgnoreCase) >= 0)
                LoadProfiles();
            else if (name.IndexOf("Hold", StringComparison.OrdinalIgnoreCase) >= 0)
                SearchHoldFile(null);
            else
                LoadDatabases();
        }

        /// <summary>
        /// A package is to be added to an open shipment of the shipment history: the screen shows
        /// the shipment's recipient and service, and the next ship adds the package to it
        /// (AddPackage with the shipment's master tracking number) instead of making a new one.
        /// </summary>
        private void AddPackageToShipment(string openShipmentID)
        {
            var row = (ShippingHistory ?? new ObservableCollection<ShipmentWriteBackInformation>()).FirstOrDefault(k => k.OpenShipmentID == openShipmentID);
            AddPackageToShipment(row ?? new ShipmentWriteBackInformation { OpenShipmentID = openShipmentID });
        }

        private void AddPackageToShipment(ShipmentWriteBackInformation row)
        {
            _LoadingShipment = true;
            Clear(false);
            _LoadingShipment = false;
            _AddPackageFromShippingHistory = true;
            CurrentShipmentID = row.OpenShipmentID;
            // The row's shipment: its master tracking number (a single package's own number).
            _LANNEVELMasterTrackingNumber = string.IsNullOrEmpty(row.MasterTrackingNumber) ? row.TrackingNumber : row.MasterTrackingNumber;
            _LANNEVELPackageNumber = (ShippingHistory ?? new ObservableCollection<ShipmentWriteBackInformation>())
                .Count(k => k.MasterTrackingNumber == _LANNEVELMasterTrackingNumber || k.TrackingNumber == _LANNEVELMasterTrackingNumber);
            SetRecipient(new RecipientAddress { ContactName = row.Contact, CompanyName = row.Company, Address1 = row.Address1, City = row.City, State = row.State, Zip = row.Zip, Country = row.Country });
            ServiceType = row.ServiceType;
            TabShippingSelected = true;
        }

        /// <summary>
        /// The multi-piece form hands its packages over: kept for later (AddPackagesDontShip),
        /// shipped now (Ship), or shipped one by one as they are added (print as you go,
        /// the first opening the shipment and the rest added to it). ShipmentComplete ends the
        /// shipment, confirming a print-as-you-go one when asked, and clears the screen.
        /// </summary>
        private void HandleLANNEVELForm(LANNEVELFormEventArgs args)
        {
            if (args == null) return;
            if (args.Return && args.Ship)
            {
                // The Returns tab's form: its packages ship as the return.
                ShipReturn(args.Packages);
                return;
            }
            PrintAsYouGoLANNEVEL = args.PrintAsYouGo || args.LabelType == PrintType.PrintAsYouGo;
            if (args.AddPackagesDontShip || args.Ship)
            {
                Packages.Clear();
                foreach (var p in args.Packages) Packages.Add(p);
            }
            if (args.Ship)
            {
                // Each package ships, the first opening the shipment and the rest added to its
                // master, as print as you go does (the engines' request holds one package).
                _LANNEVELMasterTrackingNumber = null;
                foreach (var p in Packages.ToList())
                {
                    ShipPackages(new List<LANNEVELPackage> { p }, _LANNEVELMasterTrackingNumber);
                    if (!p.Shipped) break;
                }
                _LANNEVELMasterTrackingNumber = null;
                NextOpenShipIndex(CurrentShipmentID);
            }
            else if (args.AddPackage)
            {
                foreach (var p in args.Packages)
                {
                    Packages.Add(p);
                    ShipPackages(new List<LANNEVELPackage> { p }, _LANNEVELMasterTrackingNumber);
                }
            }
            if (args.ShipmentComplete)
            {
                if (args.ConfirmPAYG && !string.IsNullOrEmpty(_LANNEVELMasterTrackingNumber))
                    ConfirmHistoryItem(new ConfirmOpenShipmentEditOptions { TrackingNumber = new TrackingNumbers { Number = _LANNEVELMasterTrackingNumber } });
                _LANNEVELMasterTrackingNumber = null;
                _LANNEVELPackageNumber = 0;
                if (!args.Ship) NextOpenShipIndex(CurrentShipmentID);
                Clear(true);
            }
        }

        private string _LANNEVELMasterTrackingNumber;
        private int _LANNEVELPackageNumber;

        /// <summary>
        /// Ships packages of the multi-piece form with the screen's shipment: a new shipment, or,
        /// with a master tracking number, packages added to the open one.
        /// </summary>
        private void ShipPackages(List<LANNEVELPackage> packages, string masterTrackingNumber)
        {
            if (packages.Count == 0) return;
            Shipment s = BuildShipment();
            s.Packages.Clear();
            s.Packages.AddRange(packages.Select(ToPackage));
            s.PackageCount = s.Packages.Count;
            List<string> errors = ValidateShipment(s);
            if (errors.Count > 0)
            {
                UpdateShipmentStatusMessage(string.Join(" ", errors));
                return;
            }
            IShippingEngine engine = ResolveShippingEngine();
            if (engine == null) return;
            ShipmentReply reply = string.IsNullOrEmpty(masterTrackingNumber)
                ? engine.CreateShipment(s)
                : engine.AddPackage(s, CurrentShipmentID, ++_LANNEVELPackageNumber, masterTrackingNumber);
            if (reply == null || reply.Error)
            {
                var m = reply == null || reply.Messages == null ? null : reply.Messages.FirstOrDefault();
                UpdateShipmentStatusMessage("Ship failed: " + (m == null ? "" : m.Text));
                return;
            }
            if (string.IsNullOrEmpty(masterTrackingNumber))
            {
                _LANNEVELPackageNumber = s.Packages.Count;
                if (reply.MasterTrackingNumber != null && !string.IsNullOrEmpty(reply.MasterTrackingNumber.Number))
                    _LANNEVELMasterTrackingNumber = reply.MasterTrackingNumber.Number;
                else if (reply.TrackingNumber != null && reply.TrackingNumber.Count > 0)
                    _LANNEVELMasterTrackingNumber = reply.TrackingNumber[0].Number;
            }
            for (int i = 0; i < packages.Count; i++)
            {
                var lp = packages[i];
                lp.Shipped = true;
                // The multi-piece form marks its row shipped with the package's tracking number.
                if (string.IsNullOrEmpty(lp.PackageUniqueID)) lp.PackageUniqueID = Guid.NewGuid().ToString();
                var t = reply.TrackingNumber != null && reply.TrackingNumber.Count > i ? reply.TrackingNumber[i] : (i == 0 && string.IsNullOrEmpty(masterTrackingNumber) ? reply.MasterTrackingNumber : null);
                _eventaggregator.GetEvent<PackageProcessedEvent>().Publish(new PackageProcessed { PackageID = lp.PackageUniqueID, ShipmentID = CurrentShipmentID, TrackingNumber = t == null ? "" : t.Number });
            }
        }

        /// <summary>A package of the multi-piece form as the engines take it.</summary>
        private static Package ToPackage(LANNEVELPackage lp)
        {
            var p = new Package();
            p.Weight = (double)(lp.Weight ?? 0);
            p.WeightType = lp.WeightType;
            p.NumberOfPackages = 1;
            if (lp.Dimensions != null) p.Dimensions = lp.Dimensions.CloneObject();
            if (lp.References != null)
            {
                p.References.CustomerReference = lp.References.Reference;
                p.References.PONumber = lp.References.PONumber;
                p.References.InvoiceNumber = lp.References.InvoiceNumber;
                p.References.RMA = lp.References.RMANumber;
            }
            return p;
        }

        private void HandlePrintAsYouGoSelectedEvent(bool printAsYouGo)
        {
            PrintAsYouGoLANNEVEL = printAsYouGo;
        }

        /// <summary>An IPD shipment was created: the next open shipment index is read again.</summary>
        private void LoadIPD2(string ipdID)
        {
            GetNextOpenShipIndex();
            UpdateShipmentStatusMessage("IPD shipment " + ipdID + " saved");
        }

        #endregion

        #region Batches

        private void BatchStatusUpdate(BatchStatusUpdateArgs args)
        {
            if (args == null) return;
            BatchProgressBarVisible = true;
            BatchProgressBarMessage = args.Message;
        }

        /// <summary>The batches the batch service offers.</summary>
        private void ReloadBatches(string reason)
        {
            if (Batches == null) Batches = new ObservableCollection<BatchItem>();
            string selected = SelectedBatch == null ? null : SelectedBatch.Description;
            Batches.Clear();
            TryLoad<IBatchService>(p =>
            {
                foreach (var b in p.BatchItems ?? new List<BatchServiceItem>())
                    Batches.Add(new BatchItem { Description = b.Description });
            });
            SelectedBatch = Batches.FirstOrDefault(k => k.Description == selected);
        }

        private void ClearBatchCollections(string reason)
        {
            BatchSuccess.Clear();
            if (_BatchErrors != null) _BatchErrors.Clear();
            _batchProcessedCount = 0;
            _batchErrorCount = 0;
            ShowBatchCounts();
            BatchProgressBarVisible = false;
        }

        #endregion

        #region Integrations and keys

        /// <summary>
        /// An integration sends an object to a screen (the Link facades' ..._Set); the ones meant
        /// for this form update the shipment, recipient, service, package type, payment,
        /// references, dimensions, package, packages, commodities, international part, special
        /// services, duties payment, trade documents or alternate return address, each the part
        /// the getters (integration_GetShippingObjects) read back. The Returns screen's return goes
        /// to the returns form. The Link script facade (117) sends Recipient and References
        /// classes of its own, with the same members as these.
        /// </summary>
        private void PublishObjectEventHandler(PublishObjectPayload payload)
        {
            if (payload == null || payload.ObjectToSend == null) return;
            if (!string.IsNullOrEmpty(payload.ModuleName) && payload.ModuleName != "Shipping") return;
            if (payload.ModuleScreen == "Returns" && payload.ObjectToSend is PriraVik.BusinessObjects.Shipping.Returns) { SetReturn((PriraVik.BusinessObjects.Shipping.Returns)payload.ObjectToSend); return; }
            if (!string.IsNullOrEmpty(payload.ModuleScreen) && payload.ModuleScreen != "Shipping") return;
            object o = payload.ObjectToSend;
            if (o.GetType().Name == "Recipient" && !(o is PriraVik.Shipping.Integration.Recipient)) o = CopyMembers(o, new PriraVik.Shipping.Integration.Recipient());
            if (o.GetType().Name == "References" && !(o is PriraVik.Shipping.Integration.References) && !(o is References)) o = CopyMembers(o, new PriraVik.Shipping.Integration.References());
            if (o is AddressBookItem) SetRecipient((AddressBookItem)o);
            else if (o is PriraVik.Shipping.Integration.Recipient) { Recipient = (PriraVik.Shipping.Integration.Recipient)o; OnPropertyChanged("Recipient"); }
            else if (o is RecipientAddress) SetRecipient((RecipientAddress)o);
            else if (o is Shipment) LoadHoldFileShipment((Shipment)o);
            else if (o is ServiceType) ServiceType = (ServiceType)o;
            else if (o is PriraVik.BusinessObjects.Shipping.PackageTypes || o is AdmissibilityPackageType) PackageType = (Enum)o;
            else if (o is Payment) { PaymentType = ((Payment)o).PaymentType; AccountNumber = ((Payment)o).AccountNumber; }
            else if (o is Dimensions) Dimensions = (Dimensions)o;
            else if (o is Package) SetPackage((Package)o);
            else if (o is PriraVik.Shipping.Integration.Package)
            {
                // The setter facade's own package (Package_Set's second form).
                var ip = (PriraVik.Shipping.Integration.Package)o;
                Weight = (double?)ip.Weight;
                Dimensions = new Dimensions { Length = ip.Dimensions.Length ?? 0, Width = ip.Dimensions.Width ?? 0, Height = ip.Dimensions.Height ?? 0, MeasurementType = ip.Dimensions.MeasurementType };
                SetReferences(ip.References.CustomerReference, ip.References.PONumber, ip.References.InvoiceNumber);
            }
            else if (o is Packages) { Packages.Clear(); foreach (var p in (Packages)o) Packages.Add(ToLANNEVELPackage(p)); }
            else if (o is Commodities) SetCommodities((Commodities)o);
            else if (o is PriraVik.BusinessObjects.Shipping.International) SetInternational((PriraVik.BusinessObjects.Shipping.International)o);
            else if (o is SpecialServices) ShipmentSpecialServices.Services = (SpecialServices)o;
            else if (o is PriraVik.BusinessObjects.Shipping.CommercialInvoice) International.CommercialInvoice = new Models.CommercialInvoice((PriraVik.BusinessObjects.Shipping.CommercialInvoice)o);
            else if (o is InternationalDocuments) SetDocument(International, (InternationalDocuments)o);
            else if (o is DutyTaxPayment) { InternationalPaymentType = ((DutyTaxPayment)o).PaymentType; DutiesTaxesAccountNumber = ((DutyTaxPayment)o).AccountNumber; }
            else if (o is ElectronicTradeDocuments) International.ETD = (ElectronicTradeDocuments)o;
            else if (o is AlternateReturnAddress) _AlternateReturn = (AlternateReturnAddress)o;
            else if (o is References) SetReferences(((References)o).CustomerReference, ((References)o).PONumber, ((References)o).InvoiceNumber);
            else if (o is PriraVik.Shipping.Integration.References)
            {
                var r = (PriraVik.Shipping.Integration.References)o;
                SetReferences(r.CustomerReference, r.PONumber, r.InvoiceNumber);
            }
        }

        /// <summary>The alternate return address a setter gave the shipment (AlternateReturn_Set).</summary>
        private AlternateReturnAddress _AlternateReturn;

        /// <summary>The weight, dimensions and references of the form's package.</summary>
        private void SetPackage(Package p)
        {
            Weight = p.Weight;
            if (p.Dimensions != null) Dimensions = p.Dimensions.CloneObject();
            if (p.References != null) SetReferences(p.References.CustomerReference, p.References.PONumber, p.References.InvoiceNumber);
        }

        /// <summary>A package for the multi-piece form (the reverse of ToPackage).</summary>
        private static LANNEVELPackage ToLANNEVELPackage(Package p)
        {
            var lp = new LANNEVELPackage { Weight = (decimal)p.Weight, WeightType = p.WeightType };
            if (p.Dimensions != null) lp.Dimensions = p.Dimensions.CloneObject();
            if (p.References != null) lp.References = new ShippingReferences { Reference = p.References.CustomerReference, PONumber = p.References.PONumber, InvoiceNumber = p.References.InvoiceNumber, RMANumber = p.References.RMA };
            return lp;
        }

        private void SetCommodities(Commodities c)
        {
            Commodities = c.Items.Select(k => new Models.Commodity(k, _Countries).GetDatabaseItem()).ToList();
        }

        /// <summary>The international part of the form (the reverse of GetInternationalObject), with its commodities.</summary>
        private void SetInternational(PriraVik.BusinessObjects.Shipping.International i)
        {
            var m = new Models.International { Documents = i.DocumentOrCommodity == PriraVik.BusinessObjects.Shipping.InternationalCommodityType.Document, EEI = i.EEI, PrintedDocuments = i.RequestedDocuments, ETD = i.ElectronicTradeDocuments };
            m.Commodities = !m.Documents;
            m.CommercialInvoice = new Models.CommercialInvoice(i.CommercialInvoice);
            SetDocument(m, i.Document);
            International = m;
            if (i.Commodities != null) SetCommodities(i.Commodities);
        }

        private void SetDocument(Models.International m, InternationalDocuments d)
        {
            m.Documents = d.IsEnabled;
            m.Document.DocumentType = d.DocumentType;
            m.Document.Country = _Countries == null ? null : _Countries.FirstOrDefault(k => k.Code == d.CountryOfManufacture);
        }

        /// <summary>The Returns screen's return on the returns form.</summary>
        private void SetReturn(PriraVik.BusinessObjects.Shipping.Returns r)
        {
            ReturnItem.IsEnabled = r.IsEnabled;
            if (r.Sender != null) ReturnItem.Sender = r.Sender;
            if (r.Recipient != null) ReturnItem.Recipient = r.Recipient;
            ReturnItem.ServiceType = r.ServiceType;
            ReturnItem.PackageType = r.PackageType;
            _IntegrationIDReturns = r.IntegrationID;
            OnPropertyChanged("ReturnItem");
        }

        private void SetReferences(string reference, string poNumber, string invoiceNumber)
        {
            _Reference = reference;
            _PONumber = poNumber;
            _InvoiceNumber = invoiceNumber;
            OnPropertyChanged("Reference");
            OnPropertyChanged("PONumber");
            OnPropertyChanged("InvoiceNumber");
        }

        /// <summary>Copies the readable members of one object to the same-named members of another.</summary>
        private static T CopyMembers<T>(object from, T to)
        {
            foreach (var p in typeof(T).GetProperties().Where(k => k.CanWrite))
            {
                var source = from.GetType().GetProperty(p.Name);
                if (source != null && p.PropertyType.IsAssignableFrom(source.PropertyType)) p.SetValue(to, source.GetValue(from, null), null);
            }
            return to;
        }

        /// <summary>Shows the integration ID field of the named form (Shipping, Returns or LTL).</summary>
        private void ActivateShippingIntegrationField(string screen)
        {
            if (string.Equals(screen, "Returns", StringComparison.OrdinalIgnoreCase))
                ReturnIntegrationVisible = true;
            else if (string.Equals(screen, "LTL", StringComparison.OrdinalIgnoreCase))
                LTLIntegrationVisible = true;
            else
            {
                IntegrationVisible = true;
                AddressBookVisible = false;
            }
        }

        /// <summary>The integration wizard loaded the objects it mapped: each goes to the screen, a return to the returns form.</summary>
        private void LoadIntegrationWizardObject(IntegrationWizardObjectLoadedEventPayload payload)
        {
            if (payload == null || payload.MappedItems == null) return;
            foreach (var o in payload.MappedItems)
            {
                PublishObjectEventHandler(new PublishObjectPayload { ModuleName = "Shipping", ModuleScreen = o is PriraVik.BusinessObjects.Shipping.Returns ? "Returns" : null, ObjectToSend = o });
                // Link's "object sent to screen" event (after an import: ship, focus the weight, read the scale).
                _eventaggregator.GetEvent<ObjectPublishedToScreenCompleted>().Publish(new ObjectPublishedCompletePayload { ObjectType = o.GetType() });
            }
        }

        /// <summary>
        /// An integration asks for one of the screen's objects, of the type the Link facades
        /// (ShippingScreen's ..._Get) cast it to.
        /// </summary>
        private void integration_GetShippingObjects(PriraVik.Shipping.Integration.GetObjectEventArgs e)
        {
            Shipment s = BuildShipment();
            switch (e.ObjectType)
            {
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.Recipient: e.ReturnedValue = s.Recipient; break;
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.PaymentType: e.ReturnedValue = s.Payment; break;
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.DutyTaxesPaymentType: e.ReturnedValue = new DutyTaxPayment { PaymentType = _InternationalPaymentType, AccountNumber = DutiesTaxesAccountNumber }; break;
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.ServiceType: e.ReturnedValue = _ServiceType; break;
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.PackageType: e.ReturnedValue = _PackageType; break;
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.Commodites:
                    var c = new Commodities();
                    c.Items.AddRange(Commodities.Select(k => new PriraVik.Desktop.Shipping.Models.Commodity(k, _Countries).GetItem()));
                    e.ReturnedValue = c;
                    break;
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.Packages:
                    var p = new Packages();
                    p.AddRange(Packages.Count > 0 ? Packages.Select(ToPackage) : s.Packages);
                    e.ReturnedValue = p;
                    break;
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.Shipment: e.ReturnedValue = s; break;
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.CommercialInvoice: e.ReturnedValue = International.CommercialInvoice.GetCIObject(); break;
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.InternationalDocument: e.ReturnedValue = International.GetInternationalObject().Document; break;
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.SpecialServicesShipmentLevel: e.ReturnedValue = s.SpecialService; break;
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.Package: e.ReturnedValue = s.Packages[0]; break;
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.AlternateReturnAddress: e.ReturnedValue = s.AlternateReturnAddress; break;
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.References: e.ReturnedValue = new References { CustomerReference = _Reference, PONumber = _PONumber, InvoiceNumber = _InvoiceNumber }; break;
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.Dimensions: e.ReturnedValue = Dimensions; break;
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.International: e.ReturnedValue = International.GetInternationalObject(); break;
                case PriraVik.Shipping.Integration.GetShippingObjectTypes.ETD: e.ReturnedValue = International.ETD; break;
                default: e.ReturnedValue = null; break;
            }
        }

        /// <summary>The function key set as ship key (F12 by default) ships the shipment on screen.</summary>
        private void HotKeyPressed(FunctionKeyPayload payload)
        {
            if (payload == null || !IsSelected) return;
            if (payload.Key.ToString().ToUpper() == _ShipFKey && !_ShipmentBeingProcessed)
                Ship();
        }

        /// <summary>
        /// A scale reading: it fills the weight of the form whose weight field has focus, unless
        /// the user typed that weight in.
        /// </summary>
        private void HandleScaleRead(ScaleResults rc)
        {
            if (rc == null || rc.Error || !rc.Weight.HasValue) return;
            if (ShipScreenFocusManager.Returns_PackageWeight)
            {
                if (!_WeightManuallyTypedInIgnoreScaleReadReturns)
                    ReadWeightReturns = rc.Weight.Value.ToString();
            }
            else if (!_WeightManuallyTypedInIgnoreScaleRead)
            {
                Weight = (double)rc.Weight.Value;
                _ReadWeight = rc.Weight.Value.ToString();
            }
        }

        #endregion
    }
}
