/*
 * Holds the shipping screen's bindable state for WPF. Each flag, list and text property stores a
 * backing field and raises a change notification under its own name. The sender and recipient ID,
 * company and contact setters also trigger lookups: they call LoadAddress when a new non-empty
 * value arrives and no shipment or template is loading. Assigning Shipment does several things. It
 * moves the PropertyChanged subscription to the new shipment, fills in missing parts, rebuilds the
 * service and special-service lists and restores the matching service. From then on,
 * _Shipment_PropertyChanged turns the shipment's own notifications into service, payment, address
 * and total recalculations. ProcessingMethod sets the group, RalriNia, payment and
 * instruction-length flags, then refreshes the ship buttons and the delivery instructions.
 */
namespace PELVAVIO.Shipping.GUI.ViewModels
{
    using PriraVik.BusinessObjects;
    using PriraVik.BusinessObjects.Enums;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Configuration;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Services.PELVAVIO;
    using GUI.Models;
    using GUI.Views;
    using Microsoft.Practices.Prism.Events;
    using Resources = PriraVik.Languages.Resources.Resources;
    using PELVAVIOAddressTypes = PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes;
    using BusinessObjects;
    using BusinessObjects.Enums;
    using BusinessObjects.Events;
    using BusinessObjects.Models;
    using BusinessObjects.Providers;
    using BusinessObjects.Services;
    using Unity;
    using Models;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Timers;
    using ServiceAvailability.Models;
    using DataProvider;
    using System.Reflection;
    using System.Drawing.Imaging;
    using AddressBookItem = PriraVik.BusinessObjects.AddressBookItem;
    using EnumListItem = PELVAVIO.Shipping.GUI.Models.EnumListItem;

    public partial class MainViewModel : ViewModelBase, IMainViewModel
    {
        #region WPF Element Bindings
        public bool EnablePackageTemplate
        {
            get
            {
                return _EnablePackageTemplate;
            }
            set
            {
                _EnablePackageTemplate = value;
                // The name passed to OnPropertyChanged must match the property name exactly,
                // because bindings look the change up by that name. The setters in this file
                // notify even when the new value equals the old one.
                base.OnPropertyChanged("EnablePackageTemplate");
            }
        }

        public bool EnablePrintAllButton
        {
            get
            {
                return _EnablePrintAllButton;
            }
            set
            {
                _EnablePrintAllButton = value;
                base.OnPropertyChanged("EnablePrintAllButton");
            }
        }

        public bool EnablePrintSomeButton
        {
            get
            {
                return _EnablePrintSomeButton;
            }
            set
            {
                _EnablePrintSomeButton = value;
                base.OnPropertyChanged("EnablePrintSomeButton");
            }
        }

        public bool EnableSaveButton
        {
            get
            {
                return _EnableSaveButton;
            }
            set
            {
                _EnableSaveButton = value;
                base.OnPropertyChanged("EnableSaveButton");
            }
        }

        /// <summary>
        /// Print-some and save stay off whenever a group, RalriNia or return shipment is active,
        /// whatever "enable" says. Print-all always follows "enable". If Shipment, its
        /// GroupShipment or its SpecialServices is null, the print-some and save flags keep their
        /// previous values.
        /// </summary>
        private void EnableDisableShipButtons(bool enable)
        {
            EnablePrintAllButton = enable;
            if (Shipment != null && Shipment.GroupShipment != null && Shipment.SpecialServices != null)
            {
                // Example: with GroupShipment.Enabled false, RalriNia off and ReturnShipment
                // enabled, a call with true sets print-all to true but leaves print-some and save
                // false.
                if ((Shipment.GroupShipment.Enabled || Shipment.GroupShipment.RalriNia.Enabled) || Shipment.SpecialServices.ReturnShipment.Enabled)
                {
                    EnablePrintSomeButton = false;
                    EnableSaveButton = false;
                }
                else
                {
                    EnablePrintSomeButton = enable;
                    EnableSaveButton = enable;
                }
            }
        }

        public bool DisplayLabels
        {
            get
            {
                return _DisplayLabels;
            }
            set
            {
                _DisplayLabels = value;
                base.OnPropertyChanged("DisplayLabels");
            }
        }

