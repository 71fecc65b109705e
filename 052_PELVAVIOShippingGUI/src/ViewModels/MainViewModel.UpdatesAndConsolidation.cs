/*
 * Handles the shipping screen's reactions to popup and integration events, opens the address and
 * history popups, and decides whether a shipment is merged into an existing stored one. Most
 * update handlers act only when the payload's ShippingViewUniqueID equals this screen's
 * UniqueShippingID, so one open screen's popup cannot change another screen's Shipment. Popups are
 * resolved from the container, tagged with that same ID and opened by publishing OpenPopupWindow,
 * which is how their later update events find their way back here. CheckConsolidation asks the
 * shipping provider for candidate shipments, may ask the user to confirm, and returns either the
 * stored shipment with fields from the input copied onto it, or the input unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Documents;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.Models;
using System.Threading.Tasks;

using AddressBookItem = PriraVik.BusinessObjects.AddressBookItem;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
	public partial class MainViewModel : ViewModelBase, IDisposable, IMainViewModel, IBatchHelper
	{
		#region IMainViewModel implementation

		/// <summary>
		/// Removes each handler from the event aggregator so that no event can still run it against
		/// this instance once the screen is disposed.
		/// </summary>
		public void Dispose()
		{
			_EventAggregator.GetEvent<UpdateAddressEvent>().Unsubscribe(UpdateAddress);
			_EventAggregator.GetEvent<UpdateCODEvent>().Unsubscribe(UpdateCOD);
			_EventAggregator.GetEvent<UpdateDryIceEvent>().Unsubscribe(UpdateDryIce);
			_EventAggregator.GetEvent<UpdateLithiumBatteryEvent>().Unsubscribe(UpdateLithiumBattery);
			_EventAggregator.GetEvent<UpdateInsuranceEvent>().Unsubscribe(UpdateInsurance);
			_EventAggregator.GetEvent<PELVAVIOAddressesReloadCompleted>().Unsubscribe(LoadDatabase_AddressBooks);
			_EventAggregator.GetEvent<DatabaseUpdateEvent>().Unsubscribe(ReloadDatabases);
			_EventAggregator.GetEvent<PELVAVIOAddressesSendAddressToScreen>().Unsubscribe(SetAddress);
			_EventAggregator.GetEvent<UpdatePackageCommodityEvent>().Unsubscribe(UpdatePackageCommodities);
			_EventAggregator.GetEvent<ConsignmentNumberUpdateEvent>().Unsubscribe(LoadConsignmentNumbers);
			_EventAggregator.GetEvent<UpdateCIEvent>().Unsubscribe(UpdateCI);
			_EventAggregator.GetEvent<UpdateReturnsEvent>().Unsubscribe(UpdateReturns);
			_EventAggregator.GetEvent<UserProfileReloadProfile>().Unsubscribe(UpdateProfile);
			_EventAggregator.GetEvent<ApplyUserProfile>().Unsubscribe(ApplyProfile);
			_EventAggregator.GetEvent<ServiceTypesUpdated>().Unsubscribe(ServiceTypesListChange);
			_EventAggregator.GetEvent<ClearShippingScreenEvent>().Unsubscribe(ClearScreenEvent);
			_EventAggregator.GetEvent<UpdateArticleIDsEvent>().Unsubscribe(LoadArticleIDs);

			//register events not run by unique view models, in dispose to keep consistancy

			_EventAggregator.GetEvent<UpdateCIEvent>().Unsubscribe(UpdateCI);
			_EventAggregator.GetEvent<UpdateReturnsEvent>().Unsubscribe(UpdateReturns);
			_EventAggregator.GetEvent<TransacationSentReceivedEvent>().Unsubscribe(HandleDebugLogging);

			// The handlers in this block are removed only when this instance is not a popup.
			if (!IsPopup)
			{
				_EventAggregator.GetEvent<UpdateShipmentEvent>().Unsubscribe(UpdateShipment);
				_EventAggregator.GetEvent<ShipFromHistoryEvent>().Unsubscribe(ShipFromHistory);
				_EventAggregator.GetEvent<TemplateShipEvent>().Unsubscribe(ShipTemplate);
				_EventAggregator.GetEvent<IntegrationWizardObjectLoadedEvent>().Unsubscribe(LoadIntegrationWizardObject);
				_EventAggregator.GetEvent<PELVAVIOBatchPrintFromHold>().Unsubscribe(BatchPrintFromHold);
				_EventAggregator.GetEvent<PELVAVIOEditFailedBatchShipment>().Unsubscribe(LoadBatchFailure);
				_EventAggregator.GetEvent<CallCloseCommandEvent>().Unsubscribe(CloseShipping);
				_EventAggregator.GetEvent<ApplyUserProfile>().Unsubscribe(ApplyProfileHistory);
			}

			//batch print events we register in each screen since we need to update this model for each screen load
			_EventAggregator.GetEvent<PELVAVIOBatchPrintFromHold>().Unsubscribe(BatchPrintFromHold);

			//clear main form event for clearing shipment object
			_EventAggregator.GetEvent<ClearMainFormEvent>().Unsubscribe(ClearMainForm);
			// Cleared only after every handler is detached, because the handlers read Shipment
			// directly.
			Shipment = null;
		}

		#endregion

		#region Prism Commands

		/// <summary>
		/// There is no UniqueShippingID filter here, so every subscribed screen takes the invoice;
		/// cloning keeps later edits to the payload's object from reaching the shipment.
		/// </summary>
		void UpdateCI(UpdateCIPayload payload)
		{
			if (payload != null) {
				Shipment.CommercialInvoice = payload.CI.CloneObject();
			}
		}

		void UpdateCOD(PELVAVIO.Shipping.GUI.Events.UpdateCODPayload payload)
		{
			// SpecialServices and COD are created on demand; only a newly created COD is marked
			// Enabled, and an existing one keeps its Enabled value.
			if (payload.ShippingViewUniqueID == UniqueShippingID) {
				if (Shipment.SpecialServices == null) Shipment.SpecialServices = new PELVAVIO.Shipping.GUI.Models.SpecialServices();
				if (Shipment.SpecialServices.COD == null) {
					Shipment.SpecialServices.COD = new PELVAVIO.Shipping.BusinessObjects.COD();
					Shipment.SpecialServices.COD.Enabled = true;
				}

				// Amount, currency and collection type are overwritten on every update, not
				// merged.
				Shipment.SpecialServices.COD.Value.Amount = payload.Amount;
				Shipment.SpecialServices.COD.Value.Currency = payload.CurrencyType;
				Shipment.SpecialServices.COD.CollectionType = payload.CollectionType;

				// When the sender or pickup country is "ES" and the recipient or delivery country
				// is "ES" or "PT", the invoice value mirrors the COD: sender "ES", recipient "PT"
				// and a COD of 150 in some currency set the invoice value to 150 in that currency.
				if ((Shipment.Sender.Country == "ES" || Shipment.Pickup.Country == "ES")
					&& (Shipment.Recipient.Country == "ES" || Shipment.Recipient.Country == "PT" ||
					Shipment.Delivery.Country == "ES" || Shipment.Delivery.Country == "PT")) {
					Shipment.InvoiceValue.Amount = payload.Amount;
					Shipment.InvoiceValue.Currency = payload.CurrencyType;
					this.OnPropertyChanged(Shipment.InvoiceValue.DisplayAmount);
				}
				// Rebinds the special services text so the screen summary shows the new COD
				// values.
				RebindSpecialServicesTextCommand.Execute(null);
			}
		}

		void UpdateReturns(UpdateReturnsPayload payload)
		{
			if (payload != null && payload.ShippingViewUniqueID == UniqueShippingID) {
				Shipment.Returns = payload.Returns.CloneObject();
				// Re-evaluates the ship buttons with the current EnablePrintAllButton value,
				// because the returns setting has changed.
				EnableDisableShipButtons(EnablePrintAllButton);
			}
		}

		void UpdateDryIce(UpdateDryIcePayload payload)
		{
			if (payload != null && payload.ShippingViewUniqueID == UniqueShippingID) {
				if (Shipment.SpecialServices == null) Shipment.SpecialServices = new PELVAVIO.Shipping.GUI.Models.SpecialServices();
				if (Shipment.SpecialServices.HazMat == null) Shipment.SpecialServices.HazMat = new PELVAVIO.Shipping.BusinessObjects.HazardousMaterials();
				// A newly created DryIce is marked Enabled; an existing one keeps its flag and
				// only gets new values.
				if (Shipment.SpecialServices.HazMat.DryIce == null) {
					Shipment.SpecialServices.HazMat.DryIce = new PELVAVIO.Shipping.BusinessObjects.DryIce();
					Shipment.SpecialServices.HazMat.DryIce.Enabled = true;
				}

				// The payload weight goes through Convert.ToDecimal before it is stored.
				Shipment.SpecialServices.HazMat.DryIce.Weight = Convert.ToDecimal(payload.Weight);
				Shipment.SpecialServices.HazMat.DryIce.UNNumber = payload.UNNumber;
			}
		}

		void UpdateLithiumBattery(LithiumPayload p)
		{
			if (p != null && p.ShippingViewUniqueID == this.UniqueShippingID) {
				if (Shipment.SpecialServices == null) Shipment.SpecialServices = new PELVAVIO.Shipping.GUI.Models.SpecialServices();
				if (Shipment.SpecialServices.HazMat == null) Shipment.SpecialServices.HazMat = new PELVAVIO.Shipping.BusinessObjects.HazardousMaterials();

				//this will always be the type for this special service
				Shipment.SpecialServices.HazMat.HazardousType = PELVAVIO.Shipping.BusinessObjects.Enums.HazardousSpecialServiceTypes.PELVAVIO_LITHIUM_BATTERY;
				// The hazardous type is always overwritten, so any hazmat type set earlier is
				// replaced by the lithium battery type.
				Shipment.SpecialServices.HazMat.LithiumBatteryType = p.Category;
			}
		}

		void UpdateInsurance(InsurancePayload p)
		{
			if (p != null && p.ShippingViewUniqueID == this.UniqueShippingID) {
				if (Shipment.SpecialServices == null) Shipment.SpecialServices = new PELVAVIO.Shipping.GUI.Models.SpecialServices();
				// Insurance follows the same pattern as COD: it is marked Enabled only when it is
				// created here, and the amount is overwritten on every update.
				if (Shipment.SpecialServices.Insurance == null) {
					Shipment.SpecialServices.Insurance = new PELVAVIO.Shipping.BusinessObjects.Insurance();
					Shipment.SpecialServices.Insurance.Enabled = true;
				}
				Shipment.SpecialServices.Insurance.Amount = p.Amount;
			}
		}
		#endregion

		#region Properties

		public bool FocusStart {
			get {
				return _FocusStart;
			}
			set {
				_FocusStart = value;
				base.OnPropertyChanged("FocusStart");
			}
		}

		/// <summary>
		/// The flow is: check the screen ID, let the integration veto the change, apply the address
		/// by type, fire the after-event with the same dictionary, then rebind accounts and recheck
		/// customs control.
		/// </summary>
		void UpdateAddress(UpdateAddressPayload payload)
		{
			if (payload.ShippingViewUniqueID == UniqueShippingID) {
				var tempDictionary = new Dictionary<string, object>();
				tempDictionary.Add("Object", payload.Address);
				tempDictionary.Add("ADDRESS_TYPE", payload.AddressType);

				// FireBeforeEvent returning false cancels the update, and in that case the
				// after-event and the rebind never run.
				bool isCanceled = !_LinkIntegration.FireBeforeEvent(tempDictionary, "PELVAVIO_BEFORE_UPDATE_ADDRESS");

				if (isCanceled == true) {
					this.Log("Set address canceled by integration", Priority.Low, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
					return;
				}
				switch (payload.AddressType) {
					case PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes.Delivery:
						// Delivery and pickup addresses are stored as clones, so later edits in
						// the popup do not change the shipment.
						Shipment.Delivery = payload.Address.CloneObject();
						Shipment.SpecialServices.EmailAlerts.Delivery = payload.EmailNotify;
						break;
					case PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes.Pickup:
						Shipment.Pickup = payload.Address.CloneObject();
						break;
					case PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes.Receiver:
						// In group mode a receiver address is added to ReceiverList instead of
						// becoming Shipment.Recipient.
						if (Shipment.GroupShipment.Enabled) {
							if (Shipment.GroupShipment.RalriNia.Enabled) {
								//default
							} else if (Shipment.PaymentType == PELVAVIO.Shipping.BusinessObjects.Enums.PaymentTypes.RECIEVER) {
								// When RalriNia is off and the receiver pays, an empty account
								// number is rejected with a message, and everything after it,
								// including the after-event, is skipped.
								if (payload.Address.AccountNumber == "") {
									_Commands.DisplayMessage(Resources.Error, Resources.RalriNiaReceiverAccountNumberRequired);
									return;
								}
							}
							// IntlShipment is recomputed from the first receiver: sender "GB" with
							// first receiver "FR" gives true, and in RalriNia mode a new "GB"
							// receiver is then rejected.
							if (Shipment.GroupShipment.ReceiverList.Count > 0) {
								if (Shipment.Sender.Country == Shipment.GroupShipment.ReceiverList[0].Country)
									Shipment.GroupShipment.IntlShipment = false;
								else
									Shipment.GroupShipment.IntlShipment = true;

								// In RalriNia mode every receiver must match the group's scope: all
								// in the sender's country, or all outside it.
								if ((Shipment.GroupShipment.RalriNia.Enabled) && ((Shipment.GroupShipment.IntlShipment == true && Shipment.Sender.Country == payload.Address.Country) ||
									(Shipment.GroupShipment.IntlShipment == false && Shipment.Sender.Country != payload.Address.Country))) {
									Message Message = new Message();
									Message.MessageContents = Resources.RalriNiaReceiversError;
									Message.Title = Resources.Error;
									_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
									return;
								}
								// A receiver with the same ID is replaced at its current index so
								// that list order is kept; otherwise the address is appended. Only
								// the first entry with a matching ID is replaced.
								PELVAVIO.Shipping.BusinessObjects.Address IntlReciver = Shipment.GroupShipment.ReceiverList.FirstOrDefault(x => x.ID == payload.Address.ID);
								if (IntlReciver != null) {
									int index = Shipment.GroupShipment.ReceiverList.IndexOf(IntlReciver);
									Shipment.GroupShipment.ReceiverList.RemoveAt(index);
									Shipment.GroupShipment.ReceiverList.Insert(index, payload.Address.CloneObject());
								} else
									Shipment.GroupShipment.ReceiverList.Add(payload.Address.CloneObject());
							} else {
								Shipment.GroupShipment.ReceiverList.Add(payload.Address.CloneObject());
							}
							// The recipient entry fields and Shipment.Recipient are blanked so the
							// next receiver can be entered, and the count shown on the screen is
							// refreshed.
							RecipientID2 = "";
							RecipientCompany2 = "";
							RecipientContact2 = "";
							Shipment.Recipient = new PELVAVIO.Shipping.BusinessObjects.Address();
							TotalGroupReceivers = Shipment.GroupShipment.ReceiverList.Count;
						} else {
							//so we don't get OnPropertyChanged triggers in HistoryMainViewModel
							_LoadingShipment = true;
							this.RecipientID = payload.Address.ID;
							Shipment.Recipient = payload.Address.CloneObject();
							RecipientCompany = payload.Address.CompanyName;
							RecipientContact = payload.Address.ContactName;
							_LoadingShipment = false;
							Shipment.SpecialServices.EmailAlerts.Recipient = payload.EmailNotify;
						}

						break;
					case PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes.Sender:
						//so we don't get OnPropertyChanged triggers in HistoryMainViewModel
						_LoadingShipment = true;
						this.SenderID = payload.Address.ID;
						Shipment.Sender = payload.Address.CloneObject();
						SenderCompany = payload.Address.CompanyName;
						SenderContact = payload.Address.ContactName;
						_LoadingShipment = false;
						Shipment.SpecialServices.EmailAlerts.Sender = payload.EmailNotify;
						break;
				}

				// Reached only when the update was neither cancelled nor rejected; the integration
				// gets the same dictionary it saw before the change.
				_LinkIntegration.FireAfterEvent(tempDictionary, "PELVAVIO_AFTER_UPDATE_ADDRESS");

				// Accounts are rebound and customs control is rechecked because the change of
				// address can alter both.
				Shipment.RebindAccounts();
				CheckCustomsControlled();
			}
		}

		public int TotalGroupReceivers {
			get {
				return _TotalGroupReceivers;
			}
			set {
				_TotalGroupReceivers = value;
				base.OnPropertyChanged("TotalGroupReceivers");
			}
		}

		#endregion

		#region ICommands

		/// <summary>
		/// Created on first access. Only a parameter of the PriraVik PELVAVIOAddressTypes enum
		/// opens the editor; any other parameter is ignored, and CanExecute is always true.
		/// </summary>
		public ICommand EditAddressCommand {
			get {
				if (_EditAddressCommand == null) {
					_EditAddressCommand = new RelayCommand(
						param => {
							if (param != null && param is PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes) {
								PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes addressType = (PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes)param;
								this.EditAddress(addressType);
							}
						},
						param => true);
				}

				return _EditAddressCommand;
			}
		}

		/// <summary>
		/// Builds the popup's address from the current Shipment instead of from the screen fields,
		/// configures what the popup may edit, and opens it; the popup reports back through
		/// UpdateAddressEvent tagged with ShipScreenUniqueID.
		/// </summary>
		private void EditAddress(PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes a, string AddressID = "", string Company = "", string Contact = "")
		{
			var viewModel = _Container.Resolve<EditAddressPopupViewModel>();
			viewModel.ShipScreenUniqueID = UniqueShippingID;
			AddressBookItem address = null;

			//force to use shipment object in case it hasn't been set yet
			switch (a) {
				case PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Delivery:
					address = Shipment.Delivery.ConvertToAddressBookItem();
					address.PELVAVIOAddressType = PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Delivery;
					// The delivery address takes the recipient's country, and below the pickup
					// address takes the sender's country, so each popup opens on the country of
					// the matching party.
					address.Address.Country = Shipment.Recipient.Country;
					viewModel.IsSenderUKNational = Shipment.Sender.AccountType == PELVAVIOAccountType.UK_National ? true : false;
					viewModel.CanEdit = true;
					viewModel.EmailNotify = Shipment.SpecialServices.EmailAlerts.Delivery;
					break;

				case PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Pickup:
					address = Shipment.Pickup.ConvertToAddressBookItem();
					address.PELVAVIOAddressType = PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Pickup;
					address.Address.Country = Shipment.Sender.Country;
					viewModel.CanEdit = true;
					break;

				case PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Recipient:
					// In group mode the editor shows the selected receiver, or a blank entry when
					// none is selected.
					if (Shipment.GroupShipment.Enabled) {
						if (SelectedGroupReceiver != null)
							address = SelectedGroupReceiver.ConvertToAddressBookItem();
						else
							address = new AddressBookItem();
					} else {
						address = Shipment.Recipient.ConvertToAddressBookItem();
					}
					if (address != null) {
						address.PELVAVIOAddressType = PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Recipient;
						// Only one override is applied, in priority order: a non-empty AddressID
						// wins, then Company, then Contact; with AddressID "" and Company "X",
						// only Company is set.
						if (AddressID != "") address.ID = AddressID;
						else if (Company != "") address.Address.Company = Company;
						else if (Contact != "") address.Address.Contact = Contact;
					}
					viewModel.IsSenderUKNational = Shipment.Sender.AccountType == PELVAVIOAccountType.UK_National ? true : false;
					viewModel.CanEdit = true;
					viewModel.EmailNotify = Shipment.SpecialServices.EmailAlerts.Recipient;
					break;

				case PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Sender:
					address = Shipment.Sender.ConvertToAddressBookItem();
					address.PELVAVIOAddressType = PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Sender;
					// Whether the sender can be edited depends on AllowSenderEdit. An address type
					// not listed in this switch leaves address null when it is passed to
					// SetAddress.
					viewModel.CanEdit = AllowSenderEdit;
					viewModel.EmailNotify = Shipment.SpecialServices.EmailAlerts.Sender;
					break;
			}
			viewModel.FromReturns = false;
			viewModel.SetAddress(address);
			_EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
		}

		/// <summary>
		/// Created on first access and routed through CloseShipping with an empty payload, the same
		/// path that CallCloseCommandEvent takes.
		/// </summary>
		public ICommand CloseCommand {
			get {
				if (_CloseCommand == null) {
					_CloseCommand = new RelayCommand(param =>
					{
						this.CloseShipping("");
					});
				}

				return _CloseCommand;
			}
		}

		public ICommand CommercialInvoiceCommand {
			get {
				if (_CommercialInvoiceCommand == null) {
					_CommercialInvoiceCommand = new RelayCommand(param =>
					{
						this.ShowCIForm();
					});
				}

				return _CommercialInvoiceCommand;
			}
		}

		/// <summary>
		/// The payload is not read. Opens the history view with CloseView set and passes it the
		/// configuration, a clone of the requested documents and the sender IDs.
		/// </summary>
		private void CloseShipping(string payload)
		{
			var historyViewModel = _Container.Resolve<ShippingHistoryViewModel>();
			historyViewModel.CloseView = true;
			historyViewModel.ConfigurationItems = this._Configuration;
			historyViewModel.RequestedDocuments = Shipment.Documents.CloneObject();
			historyViewModel.SenderIDs = this.SenderIDs;
			_EventAggregator.GetEvent<OpenPopupWindow>().Publish(historyViewModel);
		}

		#endregion

		public bool Consolidate {
			get {
				return _Consolidate;
			}
			set {
				_Consolidate = value;
				base.OnPropertyChanged("Consolidate");
			}
		}


		public bool FromHistory {
			get {
				return _FromHistory;
			}
			set {
				_FromHistory = value;
				base.OnPropertyChanged("FromHistory");
			}
		}

		public bool ConsolidationPrompt {
			get {
				return _ConsolidationPrompt;
			}
			set {
				_ConsolidationPrompt = value;
				base.OnPropertyChanged("ConsolidationPrompt");
			}
		}

		/// <summary>
		/// Explicit interface entry point that passes the batch flag through, so batch callers
		/// never see the confirmation dialog.
		/// </summary>
		Task<PELVAVIO.Shipping.BusinessObjects.Shipment> IBatchHelper.CheckConsolidation(PELVAVIO.Shipping.BusinessObjects.Shipment pelvavio, bool batch)
		{
			return CheckConsolidation(pelvavio, batch);
		}
		/// <summary>
		/// Looks for a stored shipment that this one can join, confirms with the user when
		/// required, and returns either the merged stored shipment or the input.
		/// </summary>
		private async Task<PELVAVIO.Shipping.BusinessObjects.Shipment> CheckConsolidation(PELVAVIO.Shipping.BusinessObjects.Shipment pelvavio, bool batch = false)
		{
			//get shipments
			bool consolidate = false;
			Exception exOutput = null;
			var status = DialogBoxStatus.Cancel;
			DatabaseMessage<List<PELVAVIO.Shipping.BusinessObjects.Shipment>> getResult = new DatabaseMessage<List<PELVAVIO.Shipping.BusinessObjects.Shipment>>();

			int Index = 0;
			// A failure from the provider is kept in exOutput and only logged after the candidate
			// loop has run.
			try {
				getResult = await _PELVAVIOShippingProvider.GetConsolidateAsync(pelvavio.Sender.ID, pelvavio.Receiver.CloneObject(), pelvavio.ShipDate, pelvavio.Service.Description);
			} catch (Exception ex) {
				exOutput = ex;
			}
			// Takes the first candidate that passes validation and, when the input has a
			// consignment number, also has the same number. With candidates A and B where A passes
			// but has another number and B matches, Index is 1. The loop ends with consolidate
			// true only through a break.
			foreach (var s in getResult.Result) {
				consolidate = Services.ShipmentConsolidationService.ValidateConsolidation(pelvavio.CloneObject(), s.CloneObject());
				if (consolidate) {
					//must also check consignment number
					if (!string.IsNullOrEmpty(pelvavio.ConsignmentNumber)) {
						if (pelvavio.ConsignmentNumber == s.ConsignmentNumber) {
							consolidate = true;
							Index = getResult.Result.IndexOf(s);
							break;
						} else consolidate = false;
					} else {
						Index = getResult.Result.IndexOf(s);
						break;
					}
				}
			}

			if (exOutput != null) {
				var method = MethodBase.GetCurrentMethod().Name;
				_Logger.Log(method + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, global::PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
			}
			//check database ID
			if (consolidate && pelvavio.DatabaseID != getResult.Result[Index].DatabaseID) {
				// Reached only when the match is a different stored record; a match with the same
				// DatabaseID is this shipment itself and goes to the else branch. The user is
				// asked only when ConsolidationPrompt is set and the call is not part of a batch;
				// otherwise consolidation goes ahead without asking.
				if (ConsolidationPrompt && !batch) {
					// The dialog runs on a pool thread, and the await waits for the continuation,
					// so consolidate is final before the merge below.
					await Task.Run(() =>
					{
						try {
							var dbService = _Container.Resolve<DialogBoxService>();
							DialogBox Dialog = new DialogBox();
							Dialog.Title = Resources.ClickYesToConfirm;
							Dialog.Message = Resources.DoYouWishToConsolidate + "?";
							Dialog.Buttons = new DisplayedMessageButtons();
							Dialog.Buttons.Yes = true;
							Dialog.Buttons.No = true;
							status = dbService.Show(Dialog);

						} catch (Exception ex) {
							exOutput = ex;
						}
					}).ContinueWith(antecedent =>
					{
						// Only an explicit Yes proceeds. If the dialog throws, status keeps its
						// Cancel default and consolidation is cancelled.
						if (status != DialogBoxStatus.Yes)
							consolidate = false;
						// A dialog failure is logged here, after status has already kept its
						// Cancel default.
						if (exOutput != null) {
							var method = MethodBase.GetCurrentMethod().Name;
							_Logger.Log(method + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, global::PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
						}
					}, TaskContinuationOptions.OnlyOnRanToCompletion);
				}
			} else {
				// No match, or a match with the shipment itself, means no consolidation.
				consolidate = false;
			}
			if (consolidate) {
				// The result is the stored shipment with the ship buttons enabled and selected
				// fields taken from the input.
				var consolidatedShipment = getResult.Result[Index];

				//update shipment information
				EnableDisableShipButtons(true);
				// The subtotal is recomputed only when the input has a positive subtotal: it is
				// the stored article customs values plus the input's TotalCustomsValue minus the
				// input's discount. Stored articles of 40 and 60, an input total of 50 and a
				// discount of 10 give 140.
				if (pelvavio.CommercialInvoice.InvoiceSubtotal.Amount > 0) {
					decimal totalCustomsValue;
					totalCustomsValue = 0;
					foreach (var package in consolidatedShipment.Packages) {
						foreach (var item in package.Articles) {
							totalCustomsValue += item.CustomsValue.Amount;
						}
					}
					consolidatedShipment.CommercialInvoice.InvoiceSubtotal.Amount = totalCustomsValue + pelvavio.TotalCustomsValue - pelvavio.CommercialInvoice.Discount.Amount;

					// The discount and the freight, insurance and other charges are taken from the
					// input, replacing the stored values.
					consolidatedShipment.CommercialInvoice.Discount.Amount = pelvavio.CommercialInvoice.Discount.Amount;

					consolidatedShipment.CommercialInvoice.FreightCharges = pelvavio.CommercialInvoice.FreightCharges;
					consolidatedShipment.CommercialInvoice.InsuranceCharges = pelvavio.CommercialInvoice.InsuranceCharges;
					consolidatedShipment.CommercialInvoice.OtherCharges = pelvavio.CommercialInvoice.OtherCharges;
				}
				// Printers and Documents are cloned from the input, while ExtendedItems is
				// assigned directly, so both shipments share that object.
				consolidatedShipment.Printers = pelvavio.Printers.CloneObject();
				consolidatedShipment.ExtendedItems = pelvavio.ExtendedItems;
				consolidatedShipment.Documents = pelvavio.Documents.CloneObject();

				return consolidatedShipment;
			} else {
				// Without consolidation the caller gets back the same instance it passed in.
				return pelvavio;
			}
		}
	}
}
