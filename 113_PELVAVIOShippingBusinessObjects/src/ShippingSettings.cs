/*
 * Defines a fixed catalogue of shipping and history profile settings and loads and saves them per
 * profile ID. PopulateList fills the Settings collection with one ProfileItem per key, carrying
 * type, allowed behaviours and defaults. Load rebuilds that catalogue and overlays stored values,
 * matching on Key. Save deletes the stored profile and re-inserts each item whose Behaviour is not
 * None. LoadEditSettings fills the allowed sender IDs, and must run after Load, because Load
 * recreates every item. SettingsKeys holds the stored identities and SettingsNames the display
 * text, paired by field name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects.UserProfile;
using System;
using System.Printing;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PaymentTypes = PELVAVIO.Shipping.BusinessObjects.Enums.PaymentTypes;
using System.Printing.Interop;

namespace PELVAVIO.Shipping.BusinessObjects
{
    /// <summary>
    /// Holds the editable settings for one profile; collaborators come from the constructor, and
    /// the data provider and address provider are resolved from the container on each call.
    /// </summary>
    public class ShippingSettings : INotifyPropertyChanged
    {
        #region prop

        
        /// <summary>
        /// Used by Save to publish progress messages to a status dialog.
        /// </summary>
        IEventAggregator _EventAggregator;
        /// <summary>
        /// Container used on demand to resolve the profile provider, the current user and the
        /// address provider.
        /// </summary>
        IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;


        /// <summary>
        /// Backing list for Settings; its order is the order in which PopulateList adds items.
        /// </summary>
        private ObservableCollection<ProfileItem> _Settings;

        /// <summary>
        /// Bound collection of settings; replacing it raises PropertyChanged, while Load clears and
        /// refills the same instance, so existing bindings stay attached.
        /// </summary>
        public ObservableCollection<ProfileItem> Settings
        {
            get { return _Settings; }
            set
            {
                _Settings = value;
                OnPropertyChanged("Settings");
            }
        }

        private Behaviours[] dft = new Behaviours[] { Behaviours.Default };
        /// <summary>
        /// Behaviour choices for ordinary settings: the user may leave the item unset (None) or
        /// store it as a Default.
        /// </summary>
        private Behaviours[] lmtd = new Behaviours[] { Behaviours.None, Behaviours.Default };
        private Behaviours[] std = new Behaviours[] { Behaviours.None, Behaviours.Default, Behaviours.Mandatory };
        /// <summary>
        /// Behaviour choices for the integration buttons: unset, Locked or Hidden.
        /// </summary>
        private Behaviours[] EnD = new Behaviours[] { Behaviours.None, Behaviours.Locked, Behaviours.Hidden };
        #endregion
        #region ctor

        /// <summary>
        /// Stores the injected services and builds the default catalogue at once, so Settings is
        /// usable before any Load.
        /// </summary>
        public ShippingSettings(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Assigned through the property, so PropertyChanged fires, though nothing can be
            // subscribed yet during construction.
            Settings = new ObservableCollection<ProfileItem>();
            PopulateList();
        }
        #endregion

        #region methods

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the named property when at least one handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Resets Settings to the built-in defaults, then copies Value and Behaviour from the
        /// stored profile onto items with the same Key. Stored entries whose key is not in the
        /// catalogue are ignored. If the profile holds two entries with one key, the later entry's
        /// values remain.
        /// </summary>
        public void Load(int profileID)
        {
            if (Settings == null) Settings = new ObservableCollection<ProfileItem>();
            // Clearing first is required: PopulateList appends, so without it a second full set of
            // items would follow the first, and the lookups below would only update the first
            // copy.
            Settings.Clear();

            // Recreating the items also drops any AllowedValues set earlier by LoadSenders, so
            // LoadEditSettings has to be called again after each Load.
            PopulateList();
            var profileProvider = _Container.Resolve<IProfileItemProvider>();
            List<ProfileItem> profile = profileProvider.GetProfile(profileID);
            // Items absent from the stored profile keep the defaults set by PopulateList, for
            // example CustomsControlled stays at Value "False" with Behaviour Default.
            foreach (ProfileItem m in profile)
            {
                // Only the first item with a matching key is updated, so each key in PopulateList
                // must be unique.
                if (Settings.Count(k => k.Key == m.Key) > 0)
                {
                    var t = Settings.FirstOrDefault(k => k.Key == m.Key);
                    t.Value = m.Value;
                    t.Behaviour = m.Behaviour;
                }
            }

        }

        /// <summary>
        /// Replaces the stored profile with the current Settings. The old profile is deleted before
        /// any insert, so a failing insert leaves that item missing from the store. A non-empty
        /// GUID turns on progress messages for that job.
        /// </summary>
        public void Save(int profileID, string GUID = "")
        {
            // One message object is reused and its text changed before each publish; its JobGUID
            // ties every update to the caller's job.
            StatusUpdateMessage message = new StatusUpdateMessage();
            message.JobGUID = GUID;
            var profileProvider = _Container.Resolve<IProfileItemProvider>();

            // An empty GUID means no status dialog is tracking this save, so nothing is published.
            if (GUID != "")
            {
                message.Message = "Deleting Old Profile";
                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(message);
            }
            // Deleting everything first means items left at Behaviour None are not kept, and on
            // the next Load they fall back to the PopulateList defaults.
            profileProvider.DeleteProfile(profileID);

            // Failures are collected here rather than thrown at once, so one bad item does not
            // stop the rest from being written.
            string strErrors = "";
            // Example: with three items whose behaviours are None, Default and Mandatory, two
            // inserts are attempted and the None item is skipped.
            foreach (ProfileItem m in Settings.Where(k => k.Behaviour != Behaviours.None))
            {
                try
                {
                    // The profile ID is written onto the live item in Settings before the insert,
                    // so the collection keeps it afterwards.
                    m.ProfileID = profileID;
                    profileProvider.Insert(m);
                    if (GUID != "")
                    {
                        message.Message = "Updating: " + m.Name;
                        _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(message);
                    }
                }

                catch (Exception ex)
                {
                    // Each failure adds one line holding the item's display Name in backticks and
                    // the exception text.
                    strErrors += "Error saving: `" + m.Name + "` " + ex.Message.ToString() + Environment.NewLine;
                }
            }
            // After all items are tried, any failures are raised together as a single exception
            // whose message lists one line per failed item.
            if(strErrors.Length > 0)
            {
                Exception exc = new Exception(strErrors);
                throw exc;
            }
        }

        /// <summary>
        /// Marks every non-null item as None with an empty Value, so a following Save would store
        /// none of them.
        /// </summary>
        private void Clear()
        {

            foreach (ProfileItem item in Settings)
            {
                if (item != null)
                {
                    item.Behaviour = Behaviours.None;
                    item.Value = "";
                }
            }
        }


        /// <summary>
        /// Appends the full catalogue of settings in display order; it does not check for keys
        /// already present, so callers must start from an empty collection.
        /// </summary>
        private void PopulateList()
        {
            // Guards against a null collection, since the Add helpers write straight into
            // Settings.
            if (Settings == null) Settings = new ObservableCollection<ProfileItem>();
            // String items added with Behaviours.None keep whatever Behaviour ProfileItem starts
            // with, because AddString only sets Behaviour for a non-None default.
            AddString(
                SettingsKeys.Shipping_DefaultSenderID, SettingsNames.Shipping_DefaultSenderID,
                lmtd, Behaviours.None);

            AddString(
                SettingsKeys.Shipping_DefaultPickupID, SettingsNames.Shipping_DefaultPickupID,
                lmtd, Behaviours.None);

            AddString(
                SettingsKeys.Shipping_DefaultTemplateID, SettingsNames.Shipping_DefaultTemplateID,
                lmtd, Behaviours.None);

            // Enum items store the enum type, and AllowedValues is left null because no Allowed
            // list is passed.
            AddEnum(
                SettingsKeys.Shipping_PaymentType, SettingsNames.Shipping_PaymentType,
                lmtd, typeof(PaymentTypes));

            AddString(
                SettingsKeys.Shipping_ServiceType, SettingsNames.Shipping_ServiceType,
                lmtd, Behaviours.None);

            AddString(
                SettingsKeys.Shipping_DeliveryInstructions, SettingsNames.Shipping_DeliveryInstructions,
                lmtd, Behaviours.None);

            // Boolean items always receive both a Value and Behaviour.Default, so Save stores them
            // even if the user never touches them.
            AddBool(
                SettingsKeys.Shipping_CustomsControlled, SettingsNames.Shipping_CustomsControlled,
                lmtd, false, Behaviours.Default);

            AddEnum(
                SettingsKeys.Shipping_CertificateOfOrigin, SettingsNames.Shipping_CertificateOfOrigin,
                lmtd, typeof(CertificateOfOrigin));

            AddEnum(
                SettingsKeys.Shipping_ExportDeclaration, SettingsNames.Shipping_ExportDeclaration,
                lmtd, typeof(ExportDeclaration));

            AddEnum(
                SettingsKeys.Shipping_TDocMRN, SettingsNames.Shipping_TDocMRN,
                lmtd, typeof(MRN));

            AddBool(
                SettingsKeys.Shipping_ShowPackagingCodeFirst, SettingsNames.Shipping_ShowPackagingCodeFirst,
                lmtd, true, Behaviours.Default);

            AddBool(
                SettingsKeys.History_AllDates, SettingsNames.History_AllDates,
                lmtd, false, Behaviours.Default);

            AddBool(
                SettingsKeys.History_AllSenders, SettingsNames.History_AllSenders,
                lmtd, true, Behaviours.Default);

            AddEnum(
                    SettingsKeys.History_SearchField, SettingsNames.History_SearchField,
                    lmtd, typeof(SearchType));

            AddEnum(
                SettingsKeys.History_SearchOperator, SettingsNames.History_SearchOperator,
                lmtd, typeof(SearchQualifier));

            AddEnum
                (
                    SettingsKeys.History_Status, SettingsNames.History_Status,
                    lmtd, typeof(ShipmentStatus));

            AddEnum(
                SettingsKeys.History_ShipmentType, 
                    SettingsNames.History_ShipmentType,
                    lmtd, typeof(SearchServiceGroupingType));

            AddBool(
                    SettingsKeys.History_SearchOnTabSelected, 
                    SettingsNames.History_SearchOnTabSelected,
                    lmtd, true, Behaviours.Default);

            AddEnum(
                SettingsKeys.Shipping_DefaultProcessingMethod,
                SettingsNames.Shipping_DefaultProcessingMethod,
                lmtd, typeof(ProcessingMethod));

            AddEnum(
                SettingsKeys.Shipping_GroupShippingSort,
                SettingsNames.Shipping_GroupShippingSort,
                lmtd, typeof(GroupShipSortType));

            // The four integration button entries offer only None, Locked or Hidden, and start as
            // Hidden.
            AddString(
                SettingsKeys.PELVAVIOCustomButton1, SettingsNames.PELVAVIOCustomButton1,
                EnD, Behaviours.Hidden);

            AddString(
                SettingsKeys.PELVAVIOCustomButton2, SettingsNames.PELVAVIOCustomButton2,
                EnD, Behaviours.Hidden);

            AddString(
                SettingsKeys.PELVAVIOCustomButton3, SettingsNames.PELVAVIOCustomButton3,
                EnD, Behaviours.Hidden);

            AddString(
                SettingsKeys.PELVAVIOCustomButton4, SettingsNames.PELVAVIOCustomButton4,
                EnD, Behaviours.Hidden);

            // Copy-count items get neither a Value nor a Behaviour, so they use ProfileItem's own
            // defaults until a profile is loaded.
            AddInt(
                SettingsKeys.OutboundConsignmentNoteCopies, SettingsNames.OutboundConsignmentNoteCopies,
                lmtd);

            AddInt(
                SettingsKeys.OutboundCICopies, SettingsNames.OutboundCICopies,
                lmtd);

            AddInt(
                SettingsKeys.ReturnConsignmentNoteCopies, SettingsNames.ReturnConsignmentNoteCopies,
                lmtd);

            AddInt(
                SettingsKeys.ReturnCICopies, SettingsNames.ReturnCICopies,
                lmtd);

            AddInt(
                SettingsKeys.RalriNiaConsignmentNoteCopies, SettingsNames.RalriNiaConsignmentNoteCopies,
                lmtd);

            AddInt(
                SettingsKeys.RalriNiaCICopies, SettingsNames.RalriNiaCICopies,
                lmtd);

            AddInt(
                SettingsKeys.SummaryManifestCopies, SettingsNames.SummaryManifestCopies,
                lmtd);

            AddInt(
                SettingsKeys.DetailedManifestCopies, SettingsNames.DetailedManifestCopies,
                lmtd);

            AddInt(
                SettingsKeys.PDFManifestCopies, SettingsNames.PDFManifestCopies,
                lmtd);

            AddInt(
                SettingsKeys.ACSDocumentCopies, SettingsNames.ACSDocumentCopies,
                lmtd);

            // The three CCI IDs start as Default with no Value.
            AddString(
                SettingsKeys.CCISenderID, SettingsNames.CCISenderID,
                lmtd, Behaviours.Default);

            AddString(
                SettingsKeys.CCISoldID, SettingsNames.CCISoldID,
                lmtd, Behaviours.Default);

            AddString(
                SettingsKeys.CCIShipID, SettingsNames.CCIShipID,
                lmtd, Behaviours.Default);

            AddBool(
                SettingsKeys.Shipping_RateWhileShipping, SettingsNames.Shipping_RateWhileShipping,
                lmtd, false, Behaviours.Default);

        }


        /// <summary>
        /// Prepares lookup data that editing needs; for now that is only the list of senders
        /// allowed for the default sender setting.
        /// </summary>
        public void LoadEditSettings()
        {

            LoadSenders();
        }

        /// <summary>
        /// Sets AllowedValues of the default sender item to the IDs of the sender addresses
        /// returned for the current user. Any exception raised while doing so is caught and
        /// ignored, so the item keeps its previous AllowedValues.
        /// </summary>
        private void LoadSenders()
        {
            try
            { // Loads in the allowed senders for the current user.
                bool _ShowAdmin = true;
                // Stays null unless the resolved user exists and is authenticated, and in that
                // case the provider is called with a null user ID.
                int? userID = null;
                List<int> _GroupIDs = new List<int>();

                IUser user = _Container.Resolve<IUser>();

                if (user != null)
                {
                    if (user.IsAuthenticated)
                    {
                        userID = user.UserId;

                        // Groups whose GroupId has no value are skipped.
                        foreach (PriraVik.Client.Infrastructure.Authentication.Group g in user.Groups)
                            if (g.GroupId.HasValue)
                                _GroupIDs.Add((int)g.GroupId);
                    }
                }
                List<object> r = new List<object>();

                // If the container yields no provider, r stays empty and the sender item still
                // receives an empty list.
                ITNTAddressesProvider ap = _Container.Resolve<ITNTAddressesProvider>();
                if (ap != null)
                {
                    // Asks for sender addresses with the user ID, a null third argument and the
                    // admin flag set to true.
                    IEnumerable<PELVAVIOAddressItem> asp = ap.Get(PELVAVIOAddressTypes.Sender, userID, null, _ShowAdmin);
                    foreach (PELVAVIOAddressItem m in asp)
                    {
                        // Only each address's ID is kept, boxed as object to match AllowedValues.
                        r.Add(m.ID);
                    }
                }

                // The assignment only happens when the catalogue contains the default sender key,
                // which PopulateList always adds.
                if (Settings != null)
                {
                    if (
                        Settings.Count(k => k.Key == SettingsKeys.Shipping_DefaultSenderID) > 0
                        )
                        Settings.FirstOrDefault(k => k.Key == SettingsKeys.Shipping_DefaultSenderID).AllowedValues = r;
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        /// <summary>
        /// Adds a string setting with no value restrictions; the default behaviour is applied only
        /// when it is not None.
        /// </summary>
        private void AddString(string key, string name, Behaviours[] behaviours, Behaviours defaults = Behaviours.None)
        {
            var item = new ProfileItem { AllowedValues = null, Key = key, Name = name, Type = typeof(string), AllowedBehaviours = behaviours };
            if (defaults != Behaviours.None) item.Behaviour = defaults;
            Settings.Add(item);

        }

        /// <summary>
        /// Adds a boolean setting whose Value is the text from bool.ToString, so true becomes
        /// "True" and false becomes "False".
        /// </summary>
        private void AddBool(string key, string name, Behaviours[] behaviours, bool defaultValue = false, Behaviours defaultBehaviour = Behaviours.None)
        {
            Settings.Add(new ProfileItem { AllowedValues = null, Key = key, Name = name, Type = typeof(bool), AllowedBehaviours = behaviours, Value = defaultValue.ToString(), Behaviour = defaultBehaviour });
        }

        /// <summary>
        /// Adds an Int32 setting with no starting Value or Behaviour.
        /// </summary>
        private void AddInt(string key, string name, Behaviours[] behaviours)
        {
            Settings.Add(new ProfileItem { AllowedValues = null, Key = key, Name = name, Type = typeof(Int32), AllowedBehaviours = behaviours });
        }

        private void AddDouble(string key, string name, Behaviours[] behaviours)
        {
            Settings.Add(new ProfileItem { AllowedValues = null, Key = key, Name = name, Type = typeof(Double), AllowedBehaviours = behaviours });
        }

        /// <summary>
        /// Adds an enum setting and flags it so its values are taken from the enum type. When an
        /// Allowed list is given, it is stored as the enum names as text, for example two members
        /// give a two-item list of their names.
        /// </summary>
        private void AddEnum(string key, string name, Behaviours[] behaviours, Type t, Enum[] Allowed = null)
        {
            // AllowedValues starts as null, meaning no restriction, and is only replaced when
            // Allowed is supplied.
            var item = new ProfileItem { AllowedValues = null, Key = key, Name = name, Type = t, AllowedBehaviours = behaviours, ResolveEnumValues = true };
            if (Allowed != null)
            {
                item.AllowedValues = new List<object>();
                foreach (var v in Allowed)
                    item.AllowedValues.Add(v.ToString());
            }
            Settings.Add(item);
        }
    }

    /// <summary>
    /// Display text for each setting, paired with SettingsKeys by field name; Save also uses it in
    /// error messages.
    /// </summary>
    public static class SettingsNames
    {

        /// <summary>
        /// These static fields read the resource strings once, when the class is first used, so
        /// they keep the culture that was active at that moment.
        /// </summary>
        public static string Shipping_DefaultSearchField = PriraVik.Languages.Resources.Resources.DefaultSearchField;
        public static string Shipping_DefaultBatchProfile = PriraVik.Languages.Resources.Resources.DefaultBatchProfile;

        public static string Shipping_DefaultSenderID = PriraVik.Languages.Resources.Resources.DefaultSenderID;
        public static string Shipping_DefaultPickupID = PriraVik.Languages.Resources.Resources.DefaultPickupID;
        public static string Shipping_DefaultTemplateID = PriraVik.Languages.Resources.Resources.DefaultTemplateID;
        public static string Shipping_PaymentType = PriraVik.Languages.Resources.Resources.PaymentType;
        public static string Shipping_ServiceType = PriraVik.Languages.Resources.Resources.ServiceType;
        public static string Shipping_DeliveryInstructions = PriraVik.Languages.Resources.Resources.DeliveryInstructions;
        public static string Shipping_CustomsControlled = PriraVik.Languages.Resources.Resources.CustomsControlled;
        public static string Shipping_CertificateOfOrigin = PriraVik.Languages.Resources.Resources.Certificate_Of_Origin;
        public static string Shipping_ExportDeclaration = PriraVik.Languages.Resources.Resources.Export_Declaration;
        public static string Shipping_TDocMRN = PriraVik.Languages.Resources.Resources.TDoc_MRN;

        public static string History_AllDates = PriraVik.Languages.Resources.Resources.AllDates;
        public static string History_AllSenders = PriraVik.Languages.Resources.Resources.AllSenders;
        public static string History_SearchField = PriraVik.Languages.Resources.Resources.SearchField;
        public static string History_SearchOperator = PriraVik.Languages.Resources.Resources.SearchOperator;
        public static string History_Status = PriraVik.Languages.Resources.Resources.Status;
        public static string History_ShipmentType = PriraVik.Languages.Resources.Resources.Shipment_Type;

        public static string History_SearchOnTabSelected = PriraVik.Languages.Resources.Resources.SearchHistoryWhenTabSelected;

        public static string Shipping_ShowPackagingCodeFirst = PriraVik.Languages.Resources.Resources.ShowPackagingCodeFirst;

        public static string Shipping_DefaultGoodsDescription = PriraVik.Languages.Resources.Resources.GoodsDescription;

        public static string AddressBook_LoadOnStartup = PriraVik.Languages.Resources.Resources.LoadAddressBookOnStartup;
        public static string AddressBook_DefaultSearchField = PriraVik.Languages.Resources.Resources.AddressBookSearchField;
        public static string AddressBook_DefaultOperator = PriraVik.Languages.Resources.Resources.AddressBookSearchOperator;

        public static string Shipping_DefaultShipmentEntry = PriraVik.Languages.Resources.Resources.DefaultShipmentEntry;
        public static string Shipping_AllowManualConsignmentEntry = PriraVik.Languages.Resources.Resources.AllowManualConsignmentEntry;

        public static string Shipping_CIInvoiceText = PriraVik.Languages.Resources.Resources.InvoiceText;
        public static string Shipping_CIHeading = PriraVik.Languages.Resources.Resources.Heading;
        public static string Shipping_CISigned = PriraVik.Languages.Resources.Resources.Signed;
        public static string Shipping_CITitle = PriraVik.Languages.Resources.Resources.Title;
        public static string Shipping_CIINCOTerms = PriraVik.Languages.Resources.Resources.INCOTerms;
        public static string Shipping_CIReasonForExport = PriraVik.Languages.Resources.Resources.ReasonForExport;
        public static string Shipping_CIUseAltPickupAddress = PriraVik.Languages.Resources.Resources.UseAltPickupAddress;

        public static string Shipping_DefaultProcessingMethod = PriraVik.Languages.Resources.Resources.DefaultProcessingMethod;
        public static string Shipping_GroupShippingSort = PriraVik.Languages.Resources.Resources.GroupShippingSort;

        /// <summary>
        /// Constant names are fixed text and are not localized.
        /// </summary>
        public const string PELVAVIOCustomButton1 = "Integration Button 1";
        public const string PELVAVIOCustomButton2 = "Integration Button 2";
        public const string PELVAVIOCustomButton3 = "Integration Button 3";
        public const string PELVAVIOCustomButton4 = "Integration Button 4";

        public const string OutboundConsignmentNoteCopies = "Outbound Consignment Note Copies";
        public const string OutboundCICopies = "Outbound Commercial Invoice Copies";
        public const string ReturnConsignmentNoteCopies = "Return Consignment Note Copies";
        public const string ReturnCICopies = "Return Commercial Invoice Copies";
        public const string RalriNiaConsignmentNoteCopies = "RalriNia Consignment Note Copies";
        public const string RalriNiaCICopies = "RalriNia Commercial Invoice Copies";
        public const string SummaryManifestCopies = "Summary Manifest Copies";
        public const string DetailedManifestCopies = "Detailed Manifest Copies";
        public const string PDFManifestCopies = "PDF Manifest Copies";
        public const string ACSDocumentCopies = "ACS Document Copies";
        public const string SetCursorFocusOnClear = "Set Cursor Focus on Clear";
        public const string CCISenderID = "CCI Sender ID";
        public const string CCISoldID = "CCI Sold ID";
        public const string CCIShipID = "CCI Ship ID";
        public const string Shipping_RateWhileShipping = "Enable Rating While Shipping";
    }

    /// <summary>
    /// Stored identities of the settings; Load matches stored entries by exact, case-sensitive
    /// string equality on these values, so changing one leaves existing stored entries unmatched.
    /// </summary>
    public static class SettingsKeys
    {
        /// <summary>
        /// Const values are copied into the assemblies that use them at compile time, while the
        /// static fields are read at run time.
        /// </summary>
        public const string Shipping_DefaultSearchField = "DefaultSearchFld_22F3-4511-A779-07A51F4FB6E8";
        /// <summary>
        /// Unlike the const keys, this static field can be reassigned at run time, which would
        /// change the key that every later lookup uses.
        /// </summary>
        public static string Shipping_DefaultBatchProfile = "DefaultBatchProfile_22F3-4511-A779-07A51F4FB6E8";

        public const string Shipping_DefaultSenderID = "DefaultSenderID_22F3-4511-A779-07A51F4FB6E8";
        public const string Shipping_DefaultPickupID = "DefaultPickupID_22F3-4511-A779-07A51F4FB6E8";
        public const string Shipping_DefaultTemplateID = "DefaultTemplateID_22F3-4511-A779-07A51F4FB6E8";
        public const string Shipping_PaymentType = "PaymentType_22F3-4511-A779-07A51F4FB6E8";
        public const string Shipping_ServiceType = "ServiceType_22F3-4511-A779-07A51F4FB6E8";
        public const string Shipping_DeliveryInstructions = "DeliveryInstructions_22F3-4511-A779-07A51F4FB6E8";
        public const string Shipping_CustomsControlled = "CustomsControlled_22F3-4511-A779-07A51F4FB6E8";
        public const string Shipping_CertificateOfOrigin = "CertificateOfOrigin_22F3-4511-A779-07A51F4FB6E8";
        public const string Shipping_ExportDeclaration = "ExportDeclaration_22F3-4511-A779-07A51F4FB6E8";
        public const string Shipping_TDocMRN = "TDocMRN_22F3-4511-A779-07A51F4FB6E8";

        public static string Shipping_ShowPackagingCodeFirst = "BoxCodeFirst_22F3-4511-A779-07A51F4FB6E8";
        public static string Shipping_DefaultGoodsDescription = "GoodsDescription_22F3-4511-A779-07A51F4FB6E8";

        public static string AddressBook_LoadOnStartup = "AddrBookLoadOnStart_22F3-4511-A779-07A51F4FB6E8";
        public static string AddressBook_DefaultSearchField = "AddrBookSearchField_22F3-4511-A779-07A51F4FB6E8";
        public static string AddressBook_DefaultOperator = "AddrBookOperator_22F3-4511-A779-07A51F4FB6E8";

        public static string Shipping_DefaultShipmentEntry = "DefaultShipmentEntry_22F3-4511-A779-07A51F4FB6E8";
        public static string Shipping_AllowManualConsignmentEntry = "ManualConsignmentEntry_22F3-4511-A779-07A51F4FB6E8";

        public static string Shipping_CIInvoiceText = "CIInvoiceText_22F3-4511-A779-07A51F4FB6E8";
        public static string Shipping_CIHeading = "CIHeading_22F3-4511-A779-07A51F4FB6E8";
        public static string Shipping_CISigned = "CISigned_22F3-4511-A779-07A51F4FB6E8";
        public static string Shipping_CITitle = "CITitle_22F3-4511-A779-07A51F4FB6E8";
        public static string Shipping_CIINCOTerms = "CIINCOTerms_22F3-4511-A779-07A51F4FB6E8";
        public static string Shipping_CIReasonForExport = "CIReasonForReturn_22F3-4511-A779-07A51F4FB6E8";
        public static string Shipping_CIUseAltPickupAddress = "CIUseAltPickupAddress_22F3-4511-A779-07A51F4FB6E8";

        public const string History_AllDates = "AllDates_22F3-4511-A779-07A51F4FB6E8";
        public const string History_AllSenders = "AllSenders_22F3-4511-A779-07A51F4FB6E8";
        public const string History_SearchField = "SearchField_22F3-4511-A779-07A51F4FB6E8";
        public const string History_SearchOperator = "SearchOperator_22F3-4511-A779-07A51F4FB6E8";
        public const string History_Status = "Status_22F3-4511-A779-07A51F4FB6E8";
        public const string History_ShipmentType = "ShipmentType_22F3-4511-A779-07A51F4FB6E8";

        public const string History_SearchOnTabSelected = "SearchOnTabSelected_22F3-4511-A779-07A51F4FB6E8";

        public static string Shipping_DefaultProcessingMethod = "Shipping_DfltProMeth_22F3-4511-A779-07A51F4FB6E8";
        public static string Shipping_GroupShippingSort = "Shipping_GroupSort_22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Integration button keys follow a different pattern from the shipping keys; they must
        /// still stay distinct, because Load updates only the first item with a given key.
        /// </summary>
        public const string PELVAVIOCustomButton1 = "PELVAVIOCustom1-73E6-4B14-81B6-6A3B7";
        public const string PELVAVIOCustomButton2 = "PELVAVIOCustom2-73E6-414-81B6-6A3B7";
        public const string PELVAVIOCustomButton3 = "PELVAVIOCustom3-73E6-4B-81B6-6A3B7";
        public const string PELVAVIOCustomButton4 = "PELVAVIOCustom4-73E6-4B14-816-6A3B7";

        /// <summary>
        /// Copy-count keys are the values Load and Save use for the AddInt items in PopulateList.
        /// </summary>
        public const string OutboundConsignmentNoteCopies = "OutConNoteCopies-73E6-4B14-816-6A3B7";
        public const string OutboundCICopies = "CICopies-73E6-4B14-816-6A3B7";
        public const string ReturnConsignmentNoteCopies = "ReturnConNoteCopies-73E6-4B14-816-6A3B7";
        public const string ReturnCICopies = "ReturnCICopies-73E6-4B14-816-6A3B7";
        public const string RalriNiaConsignmentNoteCopies = "RalriNiaConNoteCopies-73E6-4B14-816-6A3B7";
        public const string RalriNiaCICopies = "RalriNiaCICopies-73E6-4B14-816-6A3B7";
        public const string SummaryManifestCopies = "SummaryManifestCopies-73E6-4B14-816-6A3B7";
        public const string DetailedManifestCopies = "DetailedManifestCopies-73E6-4B14-816-6A3B7";
        public const string PDFManifestCopies = "PDFManifestCopies-73E6-4B14-816-6A3B7";
        public const string ACSDocumentCopies = "ACSDocumentCopies-73E6-4B14-816-6A3B7";
        public const string SetCursorFocusOnClear = "SetCursorFocus-73E6-4B14-816-6A3B7";
        public const string CCISenderID = "CCISenderID-73E6-4B14-816-6A3B7";
        public const string CCISoldID = "CCISoldID-73E6-4B14-816-6A3B7";
        public const string CCIShipID = "CCIShipID-73E6-4B14-816-6A3B7";

        public const string Shipping_RateWhileShipping = "RatingWhileShipping-73E6-4B14-816-6A3B7";
    }

}