        public List<PELVAVIOServiceType> ServiceTypes
        {
            get
            {
                return _ServiceTypes;
            }
            set
            {
                // The current service is captured before the list is replaced, so the selection
                // can be pointed at the entry with the same UniqueID in the new list.
                PELVAVIOServiceType svc = null;
                if (Shipment != null && Shipment.Service != null)
                    svc = Shipment.Service;
                _ServiceTypes = value;
                base.OnPropertyChanged("ServiceTypes");
                if (svc != null && value != null && value.Count > 0)
                {
                    // FirstOrDefault yields null when no new entry shares the UniqueID, which
                    // clears the shipment's service. A null or empty new list skips this step and
                    // leaves the old service object in place.
                    Shipment.Service = value.FirstOrDefault(k => k.UniqueID == svc.UniqueID);
                }
            }
        }

        public List<EnumListItem> PaymentTypes
        {
            get
            {
                return _PaymentTypes;
            }
            set
            {
                _PaymentTypes = value;
                base.OnPropertyChanged("PaymentTypes");
            }
        }

        public List<LithiumBatteryCategories> LithiumBatteryTypes
        {
            get
            {
                return _LithiumBatteryTypes;
            }
            set
            {
                _LithiumBatteryTypes = value;
                base.OnPropertyChanged("LithiumBatteryTypes");
            }
        }

        public List<EnumListItem> CustomsControlled
        {
            get
            {
                return _CustomsControlled;
            }
            set
            {
                _CustomsControlled = value;
                base.OnPropertyChanged("CustomsControlled");
            }
        }

        public List<EnumListItem> DocumentOrCommodity
        {
            get
            {
                return _DocumentOrCommodity;
            }
            set
            {
                _DocumentOrCommodity = value;
                base.OnPropertyChanged("DocumentOrCommodity");
            }
        }

        public bool DisplayWatermark
        {
            get
            {
                return _DisplayWatermark;
            }
            set
            {
                _DisplayWatermark = value;
                base.OnPropertyChanged("DisplayWatermark");
            }
        }

        public string RecipientID
        {
            get
            {
                return _RecipientID;
            }
            set
            {
                // The comparison with the current RecipientID means setting the same ID again does
                // no lookup. While _LoadingShipment is set, the ID is stored without a lookup.
                // LoadAddress runs before the backing field changes, so during the lookup
                // RecipientID still returns the old value.
                if (!String.IsNullOrEmpty(value) && RecipientID != value && (!_LoadingShipment))
                {
                    // The third argument names the field the value is matched on; across these
                    // setters it is ID, COMPANY or CONTACT.
                    LoadAddress(value, PELVAVIOAddressTypes.Recipient, "ID");
                }
                _RecipientID = value;
                base.OnPropertyChanged("RecipientID");
            }
        }

        public string RecipientCompany
        {
            get
            {
                return _RecipientCompany;
            }
            set
            {
                // Template loading also suppresses the lookup here, unlike the ID setters, which
                // check only _LoadingShipment.
                if (!String.IsNullOrEmpty(value) && RecipientCompany != value && (!_LoadingShipment) && !LoadingTemplate)
                {
                    //If the recipient contact has a value, the company must have been selected from the drop down
                    //in which case we don't need to requery the database.
                    if (RecipientContact == "" && RecipientID == "") LoadAddress(value, PELVAVIOAddressTypes.Recipient, "COMPANY");
                    else Shipment.Recipient.CompanyName = value;
                }
                _RecipientCompany = value;
                base.OnPropertyChanged("RecipientCompany");
            }
        }

        public string RecipientCompany2
        {
            get
            {
                return _RecipientCompany2;
            }
            set
            {
                if (!String.IsNullOrEmpty(value) && RecipientCompany2 != value && (!_LoadingShipment) && !LoadingTemplate)
                {
                    // Unlike RecipientCompany, this setter runs a company lookup regardless of
                    // what the second contact or ID fields hold.
                    LoadAddress(value, PELVAVIOAddressTypes.Recipient, "COMPANY");
                }
                _RecipientCompany2 = value;

                base.OnPropertyChanged("RecipientCompany2");
            }
        }

