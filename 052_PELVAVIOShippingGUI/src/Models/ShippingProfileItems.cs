/*
 * Builds the shipping module's list of profile settings. The constructor stores the injected
 * container, logger and dispatcher and seeds the shipment entry choices. It then loads sender and
 * pickup address IDs and template names from providers resolved from the container, and finally
 * registers every setting through PopulateCollection. Each setting is added to the base class's
 * ProfileItems with a key, a display name, its allowed behaviours and a subgroup name from the
 * nested Constants. The loads must run before PopulateCollection, because AddStringCollection
 * copies a list's contents at the moment it is called, so later changes to the ID or template
 * lists do not reach the profile items.
 */
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.GUI.Models
{
    public class ShippingProfileItems : ModuleProfileItemsBase
    {
        /// <summary>
        /// Receives the method name and exception message when LoadAddresses or LoadTemplates
        /// fails.
        /// </summary>
        private ILogger _Logger;
        private IDispatcher _Dispatcher;
        /// <summary>
        /// Used during construction to resolve the current user and the address, template and
        /// allowed-service providers.
        /// </summary>
        private IUnityContainer _container;
        /// <summary>
        /// Fixed choices for the default shipment entry setting, filled in the constructor.
        /// </summary>
        private List<string> _ShipmentEntryTypes;

        /// <summary>
        /// Pickup and sender address IDs. LoadAddresses replaces these with new lists only on
        /// success, so the empty lists made in the constructor remain when a load fails or no
        /// provider resolves.
        /// </summary>
        private List<string> _PickupIDs;
        private List<string> _SenderIDs;
        /// <summary>
        /// Template names; LoadTemplates appends to this list rather than replacing it.
        /// </summary>
        private List<string> _Templates;

        public IDispatcher Dispatcher
        {
            get { return _Dispatcher; }
        }

        /// <summary>
        /// Order matters here: the lists must exist before the loaders touch them, and the loaders
        /// must finish before PopulateCollection copies them into profile items. LoadTemplates
        /// blocks on an async call, so construction waits for the template provider.
        /// </summary>
        public ShippingProfileItems(IUnityContainer container, ILogger logger, IDispatcher dispatcher)
        {
            ModuleName = "PELVAVIO Shipping";

            _Logger = logger;
            _Dispatcher = dispatcher;
            _container = container;

            // Created here so each list is non-null even if its load fails.
            _PickupIDs = new List<string>();
            _SenderIDs = new List<string>();
            _Templates = new List<string>();

            // These two strings become the allowed values of the default shipment entry setting.
            _ShipmentEntryTypes = new List<string>();
            _ShipmentEntryTypes.Add("Link Order ID");
            _ShipmentEntryTypes.Add("Shipment Templates");

            LoadAddresses(PELVAVIOAddressTypes.Sender);
            LoadAddresses(PELVAVIOAddressTypes.Pickup);
            LoadTemplates();
            PopulateCollection();
        }

        /// <summary>
        /// Returns the distinct values of enum type t. Enum.GetValues yields one entry per named
        /// member, so two names sharing a number produce equal boxed values, and Contains compares
        /// by value and keeps only the first. For example, members valued 1, 1 and 2 give a
        /// two-element array. If t is not an enum type, GetValues throws, and the empty catch turns
        /// that into an empty array.
        /// </summary>
        private Enum[] GetTypes(Type t)
        {
            List<Enum> enumSet = new List<Enum>();
            try
            {
                foreach (Enum val in Enum.GetValues(t))
                {
                    if (!enumSet.Contains(val)) enumSet.Add(val);
                }
            }
            catch (Exception)
            {
            }

            return enumSet.ToArray();
        }

        #region Methods
        /// <summary>
        /// Registers every profile setting of the module. All settings except the four integration
        /// button strings allow the OwnerAndGroup behaviours; those four allow Locked and pass
        /// Behaviours.Locked where the string settings elsewhere pass Behaviours.None. Service
        /// types come from LoadServices, which is called inline here, so an exception there
        /// propagates out of the constructor.
        /// </summary>
        private void PopulateCollection()
        {
            Behaviours[] OwnerOnly = new Behaviours[] { Behaviours.OwnerLock };
            // OwnerAndGroup is the behaviour set that nearly every setting below receives.
            Behaviours[] OwnerAndGroup = new Behaviours[] { Behaviours.None, Behaviours.OwnerLock };
            Behaviours[] All = new Behaviours[] { Behaviours.None, Behaviours.OwnerLock, Behaviours.EnableToAll };
            // Locked is used only by the integration button settings.
            Behaviours[] Locked = new Behaviours[] { Behaviours.None, Behaviours.GroupLock, Behaviours.Locked };

            // An empty sender list leaves this item's AllowedValues null, since
            // AddStringCollection builds a value list only from non-empty input.
            AddStringCollection("DefaultSenderID_22F3-4511-A779-07A51F4FB6E8", SettingsNames.Shipping_DefaultSenderID, OwnerAndGroup, typeof(List<string>), _SenderIDs, Constants.ProfileGeneral);
            AddStringCollection("DefaultPickupID_22F3-4511-A779-07A51F4FB6E8", SettingsNames.Shipping_DefaultPickupID, OwnerAndGroup, typeof(List<string>), _PickupIDs, Constants.ProfileGeneral);
            AddStringCollection("DefaultTemplateID_22F3-4511-A779-07A51F4FB6E8", SettingsNames.Shipping_DefaultTemplateID, OwnerAndGroup, typeof(List<string>), _Templates, Constants.ProfileGeneral);
            // GetTypes supplies the enum's distinct values as the allowed choices.
            AddEnum("PaymentType_22F3-4511-A779-07A51F4FB6E8", SettingsNames.Shipping_PaymentType, OwnerAndGroup, typeof(PaymentTypes), GetTypes(typeof(PaymentTypes)), Constants.ProfileGeneral);
            // LoadServices runs here, during registration, with no exception handling of its own.
            AddStringCollection("ServiceType_22F3-4511-A779-07A51F4FB6E8", SettingsNames.Shipping_ServiceType, OwnerAndGroup, typeof(List<string>), LoadServices(), Constants.ProfileGeneral);
            AddString("DeliveryInstructions_22F3-4511-A779-07A51F4FB6E8", SettingsNames.Shipping_DeliveryInstructions, OwnerAndGroup, Behaviours.None, Constants.ProfileGeneral);
            AddBool("CustomsControlled_22F3-4511-A779-07A51F4FB6E8", SettingsNames.Shipping_CustomsControlled, OwnerAndGroup, false, Behaviours.OwnerLock, Constants.ProfileGeneral);
            AddEnum("CertificateOfOrigin_22F3-4511-A779-07A51F4FB6E8", SettingsNames.Shipping_CertificateOfOrigin, OwnerAndGroup, typeof(CertificateOfOrigin), GetTypes(typeof(CertificateOfOrigin)), Constants.ProfileGeneral);
            AddEnum("ExportDeclaration_22F3-4511-A779-07A51F4FB6E8", SettingsNames.Shipping_ExportDeclaration, OwnerAndGroup, typeof(ExportDeclaration), GetTypes(typeof(ExportDeclaration)), Constants.ProfileGeneral);
            AddEnum("TDocMRN_22F3-4511-A779-07A51F4FB6E8", SettingsNames.Shipping_TDocMRN, OwnerAndGroup, typeof(MRN), GetTypes(typeof(MRN)), Constants.ProfileGeneral);
            AddBool(SettingsKeys.Shipping_ShowPackagingCodeFirst, SettingsNames.Shipping_ShowPackagingCodeFirst, OwnerAndGroup, true, Behaviours.OwnerLock, Constants.ProfileGeneral);

            // These settings go to the Shipping History subgroup rather than General.
            AddBool("AllDates_22F3-4511-A779-07A51F4FB6E8", SettingsNames.History_AllDates, OwnerAndGroup, false, Behaviours.OwnerLock, Constants.ProfileShippingHistory);
            AddBool("AllSenders_22F3-4511-A779-07A51F4FB6E8", SettingsNames.History_AllSenders, OwnerAndGroup, true, Behaviours.OwnerLock, Constants.ProfileShippingHistory);
            AddEnum("SearchField_22F3-4511-A779-07A51F4FB6E8", SettingsNames.History_SearchField, OwnerAndGroup, typeof(SearchType), GetTypes(typeof(SearchType)), Constants.ProfileShippingHistory);
            AddEnum("SearchOperator_22F3-4511-A779-07A51F4FB6E8", SettingsNames.History_SearchOperator, OwnerAndGroup, typeof(SearchQualifier), GetTypes(typeof(SearchQualifier)), Constants.ProfileShippingHistory);
            AddEnum("Status_22F3-4511-A779-07A51F4FB6E8", SettingsNames.History_Status, OwnerAndGroup, typeof(ShipmentStatus), GetTypes(typeof(ShipmentStatus)), Constants.ProfileShippingHistory);
            AddEnum("ShipmentType_22F3-4511-A779-07A51F4FB6E8", SettingsNames.History_ShipmentType, OwnerAndGroup, typeof(SearchServiceGroupingType), GetTypes(typeof(SearchServiceGroupingType)), Constants.ProfileShippingHistory);
            AddBool("SearchOnTabSelected_22F3-4511-A779-07A51F4FB6E8", SettingsNames.History_SearchOnTabSelected, OwnerAndGroup, true, Behaviours.OwnerLock, Constants.ProfileShippingHistory);

            AddString(SettingsKeys.Shipping_DefaultGoodsDescription, SettingsNames.Shipping_DefaultGoodsDescription, OwnerAndGroup, Behaviours.None, Constants.ProfileGeneral);
            // Address book settings form their own subgroup.
            AddBool(SettingsKeys.AddressBook_LoadOnStartup, SettingsNames.AddressBook_LoadOnStartup, OwnerAndGroup, true, Behaviours.OwnerLock, Constants.ProfileShippingAddrBook);
            AddEnum(SettingsKeys.AddressBook_DefaultOperator, SettingsNames.AddressBook_DefaultOperator, OwnerAndGroup, typeof(SearchQualifier), GetTypes(typeof(SearchQualifier)), Constants.ProfileShippingAddrBook);
            AddEnum(SettingsKeys.AddressBook_DefaultSearchField, SettingsNames.AddressBook_DefaultSearchField, OwnerAndGroup, typeof(AddressSearchType), GetTypes(typeof(AddressSearchType)), Constants.ProfileShippingAddrBook);
            // Offers the two entry types seeded in the constructor.
            AddStringCollection(SettingsKeys.Shipping_DefaultShipmentEntry, SettingsNames.Shipping_DefaultShipmentEntry, OwnerAndGroup, typeof(List<string>), _ShipmentEntryTypes, Constants.ProfileGeneral);

            AddString(SettingsKeys.Shipping_CIInvoiceText, SettingsNames.Shipping_CIInvoiceText, OwnerAndGroup, Behaviours.None, Constants.ProfileCommercialInvoice);
            AddString(SettingsKeys.Shipping_CIHeading, SettingsNames.Shipping_CIHeading, OwnerAndGroup, Behaviours.None, Constants.ProfileCommercialInvoice);
            AddString(SettingsKeys.Shipping_CISigned, SettingsNames.Shipping_CISigned, OwnerAndGroup, Behaviours.None, Constants.ProfileCommercialInvoice);
            AddString(SettingsKeys.Shipping_CITitle, SettingsNames.Shipping_CITitle, OwnerAndGroup, Behaviours.None, Constants.ProfileCommercialInvoice);
            AddString(SettingsKeys.Shipping_CIINCOTerms, SettingsNames.Shipping_CIINCOTerms, OwnerAndGroup, Behaviours.None, Constants.ProfileCommercialInvoice);
            AddString(SettingsKeys.Shipping_CIReasonForExport, SettingsNames.Shipping_CIReasonForExport, OwnerAndGroup, Behaviours.None, Constants.ProfileCommercialInvoice);
            AddBool(SettingsKeys.Shipping_CIUseAltPickupAddress, SettingsNames.Shipping_CIUseAltPickupAddress, OwnerAndGroup, false, Behaviours.OwnerLock, Constants.ProfileCommercialInvoice);

            AddEnum(SettingsKeys.Shipping_DefaultProcessingMethod, SettingsNames.Shipping_DefaultProcessingMethod, OwnerAndGroup, typeof(ProcessingMethod), GetTypes(typeof(ProcessingMethod)), Constants.ProfileGeneral);
            AddEnum(SettingsKeys.Shipping_GroupShippingSort, SettingsNames.Shipping_GroupShippingSort, OwnerAndGroup, typeof(GroupShipSortType), GetTypes(typeof(GroupShipSortType)), Constants.ProfileGeneral);
            // Integration button settings use literal display names and the Locked behaviour set.
            AddString("PELVAVIOCustom1-73E6-4B14-81B6-6A3B7", "Integration Button 1", Locked, Behaviours.Locked, Constants.ProfileIntegration);
            AddString("PELVAVIOCustom2-73E6-414-81B6-6A3B7", "Integration Button 2", Locked, Behaviours.Locked, Constants.ProfileIntegration);
            AddString("PELVAVIOCustom3-73E6-4B-81B6-6A3B7", "Integration Button 3", Locked, Behaviours.Locked, Constants.ProfileIntegration);
            AddString("PELVAVIOCustom4-73E6-4B14-816-6A3B7", "Integration Button 4", Locked, Behaviours.Locked, Constants.ProfileIntegration);

            //Documents
            AddInt("OutConNoteCopies-73E6-4B14-816-6A3B7", "Outbound Consignment Note Copies", OwnerAndGroup, Constants.ProfileDocuments);
            // Like the outbound consignment note count above it, each document copy count is an
            // integer setting in the Documents subgroup.
            AddInt("CICopies-73E6-4B14-816-6A3B7", "Outbound Commercial Invoice Copies", OwnerAndGroup, Constants.ProfileDocuments);
            AddInt("ReturnConNoteCopies-73E6-4B14-816-6A3B7", "Return Consignment Note Copies", OwnerAndGroup, Constants.ProfileDocuments);
            AddInt("ReturnCICopies-73E6-4B14-816-6A3B7", "Return Commercial Invoice Copies", OwnerAndGroup, Constants.ProfileDocuments);
            AddInt("RalriNiaConNoteCopies-73E6-4B14-816-6A3B7", "RalriNia Consignment Note Copies", OwnerAndGroup, Constants.ProfileDocuments);
            AddInt("RalriNiaCICopies-73E6-4B14-816-6A3B7", "RalriNia Commercial Invoice Copies", OwnerAndGroup, Constants.ProfileDocuments);
            AddInt("SummaryManifestCopies-73E6-4B14-816-6A3B7", "Summary Manifest Copies", OwnerAndGroup, Constants.ProfileDocuments);
            AddInt("DetailedManifestCopies-73E6-4B14-816-6A3B7", "Detailed Manifest Copies", OwnerAndGroup, Constants.ProfileDocuments);
            AddInt("PDFManifestCopies-73E6-4B14-816-6A3B7", "PDF Manifest Copies", OwnerAndGroup, Constants.ProfileDocuments);
            AddInt("ACSDocumentCopies-73E6-4B14-816-6A3B7", "ACS Document Copies", OwnerAndGroup, Constants.ProfileDocuments);

            //General
            AddEnum("SetCursorFocus-73E6-4B14-816-6A3B7", "Set Cursor Focus on Clear", OwnerAndGroup, typeof(CursorFieldOnClear), GetTypes(typeof(CursorFieldOnClear)), Constants.ProfileGeneral);
            
            //Commercial Invoice
            AddString("CCISenderID-73E6-4B14-816-6A3B7", "CCI Sender ID", OwnerAndGroup, Behaviours.None, Constants.ProfileCommercialInvoice);
            // These CCI IDs join the Commercial Invoice subgroup; the rating switch after them
            // goes back to General.
            AddString("CCISoldID-73E6-4B14-816-6A3B7", "CCI Sold ID", OwnerAndGroup, Behaviours.None, Constants.ProfileCommercialInvoice);
            AddString("CCIShipID-73E6-4B14-816-6A3B7", "CCI Ship ID", OwnerAndGroup, Behaviours.None, Constants.ProfileCommercialInvoice);
            AddBool("RatingWhileShipping-73E6-4B14-816-6A3B7", "Enable Rating While Shipping", OwnerAndGroup, false, Behaviours.OwnerLock, Constants.ProfileGeneral);
        }

        /// <summary>
        /// Adds the string collection.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="name">The name.</param>
        /// <param name="behaviours">The behaviours.</param>
        /// <param name="t">The t.</param>
        /// <param name="list">The list.</param>
        /// <param name="subGroupName">Name of the sub group.</param>
        public void AddStringCollection(string key, string name, Behaviours[] behaviours, Type t, List<string> list = null, string subGroupName = "")
        {
            // The item starts with AllowedValues null, and a null or empty list keeps it null. A
            // non-empty list is copied element by element into a new List<object>; for example,
            // {"A","B"} yields two boxed strings. Because this is a copy, later changes to the
            // caller's list are not seen by the item.
            ProfileItem item = new ProfileItem()
            {
                AllowedValues = null,
                Key = key,
                Name = name,
                Type = t,
                AllowedBehaviours = behaviours,
                SubGroup = subGroupName
            };

            if (list != null)
            {
                if (list.Count > 0)
                {
                    item.AllowedValues = new List<object>();
                    foreach (string val in list)
                    {
                        item.AllowedValues.Add(val);
                    }
                }
            }

            ProfileItems.Add(item);
        }

        /// <summary>
        /// Fetches address IDs of the given type and stores them in _PickupIDs for Pickup, or in
        /// _SenderIDs for any other type. The request always asks for defaults only. Owner and
        /// group IDs are filled in only for an authenticated user, so without one the provider gets
        /// a null owner and an empty group list.
        /// </summary>
        private void LoadAddresses(PELVAVIOAddressTypes type)
        {
            List<string> IDs = new List<string>();

            bool defaultOnly = true;
            int? owner = null;
            List<int> groupId = new List<int>();

            IUser currentUser = _container.Resolve<IUser>();

            if (currentUser != null)
            {
                if (currentUser.IsAuthenticated)
                {
                    owner = currentUser.UserId;
                    foreach (PriraVik.Client.Infrastructure.Authentication.Group gp in currentUser.Groups)
                    {
                        // Groups with no ID are skipped.
                        if (gp.GroupId.HasValue)
                            groupId.Add(gp.GroupId.Value);
                    }
                }
            }
            
            var provider = _container.Resolve<ITNTAddressesProvider>();
            var addresses = new List<PELVAVIOAddressItem>();

            // With no provider, nothing is fetched and the existing list stays as it was.
            if (provider != null)
            {
                try
                {
                    addresses = provider.Get(type, owner, groupId, defaultOnly);

                    foreach (var address in addresses)
                    {
                        IDs.Add(address.ID);
                    }

                    // The list is swapped in only after every ID is collected, so a failure in Get
                    // or in the loop leaves the previous list untouched.
                    if (type == PELVAVIOAddressTypes.Pickup)
                        _PickupIDs = IDs;
                    else
                        _SenderIDs = IDs;
                }
                catch (Exception ex)
                {
                    // The log entry is the method name, a newline and the exception message;
                    // construction then continues.
                    string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;

                    _Logger.Log(methodName + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.NotSet, 0, TraceEventType.Information);
                }
            }
        }

        /// <summary>
        /// Asks the template provider for templates using an empty criteria list, and appends each
        /// template's Name to _Templates.
        /// </summary>
        private void LoadTemplates()
        {
            var templates = new List<TemplateItem>();


            var provider = _container.Resolve<ITNTTemplatesProvider>();
            var criteria = new List<TemplateSearchCriteria>();

            try
            {
                // GetAwaiter().GetResult() blocks until the task ends and rethrows a failure as
                // its original exception, which the catch below logs.
                var results = provider.GetAsync(criteria, null, null,true).GetAwaiter().GetResult();

                // If iteration fails partway, names already appended stay in _Templates.
                templates = results.Result;

                foreach (var item in templates)
                {
                    _Templates.Add(item.Name);
                }

            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;

                _Logger.Log(methodName + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.NotSet, 0, TraceEventType.Information);
            }

           
        }

        /// <summary>
        /// Builds the service type choices from the Description of each allowed service type, in
        /// the order AllowedTypes returns them. Duplicates are kept, and exceptions are not caught
        /// here.
        /// </summary>
        private List<string> LoadServices()
        {
            List<string> services = new List<string>();
            var allowedTypes = _container.Resolve<IAllowedServiceTypes>();
            foreach(var service in allowedTypes.AllowedTypes)
            {
                services.Add(service.ServiceType.Description);
            }
            return services;
        }
        #endregion

        #region Constants
        /// <summary>
        /// Declared with new so that, inside this class, Constants refers to these subgroup names
        /// and hides any inherited member of that name.
        /// </summary>
        public new class Constants
        {
            #region ProfileItemKeys

            #region General
            /// <summary>
            /// Each constant is a subgroup name, passed as the last argument of the Add calls
            /// above.
            /// </summary>
            public const string ProfileGeneral = "General";
            #endregion

            #region Shipping History
            public const string ProfileShippingHistory = "Shipping History";
            #endregion

            #region Shipping Addr Book
            public const string ProfileShippingAddrBook = "Address Book";
            #endregion

            #region Commercial Invoice
            public const string ProfileCommercialInvoice = "Commercial Invoice";
            #endregion

            #region Integration
            public const string ProfileIntegration = "Integration";
            #endregion

            #region Documents
            public const string ProfileDocuments = "Documents";
            #endregion

            #endregion
        }
        #endregion

    }
}
