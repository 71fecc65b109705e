/*
 * Part of the main shipping view model that opens special-service editors, resolves its services
 * from the Unity container, reads the current user's identity and loads lookup lists. Editing a
 * special service either toggles a display flag or fills a popup view model from the current
 * Shipment and publishes it through the event aggregator. Address books, box dimensions and
 * articles are gathered into new collections first, then assigned to the bound properties inside a
 * dispatcher callback. Boxes and articles are fetched on a background task filtered by the user's
 * ID and group IDs, and their errors are logged rather than thrown. Notification messages go out
 * as NotificationAreaEvent payloads.
 */
#region Directives
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Models;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Rate;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.ServiceAvailability.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Media;
#endregion

using AddressBookItem = PriraVik.BusinessObjects.AddressBookItem;
using SpecialServiceTypes = PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes;
using ILocationProvider = PriraVik.Client.Infrastructure.Services.PELVAVIO.ILocationProvider;
using IProfileSettingsService = PELVAVIO.Shipping.BusinessObjects.IProfileSettingsService;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>main view</summary>
    public partial class MainViewModel : ViewModelBase, IMainViewModel, IBatchHelper
    {
        #region Properties

        /// <summary>
        /// Handles one special service. Dry ice and insurance only switch a Display flag; COD,
        /// lithium battery and return shipment build a popup view model, which is published at the
        /// end. Any other value leaves popupViewModel null, so nothing is opened.
        /// </summary>
        private void EditSpecialService(SpecialServiceTypes type)
        {

            PopupViewModelBase popupViewModel = null;
            switch (type)
            {

                case PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes.PELVAVIO_DRY_ICE:
                    // DisplayDryIce simply mirrors the dry ice Enabled flag of the current
                    // shipment.
                    if (Shipment.SpecialServices.HazMat.DryIce.Enabled)
                    {

                        DisplayDryIce = true;
                    }
                    else
                    {
                        DisplayDryIce = false;
                    }
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes.PELVAVIO_COD:
                    // A fresh popup is resolved from the container on each call and receives the
                    // full currency list before its COD and currency are set.
                    var codPopupViewModel = _Container.Resolve<CODPopupViewModel>();
                    codPopupViewModel.CurrencyTypes.AddRange(CurrencyTypes);
                    if (Shipment.SpecialServices.COD != null)
                        codPopupViewModel.COD = Shipment.SpecialServices.COD.CloneObject();
                    codPopupViewModel.ShipScreenUniqueID = UniqueShippingID;
                    // A currency number of zero or less means the COD has no currency yet, so the
                    // invoice currency is used instead.
                    if (codPopupViewModel.COD.Value.Currency.CurrencyNumber <= 0)
                        codPopupViewModel.CurrencyType = Shipment.InvoiceValue.Currency;
                    else
                    {
                        // The COD currency is matched by abbreviation against the loaded list.
                        // First throws InvalidOperationException when no entry has that
                        // abbreviation, so the abbreviation must be one of CurrencyTypes.
                        if (CurrencyTypes != null && CurrencyTypes.Count > 0 && codPopupViewModel.COD.Value.Currency.CurrencyAbbrev != "")
                            codPopupViewModel.CurrencyType = CurrencyTypes.First(k => k.CurrencyAbbrev == codPopupViewModel.COD.Value.Currency.CurrencyAbbrev);
                        else
                            codPopupViewModel.CurrencyType = Shipment.InvoiceValue.Currency;
                    }
                    popupViewModel = codPopupViewModel;
                    break;

                case PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes.PELVAVIO_INSURANCE:
                    // Insurance is shown only when it is enabled and its amount is positive;
                    // enabled with an amount of 0 hides it.
                    if (Shipment.SpecialServices.Insurance.Enabled
                        && Shipment.SpecialServices.Insurance.Amount > 0)
                    {
                        DisplayInsurance = true;
                    }
                    else
                        DisplayInsurance = false;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes.PELVAVIO_LITHIUM_BATTERY:
                    var lithiumBatteryPopupViewModel = _Container.Resolve<LithiumBatteryPopupViewModel>();
                    lithiumBatteryPopupViewModel.ShipScreenUniqueID = UniqueShippingID;
                    // The battery category is copied only when HazMat exists; otherwise the popup
                    // keeps its own default Category.
                    if (Shipment.SpecialServices.HazMat != null)
                        lithiumBatteryPopupViewModel.Category = Shipment.SpecialServices.HazMat.LithiumBatteryType;
                    popupViewModel = lithiumBatteryPopupViewModel;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes.PELVAVIO_RETURN_SHIPMENT:
                    // A package is added before the enabled check, so it happens whether or not
                    // the returns popup opens.
                    AddNewPackage(false);
                    // With returns turned off no popup is shown; the ship buttons are re-enabled
                    // and the method exits before the publish step.
                    if (!Shipment.SpecialServices.ReturnShipment.Enabled)
                    {
                        EnableDisableShipButtons(true);
                        return;
                    }
                        
                    var returnsPopupViewModel = _Container.Resolve<ReturnsPopupViewModel>();
                    returnsPopupViewModel.AddressBook = _AddressBook;
                    returnsPopupViewModel.PaymentTypes = PaymentTypes;
                    // The popup receives a CloneObject copy of the shipment with delivery
                    // instructions cleared; those instructions are refilled below only when saved
                    // returns data exists.
                    returnsPopupViewModel.Shipment = Shipment.CloneObject();
                    returnsPopupViewModel.Shipment.DeliveryInstructions = "";
                    returnsPopupViewModel.CurrencyTypes = CurrencyTypes;
                    returnsPopupViewModel.AllowSenderEdit = AllowSenderEdit;
                    returnsPopupViewModel.ServiceTypes = ServiceTypes;
                    returnsPopupViewModel.ShipScreenUniqueID = UniqueShippingID;
                    returnsPopupViewModel.SenderIDs = SenderIDs;
                    returnsPopupViewModel.LithiumBatteryTypes = LithiumBatteryTypes;

                    // When returns were already set up, the popup is prefilled from
                    // Shipment.Returns so the earlier return settings reappear.
                    if (Shipment.Returns.Enabled)
                    {
                        returnsPopupViewModel.ReturnAddress = Shipment.Returns.Receiver.CloneObject();
                        returnsPopupViewModel.PaymentType = Shipment.Returns.PaymentType;
                        // For RECIEVER payment the billing account is the outbound sender's
                        // account, because the return's receiver is that sender; otherwise the
                        // stored returns sender account is used.
                        if (Shipment.Returns.PaymentType == PELVAVIO.Shipping.BusinessObjects.Enums.PaymentTypes.RECIEVER)
                            returnsPopupViewModel.BillingAccountNumber = Shipment.Sender.AccountNumber;
                        else
                            returnsPopupViewModel.BillingAccountNumber = Shipment.Returns.SenderAccountNumber;

                        // LoadingForm is raised only around the SenderID assignment and lowered
                        // straight after, so the popup can tell this SenderID change comes from
                        // loading.
                        returnsPopupViewModel.LoadingForm = true;
                        returnsPopupViewModel.SenderID = Shipment.Returns.Receiver.ID;
                        returnsPopupViewModel.LoadingForm = false;

                        returnsPopupViewModel.Shipment.InvoiceValue = Shipment.Returns.InvoiceValue.CloneObject();
                        returnsPopupViewModel.Shipment.DeliveryInstructions = Shipment.Returns.DeliveryInstructions;
                        returnsPopupViewModel.Shipment.Reference = Shipment.Returns.Reference;
                        // SpecialServices is built new from the returns special services, not
                        // copied from the outbound shipment.
                        returnsPopupViewModel.Shipment.SpecialServices = new Models.SpecialServices(Shipment.Returns.SpecialServices);
                        returnsPopupViewModel.Shipment.Service = Shipment.Returns.Service.CloneObject();
                        returnsPopupViewModel.InvoiceValue = Shipment.Returns.InvoiceValue.CloneObject();
                        returnsPopupViewModel.NumberOfCopies = Shipment.Returns.Copies;
                        returnsPopupViewModel.Shipment.Returns.MultipleReturns = Shipment.Returns.MultipleReturns;
                        returnsPopupViewModel.Shipment.Returns.ReturnsOnly = Shipment.Returns.ReturnsOnly;
                    }
                    else
                    {
                        // With no saved returns, the return address defaults to the pickup address
                        // when pickup is enabled, else to the sender.
                        if (Shipment.Pickup.Enabled)
                        {
                            returnsPopupViewModel.LoadingForm = true;
                            returnsPopupViewModel.SenderID = Shipment.Pickup.ID;
                            returnsPopupViewModel.LoadingForm = false;
                            returnsPopupViewModel.ReturnAddress = Shipment.Pickup.CloneObject();
                        }
                        else
                        {
                            returnsPopupViewModel.LoadingForm = true;
                            returnsPopupViewModel.SenderID = SenderID;
                            returnsPopupViewModel.LoadingForm = false;
                            returnsPopupViewModel.ReturnAddress = Shipment.Sender.CloneObject();
                        }

                        // New returns default to RECIEVER payment billed to the sender's account,
                        // with the outbound invoice value.
                        returnsPopupViewModel.PaymentType = PELVAVIO.Shipping.BusinessObjects.Enums.PaymentTypes.RECIEVER;
                        returnsPopupViewModel.BillingAccountNumber = Shipment.Sender.AccountNumber;
                        returnsPopupViewModel.InvoiceValue = Shipment.InvoiceValue.CloneObject();
                        // The copy count is the sum of package quantities, e.g. quantities 2 and 3
                        // give 5; no packages or a total of 0 gives 1.
                        int count = 0;
                        foreach (var pkg in Shipment.Packages)
                        {
                            count += pkg.Quantity;
                        }
                        returnsPopupViewModel.NumberOfCopies = (count > 0) ? count : 1;

                    }

                    popupViewModel = returnsPopupViewModel;

                    break;

            }

            // Only the three popup cases reach this point with a view model; the aggregator
            // subscriber is responsible for showing the window.
            if (popupViewModel != null)
            {
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popupViewModel);
            }

                
        }
        #endregion


        #region Commands

        /// <summary>
        /// Created once and cached in _EditSpecialServiceCommand. CanExecute is always true, and a
        /// parameter that is null or not a SpecialServiceTypes value is ignored.
        /// </summary>
        public ICommand EditSpecialServiceCommand
        {
            get
            {
                if (_EditSpecialServiceCommand == null)
                {
                    _EditSpecialServiceCommand = new RelayCommand(param => 
                        {
                        if (param != null && param is SpecialServiceTypes)
                            {
                                SpecialServiceTypes type = (SpecialServiceTypes)param;
                                EditSpecialService(type);
                            }
                        },
                        param => true);
                }
                return _EditSpecialServiceCommand;
            }

        }

        #endregion


        #region View initialization

        /// <summary>
        /// Resolving services that are used in this assembly.
        /// </summary>
        private void Resolve()
        {
            // All services are resolved in sequence; the first failure skips every later
            // resolution, leaving those fields unchanged, and is reported instead of thrown.
            try
            {
                _AddressProvider = _Container.Resolve<IAdddressBookProvider2>();
                _ArticlesProvider = _Container.Resolve<ITNTArticlesProvider>();
                _ConsignmentProvider = _Container.Resolve<ITNTConsignmentNumbersProvider>();
                _SharedAddressBook = _Container.Resolve<ISharedAddressBook>();
                _ShipmentValidation = _Container.Resolve<ITNTShipmentValidation>();
                _AvailableService = _Container.Resolve<ITNTAvailableService>();
                _PELVAVIOShippingProvider = _Container.Resolve<ITNTShippingProvider>();
                _TemplateProvider = _Container.Resolve<ITNTTemplatesProvider>();
                _ShippingProvider = _Container.Resolve<ITNTShip>();
                TemplateViewModel = _Container.Resolve<ShippingTemplatesPopupViewModel>();
                HistoryViewModel = _Container.Resolve<ShippingHistoryViewModel>();
                _Configuration = Container.Resolve<ITNTConfigurationItems>();
                _ProfileService = _Container.Resolve<IProfileSettingsService>();
                _CityService = _Container.Resolve<ILocationProvider>();
                _LinkIntegration = _Container.Resolve<IIntegrationHelper>();
                _EUCountries = _Container.Resolve<IEUCountries>();
                _CurrencyProvider = _Container.Resolve<ICurrencyProvider>();
                _BatchViewModel = _Container.Resolve<BatchPopupViewModel>();
                // The batch popup gets this view model as its IBatchHelper, so batch work can call
                // back into the main screen.
                _BatchViewModel.BatchHelper = this;
                _RateBuilder = Container.Resolve<IPricingBuilder>();
                _RateService = Container.Resolve<ITNTPricingAPIManager>();
                _ShippingProcessLogger = Container.Resolve<ITNTShipmentProcessLogging>();
            }
            catch (Exception exp)
            {
                // The failure is shown to the user in the notification area and also written to
                // the log with the exception formatted into the text.
                UpdateNotificationArea(PriraVik.Languages.Resources.Resources.Error_ResolveError, PriraVik.Languages.Resources.Resources.Error_ResolveError + Environment.NewLine + exp.Message);
                string sOutput = "Method: " + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine + "Error" + Environment.NewLine;
                FormatException(ref sOutput, exp);
                Log(sOutput, Priority.Medium, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
        }

        #endregion



        #region User methods

        /// <summary>
        /// Resolves the user again on each read. It returns an empty list when there is no user or
        /// the user is not authenticated, and skips groups without an ID, e.g. group IDs 3, null, 7
        /// give [3, 7].
        /// </summary>
        private List<int> UserGroups
        {
            get
            {
                List<int> output = new List<int>();
                IUser user = _Container.Resolve<IUser>();
                if (user != null)
                {
                    if (user.IsAuthenticated)
                    {
                        foreach (var k in user.Groups)
                            if (k.GroupId.HasValue) output.Add(k.GroupId.Value);


                    }
                }

                return output;
            }
        }

        /// <summary>
        /// Null when no user is resolved or the user is not authenticated; otherwise the user's ID.
        /// </summary>
        public int? UserID
        {
            get
            {
                IUser user = _Container.Resolve<IUser>();
                if (user != null)
                {
                    if (user.IsAuthenticated)
                    {
                        return user.UserId;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Null unless a user exists, has a ParentGroup and is authenticated; then the parent
        /// group's ID.
        /// </summary>
        public int? GroupID
        {
            get
            {
                IUser user = _Container.Resolve<IUser>();
                if (user != null && user.ParentGroup != null)
                {
                    if (user.IsAuthenticated)
                    {
                        return user.ParentGroup.GroupId;
                    }
                }
                return null;
            }
        }

        #endregion

        #region Databases

        /// <summary>
        /// Reacts to a database update by name; only ADDRESS_BOOK and DIMENSIONS reload anything,
        /// and other names are ignored.
        /// </summary>
        private void ReloadDatabases(DatabaseUpdatePayload p)
        {
            switch (p.DatabaseName)
            {
                case "ADDRESS_BOOK":
                    LoadDatabase_AddressBooks("");
                    break;
                case "DIMENSIONS":
                    LoadDatabase_Boxes();
                    break;
            }
        }

        /// <summary>
        /// Address books are not loaded directly here; a reload request event is published, while
        /// boxes and articles start their own background loads.
        /// </summary>
        private void LoadDatabases()
        {
            _EventAggregator.GetEvent<PELVAVIOAddressesReloadRequested>().Publish("PELVAVIO Load");
            LoadDatabase_Boxes();
            LoadArticleIDs();
        }

        /// <summary>
        /// Plain wrapper over _DefaultSenderSet with no change notification.
        /// </summary>
        public bool DefaultSenderSet { get { return _DefaultSenderSet; } set { _DefaultSenderSet = value; } }


        /// <summary>
        /// Appends one new address on the UI thread. The ID, company and contact lists of its type
        /// each get one entry, in the same order as the address book load.
        /// </summary>
        private void AddressAdded(AddressBookItem address)
        {
            try
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Addresses that are neither Recipient nor Sender go only into AddressBook.
                    switch (address.PELVAVIOAddressType)
                    {
                        case PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Recipient:
                            RecipientIDs.Add(address.ID);
                            RecipientCompanies.Add(address.Address.Company);
                            RecipientContacts.Add(address.Address.Contact);
                            break;
                        case PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Sender:
                            SenderIDs.Add(address.ID);
                            SenderCompanies.Add(address.Address.Company);
                            SenderContacts.Add(address.Address.Contact);
                            break;
                    }

                    AddressBook.Add(address);
                }));
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// _LoadingAddressBooks blocks re-entry and is cleared only inside the dispatcher callback,
        /// so calls made before the UI thread runs that callback return at once.
        /// </summary>
        private void LoadDatabase_AddressBooks(string s)
        {
            if (_LoadingAddressBooks) return;

            _LoadingAddressBooks = true;
            ObservableCollection<string> sendersIDs = new ObservableCollection<string>();
            ObservableCollection<string> sendersCompanies = new ObservableCollection<string>();
            ObservableCollection<string> sendersContacts = new ObservableCollection<string>();

            ObservableCollection<string> recipientIDs = new ObservableCollection<string>();
            ObservableCollection<string> recipientCompanies = new ObservableCollection<string>();
            ObservableCollection<string> recipientContacts = new ObservableCollection<string>();

            ObservableCollection<AddressBookItem> add = new ObservableCollection<AddressBookItem>();
            // The shared address book is resolved again on each load, so the latest registered
            // instance is read.
            _SharedAddressBook = _Container.Resolve<ISharedAddressBook>();

            if (_SharedAddressBook != null)
            {
                // AddressBook is set to an empty collection here and replaced by the filled one in
                // the dispatcher callback.
                AddressBook = new ObservableCollection<AddressBookItem>();
                foreach (AdressBookLookupItem a in _SharedAddressBook.Addresses)
                {

                    AddressBookItem addressItem = new AddressBookItem();
                    addressItem.ID = a.Code;
                    addressItem.DatabaseID = a.ID;
                    addressItem.Address.Company = a.Company;
                    addressItem.Address.Contact = a.Contact;
                    addressItem.PELVAVIOAddressType = a.PELVAVIOAddressType;
                    add.Add(addressItem);

                    // Each address goes into the full list, and senders and recipients are also
                    // split into three parallel lists of ID, company and contact that share
                    // indexes.
                    if (a.PELVAVIOAddressType == PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Sender)
                    {
                        sendersIDs.Add(addressItem.ID);
                        sendersCompanies.Add(addressItem.Address.Company);
                        sendersContacts.Add(addressItem.Address.Contact);
                    }
                    else if (a.PELVAVIOAddressType == PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Recipient)
                    {
                        recipientIDs.Add(addressItem.ID);
                        recipientCompanies.Add(addressItem.Address.Company);
                        recipientContacts.Add(addressItem.Address.Contact);
                    }
                }
            }

            // All lists are assigned together in one UI-thread callback, followed by
            // ApplyProfileAddresses. If no shared address book resolved, empty lists are assigned.
            _Dispatcher.BeginInvoke(new Action(() =>
            {
                SenderIDs = sendersIDs;
                // The history view shares the same sender ID collection instance as SenderIDs.
                HistoryViewModel.SenderIDs = sendersIDs;
                HistoryViewModel.SharedAddressBook = _SharedAddressBook;
                SenderCompanies = sendersCompanies;
                SenderContacts = sendersContacts;

                RecipientIDs = recipientIDs;
                RecipientCompanies = recipientCompanies;
                RecipientContacts = recipientContacts;

                AddressBook = add;                
                ApplyProfileAddresses();
                _LoadingAddressBooks = false;

               
            }));
        }

        
        /// <summary>
        /// Boxes are read on a background task for the current user and groups, then wrapped as
        /// PELVAVIOBoxItem and assigned on the UI thread.
        /// </summary>
        private void LoadDatabase_Boxes()
        {
            IBoxProvider boxProvider = _Container.Resolve<IBoxProvider>();
            List<BoxItem> boxItems = new List<BoxItem>();
            Exception exOutput = null;

            // UserID and UserGroups are read inside the task, so the user is resolved on the
            // background thread.
            Task.Run(() =>
            {
                try
                {
                    if (boxProvider != null)
                    {
                        boxItems = boxProvider.Get(this.UserID, this.UserGroups, true);
                    }
                }
                catch (Exception ex)
                {
                    // The error is kept rather than thrown, so the task still completes and the
                    // continuation runs with the empty boxItems list.
                    exOutput = ex;
                }
            })
            .ContinueWith(antecedent =>
            {
                ObservableCollection<PELVAVIOBoxItem> boxes = new ObservableCollection<PELVAVIOBoxItem>();

                foreach (BoxItem boxItem in boxItems)
                {
                    PELVAVIOBoxItem pelvavioBoxItem = new PELVAVIOBoxItem(boxItem);
                    boxes.Add(pelvavioBoxItem);
                }

                // BoxList is replaced even after a failure, so the box list becomes empty rather
                // than keeping the old entries.
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    BoxList = boxes;
                }));

                if (exOutput != null)
                {
                    string sOutput = "Method: " + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine + "Error" + Environment.NewLine;
                    FormatException(ref sOutput, exOutput);
                    Log(sOutput, Priority.Medium, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        #region Articles

        /// <summary>
        /// Resolves the articles provider and loads its articles in the background. If the provider
        /// is missing, a message event is published and the article lists are left as they are.
        /// </summary>
        private void LoadArticleIDs(string payload = "")
        {
            ITNTArticlesProvider provider = _Container.Resolve<ITNTArticlesProvider>();
            List<PELVAVIOArticle> articles = new List<PELVAVIOArticle>();

            if (provider == null)
            {
                PriraVik.Client.Infrastructure.Message msg = new PriraVik.Client.Infrastructure.Message();
                msg.MessageContents = PriraVik.Languages.Resources.Resources.DataProviderMissing;
                msg.Title = PriraVik.Languages.Resources.Resources.DataProviderMissing;
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                return;
            }

            Exception exOutput = null;

            Task.Run(() =>
            {
                try
                {
                    // Filtered by the same user ID and group IDs as the box load.
                    articles = provider.Get(this.UserID, this.UserGroups, true);
                }
                catch (Exception ex)
                {
                    // Caught here so the OnlyOnRanToCompletion continuation still runs, with
                    // articles left as the empty initial list.
                    exOutput = ex;
                }
            })
            .ContinueWith(antecedent =>
            {
                // Codes and descriptions are gathered in parallel so index i of each refers to the
                // same article.
                ObservableCollection<string> ids = new ObservableCollection<string>();
                ObservableCollection<string> descriptions = new ObservableCollection<string>();
                foreach (PELVAVIOArticle article in articles)
                {
                    ids.Add(article.Code);
                    descriptions.Add(article.Description);
                }
                // Both lists are replaced in one UI-thread callback so the view receives them
                // together.
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    ArticlesDescriptions = descriptions;
                    ArticlesIDs = ids;
                }));

                // Logging happens on the continuation thread after the UI update has been queued.
                if (exOutput != null)
                {
                    string sOutput = "Method: " + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine + "Error" + Environment.NewLine;
                    FormatException(ref sOutput, exOutput);
                    Log(sOutput, Priority.Medium, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                }
        
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        
        #endregion

        #endregion

        #region Notification area


        /// <summary>
        /// Updates the notification area messages
        /// automatically uses the window dispatcher thread
        /// </summary>
        /// <param name="title">"Title" message on bold.</param>
        /// <param name="message">"Description" message when Read More is clicked.</param>
        /// <param name="fontSize">Font Size applied to title and description.</param>
        /// <param name="color">Font color applied to Title.</param>
        private void UpdateNotificationArea(string title, string message, int fontSize, System.Windows.Media.Color color)
        {
            // Publishes only when both the aggregator and dispatcher exist, and always through the
            // dispatcher; the title is used as both the shown text and the Read More heading.
            if (_EventAggregator != null && _Dispatcher != null)
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload()
                    {
                        ReadMoreText = message,
                        ReadMoreTextTitle = title,
                        Text = title,
                        FontSize = fontSize,
                        Color = color
                    });
                }));

            }
        }

        /// <summary>
        /// Write a message in the notification area
        /// </summary>
        /// <param name="title">Title shown in the notification area.</param>
        /// <param name="message">Description shown when Read More is clicked.</param>
        private void UpdateNotificationArea(string title, string message)
        {
            // Publishes on the calling thread with no dispatcher and no font size or color set;
            // with no aggregator the message is dropped.
            if (_EventAggregator != null)
            {
                _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload()
                {
                    ReadMoreText = message,
                    ReadMoreTextTitle = title,
                    Text = title,
                });
            }
        }

        #endregion
    }
}