        public string RecipientContact
        {
            get
            {
                return _RecipientContact;
            }
            set
            {
                if (!String.IsNullOrEmpty(value) && RecipientContact != value && (!_LoadingShipment) && !LoadingTemplate)
                {
                    // Mirrors the company setter: a contact lookup runs only when company and ID
                    // both equal the empty string; otherwise the typed contact is written straight
                    // into Shipment.Recipient.
                    if (RecipientCompany == "" && RecipientID == "") LoadAddress(value, PELVAVIOAddressTypes.Recipient, "CONTACT");
                    else Shipment.Recipient.ContactName = value;
                }
                _RecipientContact = value;
                base.OnPropertyChanged("RecipientContact");
            }
        }

        public string RecipientContact2
        {
            get
            {
                return _RecipientContact2;
            }
            set
            {
                // Here the emptiness tests on company and ID sit in the outer condition, so when
                // either is filled nothing is written to the shipment either, only to the backing
                // field.
                if (!String.IsNullOrEmpty(value) && RecipientContact2 != value && (!_LoadingShipment) && RecipientCompany2 == "" && RecipientID2 == "" && !LoadingTemplate)
                {
                    LoadAddress(value, PELVAVIOAddressTypes.Recipient, "CONTACT");
                }
                _RecipientContact2 = value;
                base.OnPropertyChanged("RecipientContact2");
            }
        }

        public string RecipientID2
        {
            get
            {
                return _RecipientID2;
            }
            set
            {
                if (!String.IsNullOrEmpty(value) && RecipientID2 != value && (!_LoadingShipment))
                {
                    // The lookup is skipped when the ID already appears in the group's
                    // ReceiverList, so picking an existing group receiver does not query again.
                    // Shipment and its GroupShipment must be non-null when a new non-empty ID
                    // arrives.
                    if(Shipment.GroupShipment.ReceiverList.Count(k => k.ID == value) == 0) LoadAddress(value, PELVAVIOAddressTypes.Recipient, "ID");
                }
                _RecipientID2 = value;
                base.OnPropertyChanged("RecipientID2");
            }
        }

        public string SenderID
        {
            get
            {
                return _SenderID;
            }
            set
            {
                if (!String.IsNullOrEmpty(value) && SenderID != value && (!_LoadingShipment))
                {
                    LoadAddress(value, PELVAVIOAddressTypes.Sender, "ID");
                }
                _SenderID = value;
                base.OnPropertyChanged("SenderID");
            }
        }

        public string SenderCompany
        {
            get
            {
                return _SenderCompany;
            }
            set
            {
                if (!String.IsNullOrEmpty(value) && SenderCompany != value && (!_LoadingShipment) && !LoadingTemplate)
                {
                    // Unlike the recipient setters, the sender setters run the lookup and then
                    // write the typed value into Shipment.Sender. The typed company is therefore
                    // the last value assigned to CompanyName in this setter.
                    LoadAddress(value, PELVAVIOAddressTypes.Sender, "COMPANY");
                    Shipment.Sender.CompanyName = value;
                }
                _SenderCompany = value;
                base.OnPropertyChanged("SenderCompany");
            }
        }

        public string SenderContact
        {
            get
            {
                return _SenderContact;
            }
            set
            {
                if (!String.IsNullOrEmpty(value) && SenderContact != value && (!_LoadingShipment) && !LoadingTemplate)
                {
                    LoadAddress(value, PELVAVIOAddressTypes.Sender, "CONTACT");
                    // As with the company, the typed contact is assigned after the lookup, so it
                    // is the last value written to ContactName here.
                    Shipment.Sender.ContactName = value;
                }
                _SenderContact = value;
                base.OnPropertyChanged("SenderContact");
            }
        }
        #endregion

        #region Displayed Collections
        public ShipScreenFocus ShipScreenFocusManager
        {
            get
            {
                return _ShipScreenFocusManager;
            }
            set
            {
                _ShipScreenFocusManager = value;
                base.OnPropertyChanged("ShipScreenFocusManager");
            }
        }

        public ObservableCollection<AddressBookItem> AddressBook
        {
            get
            {
                return _AddressBook;
            }
            set
            {
                _AddressBook = value;
                base.OnPropertyChanged("AddressBook");
            }
        }

        public ObservableCollection<PELVAVIOBoxItem> BoxList
        {
            get
            {
                return _BoxList;
            }
            set
            {
                _BoxList = value;
                base.OnPropertyChanged("BoxList");
            }
        }

        public bool ShowDimensionsCodeFirst
        {
            get
            {
                return _ShowDimensionsCodeFirst;
            }
            set
            {
                _ShowDimensionsCodeFirst = value;
                base.OnPropertyChanged("ShowDimensionsCodeFirst");
            }
        }

        public ObservableCollection<string> SenderIDs
        {
            get
            {
                return _SenderIDs;
            }
            set
            {
                _SenderIDs = value;
                base.OnPropertyChanged("SenderIDs");
            }
        }

        public ObservableCollection<string> SenderCompanies
        {
            get
            {
                return _SenderCompanies;
            }
            set
            {
                _SenderCompanies = value;
                base.OnPropertyChanged("SenderCompanies");
            }
        }

        public ObservableCollection<string> SenderContacts
        {
            get
            {
                return _SenderContacts;
            }
            set
            {
                _SenderContacts = value;
                base.OnPropertyChanged("SenderContacts");
            }
        }

        public string DeliveryInstructionsCaption
        {
            get
            {
                return _DeliveryInstructionsCaption;
            }
            set
            {
                _DeliveryInstructionsCaption = value;
                base.OnPropertyChanged("DeliveryInstructionsCaption");
            }
        }

        public string RequiredSpecialInstructions
        {
            get
            {
                return _RequiredSpecialInstructions;
            }
            set
            {
                _RequiredSpecialInstructions = value;
                base.OnPropertyChanged("RequiredSpecialInstructions");
            }
        }

        public bool DeliveryInstructionsVisible
        {
            get
            {
                return _DeliveryInstructionsVisible;
            }
            set
            {
                _DeliveryInstructionsVisible = value;
                base.OnPropertyChanged("DeliveryInstructionsVisible");
            }
        }

        public ObservableCollection<string> RecipientIDs
        {
            get
            {
                return _RecipientIDs;
            }
            set
            {
                _RecipientIDs = value;
                base.OnPropertyChanged("RecipientIDs");
            }
        }

        public ObservableCollection<string> RecipientCompanies
        {
            get
            {
                return _RecipientCompanies;
            }
            set
            {
                _RecipientCompanies = value;
                base.OnPropertyChanged("RecipientCompanies");
            }
        }

        public ObservableCollection<string> RecipientContacts
        {
            get
            {
                return _RecipientContacts;
            }
            set
            {
                _RecipientContacts = value;
                base.OnPropertyChanged("RecipientContacts");
            }
        }
        #endregion

        #region Command Handling
        public ICommand RebindSpecialServicesTextCommand
        {
            get
            {
                if (_RebindSpecialServicesTextCommand == null)
                {
                    // The command is created on first read and cached. Its can-execute predicate
                    // always returns true, so the view can rebuild the delivery-instruction text
                    // whenever it invokes the command.
                    _RebindSpecialServicesTextCommand = new RelayCommand(param => SetDeliveryInstructions(), param => true);
                }
                return _RebindSpecialServicesTextCommand;
            }
        }

        private void SetDeliveryInstructions()
        {
			// The caption is reset from the resource string on every call before its number is
			// swapped at the end, so repeated calls start from the same text each time.
			DeliveryInstructionsCaption = Resources.DeliveryInstructions;
            RequiredSpecialInstructions = _ShipmentValidation.FormatSpecialInstructions(PELVAVIOShipment);
            // The required text is dropped unless dry ice, hazardous materials or COD applies, so
            // in all other cases the whole limit is left for the user's instructions.
            if (!DisplayDryIce && !HazMatVisible && !PELVAVIOShipment.SpecialServices.COD.Enabled)  RequiredSpecialInstructions = "";
			// Any copy of the required text is stripped from the user's delivery instructions so
			// it is not held twice. An empty string is skipped because String.Replace rejects an
			// empty oldValue.
			if (RequiredSpecialInstructions != "") Shipment.DeliveryInstructions = Shipment.DeliveryInstructions.Replace(RequiredSpecialInstructions, "");
            // Example: with a limit of 60 and 45 characters of required text, 15 remain and the
            // field stays visible. With 60 or more required characters, remainingSpace is 0 or
            // less and the field is hidden.
            int remainingSpace = DeliveryInstructionsMaxLength - RequiredSpecialInstructions.Length;
            if (remainingSpace < 1)
            {
                DeliveryInstructionsVisible = false;
            }
            else
            {
                DeliveryInstructionsVisible = true;
            }
            // The caption text is assumed to contain the limit as a literal number. It is swapped
            // to match the RalriNia limit of 200 or the normal limit of 60 set by ProcessingMethod.
            if (ProcessingMethod == ProcessingMethod.RalriNia) DeliveryInstructionsCaption = DeliveryInstructionsCaption.Replace("60","200");
            else DeliveryInstructionsCaption = DeliveryInstructionsCaption.Replace("200","60");
		}

        public bool DisplayInsurance
        {
            get
            {
                return _DisplayInsurance;
            }
            set
            {
                _DisplayInsurance = value;
                base.OnPropertyChanged("DisplayInsurance");
            }
        }

        public Models.Shipment Shipment
        {
            get
            {
                return _Shipment;
            }
            set
            {
                // The handler is detached from the outgoing shipment first and attached to the new
                // one only at the end, so the defaults and service assignments made below do not
                // run through _Shipment_PropertyChanged.
                if (_Shipment != null) _Shipment.PropertyChanged -= _Shipment_PropertyChanged;
                ServiceAvailability.Models.AvailabilityRequest availabilityRequest = null;
                PELVAVIOServiceType matchedService = null;
                if (value != null)
                {
                    // Missing recipient, sender and special-services parts are created before
                    // anything reads them, so the rest of the setter and the bindings can
                    // dereference them.
                    if (value.Recipient == null) value.Recipient = new PELVAVIO.Shipping.BusinessObjects.Address(PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes.Receiver);
                    if (value.Sender == null) value.Sender = new PELVAVIO.Shipping.BusinessObjects.Address(PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes.Sender);
                    if (value.SpecialServices == null) value.SpecialServices = new Models.SpecialServices();
                    // For a sender with the ExpressDomesticGL account type, the recipient country
                    // is forced to GB before services are looked up.
                    if (value.Sender.AccountType == PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType.ExpressDomesticGL)
                    {
                        value.Recipient.Country = "GB";
                    }
                    availabilityRequest = value.AvailabilityRequest;
                    // This first lookup only finds the counterpart of the shipment's current
                    // service. The match requires the same description, service code and product
                    // code, not the same object.
                    List<PELVAVIOServiceType> availableServices = PopulateServiceTypes(value.AvailabilityRequest);
                    if (availableServices != null)
                    {
                        matchedService = availableServices.FirstOrDefault(l => l.Description == value.Service.Description && l.ServiceCode == value.Service.ServiceCode && l.ProductCode == value.Service.ProductCode);
                        if (matchedService != null) value.Service = matchedService;
                    }
                }
                _Shipment = value;
                base.OnPropertyChanged("Shipment");
                // Both lists are rebuilt again once _Shipment holds the new value and the change
                // has been announced. For a null value, both receive a null request.
                PopulateServiceTypes(availabilityRequest);
                PopulateSpecialServices(availabilityRequest);
                // The matched service is assigned again after the rebuild and its notification
                // fired explicitly, so the binding receives the service object from the current
                // list.
                if (matchedService != null && _Shipment != null)
                {
                    _Shipment.Service = matchedService;
                    _Shipment.FireServicePropertyNotification();
                }
                if (value != null) _Shipment.PropertyChanged += _Shipment_PropertyChanged;
            }
        }
        
		public ICommand DeleteGroupReceiverItemCommand
		{
			get
			{
				if (_DeleteGroupReceiverItemCommand == null)
					_DeleteGroupReceiverItemCommand = new RelayCommand(param =>
				{
					// Only an Address parameter acts; null or any other type makes the command do
					// nothing. Setting the second-recipient fields to empty strings runs no
					// lookup, because those setters query only for non-empty values.
					if (param != null && param is PELVAVIO.Shipping.BusinessObjects.Address)
					{
						RecipientID2 = "";
						RecipientCompany2 = "";
						Shipment.Recipient = new PELVAVIO.Shipping.BusinessObjects.Address();
						PELVAVIO.Shipping.BusinessObjects.Address address = (PELVAVIO.Shipping.BusinessObjects.Address)param;
						DeleteGroupReceiver(address);
					}
				},
				param => true);
				return _DeleteGroupReceiverItemCommand;
			}
		}

		private void DeleteGroupReceiver(PELVAVIO.Shipping.BusinessObjects.Address a)
		{
			try
            {
                // indx tracks k's position because PaymentTypeList runs parallel to ReceiverList,
                // and the same index is removed from both.
                int indx = 0;
                foreach(PELVAVIO.Shipping.BusinessObjects.Address k in Shipment.GroupShipment.ReceiverList)
                {
                    if (k.ID == a.ID)
                    {
                        // Removing inside the foreach is followed at once by break, so the loop
                        // never advances over the changed list. Only the first receiver with a
                        // matching ID is removed.
                        Shipment.GroupShipment.ReceiverList.RemoveAt(indx);
                        if (Shipment.PaymentType == PELVAVIO.Shipping.BusinessObjects.Enums.PaymentTypes.RECIEVER)
						{
							// The payment entry is removed only for receiver payment, and only if
							// the list is long enough: removing index 2 needs at least 3 entries.
							if (Shipment.GroupShipment.PaymentTypeList.Count >= (indx+1)) Shipment.GroupShipment.PaymentTypeList.RemoveAt(indx);
						}
                        break;
                    }
                    indx++;
                }
                // Once the last receiver is gone, the service types are rebuilt with a null
                // request.
                if (Shipment.GroupShipment.ReceiverList.Count == 0) PopulateServiceTypes(null);
            }
			catch (Exception ex)
            {
                // Failures are logged under the method name at Information level and shown to the
                // user; they are not rethrown.
                string mName = MethodBase.GetCurrentMethod().Name;
                _Logger.Log(mName + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Information);
                _Commands.DisplayMessage(Resources.Error, ex.Message);
            }
        }

		public bool IsRecieverPaymentType
		{
			// Set from the shipment's payment-type notifications in _Shipment_PropertyChanged,
			// never from a direct user choice in this file.
			get => _IsRecieverPaymentType;
			set { _IsRecieverPaymentType = value; base.OnPropertyChanged("IsRecieverPaymentType"); }
		}
		#endregion

		private void CountryDataLoaded(CountryDataLoadResult loadResult)
        {
            // Builds a diagnostic report for a message box. The codes are joined with commas, for
            // example "Country Codes: GB,DE", followed by the load result and then either "No
            // Errors" or the exception message.
            string str = "Country Codes: " + string.Join(",", loadResult.CountryCodes);
            str += Environment.NewLine + loadResult.LoadCountryDataResult.ToString();
            if (loadResult.LoadCountryDataException == null)
            {
                str += Environment.NewLine + "No Errors";
            }
            else
            {
                str += Environment.NewLine + loadResult.LoadCountryDataException.Message;
            }
            Commands.DisplayMessage("Loaded Country Data", str);
        }

        private void _Shipment_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Dispatches on the shipment's property names; any name not listed here is ignored.
            switch(e.PropertyName)
            {
                case "SA_Address":
                    // An address change rebuilds the service list with a null request.
                    PopulateServiceTypes(null);
                    break;
                case "SA_PaymentType":
                    // Receiver payment only counts as such outside RalriNia. RalriNia forces receiver
                    // payment in ProcessingMethod, and this flag then stays false.
                    if (Shipment.PaymentType == PELVAVIO.Shipping.BusinessObjects.Enums.PaymentTypes.RECIEVER && !Shipment.GroupShipment.RalriNia.Enabled) IsRecieverPaymentType = true;
					else IsRecieverPaymentType = false;
                    break;
                case "SA_ServiceType":
                    if(Shipment != null && Shipment.SpecialServices != null)
                    {
                        // The current special services are cloned before the allowed list is
                        // rebuilt. The shipment's object is then replaced by a new one built from
                        // the clone, and DisableNotAllowedOptions is applied to it with the fresh
                        // AllowedSpecialServices.
                        PELVAVIO.Shipping.BusinessObjects.SpecialServices oldSpecServices = Shipment.SpecialServices.CloneObject();
                        PopulateSpecialServices(null);
                        Shipment.SpecialServices = null;
                        Shipment.SpecialServices = new Models.SpecialServices(oldSpecServices);
                        Shipment.SpecialServices.DisableNotAllowedOptions(AllowedSpecialServices);
                        Shipment.ToggleScrollSpecialServiceToTop();
                    }
                    else
                    {
                        PopulateSpecialServices(null);
                    }
                    break;
                case "SA_Sender":
                    if (_Shipment.Sender != null && !String.IsNullOrEmpty(_Shipment.Sender.ID))
                    {
                        // The backing field is written directly rather than through SenderID, so
                        // no LoadAddress lookup runs for an ID that came from the shipment itself.
                        // The notification still updates the bound field, and an empty ID leaves
                        // the displayed one unchanged.
                        _SenderID = _Shipment.Sender.ID;
                        base.OnPropertyChanged("SenderID");
                    }
                    break;
                case "SA_Recipient":
                    if (_Shipment.Recipient != null && !String.IsNullOrEmpty(_Shipment.Recipient.ID))
                    {
                        // Same pattern as the sender case: the ID is shown without triggering the
                        // recipient lookup in the RecipientID setter.
                        _RecipientID = _Shipment.Recipient.ID;
                        base.OnPropertyChanged("RecipientID");
                    }
                    break;
                case "TotalWeight":
                case "TotalVolume":
                    // A weight or volume change recomputes all shipment totals.
                    CalcShipmentTotals("ALL");
                break;
                case "Shipment":
                    // A whole-shipment change recomputes the invoice subtotal and re-enables the
                    // ship buttons, still subject to the group, RalriNia and return-shipment
                    // rules.
                    CalcCommericialInvoiceTotals();
                    EnableDisableShipButtons(true);
                    break;
            }
        }

        private void CalcCommericialInvoiceTotals()
        {
            // The totals cover the saved packages plus the package being edited, which counts only
            // once it has a weight or volume. Clones are collected, not the live package objects.
            List<GUIPackage> packages = new List<GUIPackage>();
            if(Shipment.Packages != null && Shipment.Packages.Count > 0)
            {
                foreach(GUIPackage guiP in Shipment.Packages)
                {
                    packages.Add(guiP.CloneObject());
                }
            }
            if(NewPackage != null && (NewPackage.TotalVolume.HasValue || NewPackage.TotalWeight.HasValue))
            {
                packages.Add(NewPackage.CloneObject());
            }
            decimal nivalue = 0;
            if(Shipment.CommercialInvoice != null && packages.Count > 0)
            {
                foreach(GUIPackage p in packages)
                {
                    foreach(PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle pp in p.Articles)
                    {
                        // Example: articles of 3 × 10.00 and 2 × 5.00 sum to 40.00, and a discount
                        // of 5.00 then leaves 35.00.
                        nivalue += (pp.ItemValue.Amount * pp.Quantity);
                    }
                }
            }
            if (Shipment.CommercialInvoice.Discount.Amount > 0) nivalue -= Shipment.CommercialInvoice.Discount.Amount;
            // The subtotal is written only when the result is positive. A discount equal to or
            // above the article value, or no articles at all, leaves the previous subtotal in
            // place.
            if (nivalue > 0) Shipment.CommercialInvoice.InvoiceSubtotal.Amount = nivalue;
        }

		public bool AllowSenderEdit { get => _AllowSenderEdit; set { _AllowSenderEdit = value; base.OnPropertyChanged("AllowSenderEdit"); } }

		public bool RalriNiaEnabled { get => _RalriNiaEnabled; set { _RalriNiaEnabled = value; base.OnPropertyChanged("RalriNiaEnabled"); } }

        public ObservableCollection<ProcessingMethod> ProcessingMethods { get => _ProcessingMethods; set { _ProcessingMethods = value; base.OnPropertyChanged("ProcessingMethods"); } }

        public ProcessingMethod ProcessingMethod
        {
			get => _ProcessingMethod;
			set
            {
                // The field is stored before the flags are derived, so SetDeliveryInstructions,
                // called below, reads the new method when it swaps the caption number.
                _ProcessingMethod = value;
                // Hospital and RalriNia are both group shipments. RalriNia additionally forces
                // receiver payment with no account number, locks the payment type, and allows 200
                // characters of instructions. Every other method allows 60. Shipment and its
                // GroupShipment must be non-null before this is set.
                if (_ProcessingMethod == ProcessingMethod.Hospital || _ProcessingMethod == ProcessingMethod.RalriNia)
                {
                    Shipment.GroupShipment.Enabled = true;
                    if (_ProcessingMethod == ProcessingMethod.RalriNia)
                    {
                        Shipment.GroupShipment.RalriNia.Enabled = true;
                        Shipment.PaymentType = PELVAVIO.Shipping.BusinessObjects.Enums.PaymentTypes.RECIEVER;
                        Shipment.AccountNumber = "";
                        EnablePaymentType = false;
                        DeliveryInstructionsMaxLength = 200;
                    }
                    else
                    {
                        Shipment.GroupShipment.RalriNia.Enabled = false;
                        EnablePaymentType = true;
                        DeliveryInstructionsMaxLength = 60;
                    }
                }
                else
                {
                    Shipment.GroupShipment.Enabled = false;
                    Shipment.GroupShipment.RalriNia.Enabled = false;
                    EnablePaymentType = true;
                    DeliveryInstructionsMaxLength = 60;
                }
                // The buttons and the instruction field are refreshed after the flags change,
                // because both read the group and RalriNia state and the new length limit.
                EnableDisableShipButtons(true);
                SetDeliveryInstructions();

                base.OnPropertyChanged("ProcessingMethod");
            }
        }

        /// <summary>
        /// Cleared by ProcessingMethod for RalriNia, so the forced receiver payment stays locked;
        /// set again for every other method.
        /// </summary>
        public bool EnablePaymentType { get => _EnablePaymentType; set { _EnablePaymentType = value; base.OnPropertyChanged("EnablePaymentType"); } }

		public int DeliveryInstructionsMaxLength
		{
			// Set to 200 or 60 by ProcessingMethod; SetDeliveryInstructions subtracts the required
			// text from it to decide whether the field is shown.
			get => _DeliveryInstructionsMaxLength;
			set { _DeliveryInstructionsMaxLength = value; base.OnPropertyChanged("DeliveryInstructionsMaxLength"); }
		}

		public bool EnableACSDocument
		{
			get => _EnableACSDocument;
			set { _EnableACSDocument = value; base.OnPropertyChanged("EnableACSDocument"); }
		}

        #region Private Methods
        private void CheckCustomsControlled()
        {
            // Customs control depends on the sender country and on one receiving country. For an
            // enabled group with receivers, that is the first group receiver's country rather than
            // the single recipient's.
            string sender = Shipment.Sender.Country;
            string rec = Shipment.Recipient.Country;
            if (Shipment.GroupShipment.Enabled && Shipment.GroupShipment.ReceiverList.Count > 0) rec = Shipment.GroupShipment.ReceiverList[0].Country;
            // If either country is empty, the checkbox and the flag are left unchanged.
            if (string.IsNullOrEmpty(sender) || string.IsNullOrEmpty(rec)) return;
            bool sendEU = _EUCountries.Countries.Count(k => k.Code == sender) > 0;
            bool recEU = _EUCountries.Countries.Count(k => k.Code == rec) > 0;
            // Example: GB to GB counts as same-country, so the box is enabled and the flag
            // cleared. A sender in the EU list shipping to a country missing from it sets the flag
            // and locks the checkbox.
            if ((sendEU && recEU) || (sender==rec))
            {
                EnableCustomsControlledCheckbox = true;
                Shipment.CustomsControlled = false;
            }
            else
            {
                Shipment.CustomsControlled = true;
                EnableCustomsControlledCheckbox = false;
            }
        }
        #endregion
    }
}
