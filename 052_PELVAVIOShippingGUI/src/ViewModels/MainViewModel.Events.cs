/*
 * Wires the main shipping view model to application-wide events and handles several of them:
 * reloading a failed batch shipment onto the screen, clearing the form, applying integration
 * imports and looking up address book entries. RegisterEvents subscribes handlers through the
 * shared event aggregator, so the handlers below run whenever other modules publish those events,
 * and a popup instance subscribes to a smaller set. Database work for batch failures runs on
 * background tasks, and screen changes are then queued through the dispatcher onto the UI thread.
 * The handlers share the view model's state, such as the current shipment, the address book list
 * and the integration ID, with the rest of this partial class.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Unity;
using Microsoft.Win32;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Reflection;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Languages.Resources;
using PriraVik.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Events;
using System.Windows;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.GUI.Events;
using System.Diagnostics;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using System.Windows.Markup;
using PriraVik.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects.Integration;

using AddressBookItem = PriraVik.BusinessObjects.AddressBookItem;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// Class MainViewModel.
    /// </summary>
    public partial class MainViewModel : ViewModelBase, IMainViewModel, IBatchHelper
    {
        #region Private Methods

        /// <summary>
        /// Registers the events.
        /// </summary>
        private void RegisterEvents()
        {
            // Subscriptions run in order, so an exception from any GetEvent or Subscribe call
            // skips every subscription after it; the catch then shows a notification and logs the
            // method name with the formatted exception at high priority.
            try
            {
                _EventAggregator.GetEvent<PELVAVIO.Shipping.GUI.Services.ShippingProviderStatusUpdate>().Subscribe(ShippingStatusUpdateEventHandler);
                _EventAggregator.GetEvent<UpdateLithiumBatteryEvent>().Subscribe(UpdateLithiumBattery);
                _EventAggregator.GetEvent<UpdateInsuranceEvent>().Subscribe(UpdateInsurance);
                _EventAggregator.GetEvent<UpdateDryIceEvent>().Subscribe(UpdateDryIce);
                _EventAggregator.GetEvent<UpdateCODEvent>().Subscribe(UpdateCOD);
                _EventAggregator.GetEvent<UpdateAddressEvent>().Subscribe(UpdateAddress);
                _EventAggregator.GetEvent<PELVAVIOAddressesReloadCompleted>().Subscribe(LoadDatabase_AddressBooks);
                _EventAggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(ReloadDatabases);
                _EventAggregator.GetEvent<PELVAVIOAddressesSendAddressToScreen>().Subscribe(SetAddress);
                _EventAggregator.GetEvent<PELVAVIOAddressesSendAllAddressesToScreen>().Subscribe(SetGroupAddresses);
                _EventAggregator.GetEvent<UpdatePackageCommodityEvent>().Subscribe(UpdatePackageCommodities);
                _EventAggregator.GetEvent<PrintDocuments>().Subscribe(PrintDocuments);
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.UserProfileReloadProfile>().Subscribe(UpdateProfile);
                _EventAggregator.GetEvent<ServiceTypesUpdated>().Subscribe(ServiceTypesListChange);
                _EventAggregator.GetEvent<ClearShippingScreenEvent>().Subscribe(ClearScreenEvent);
                _EventAggregator.GetEvent<ConsignmentNumberUpdateEvent>().Subscribe(LoadConsignmentNumbers);
                _EventAggregator.GetEvent<UpdateArticleIDsEvent>().Subscribe(LoadArticleIDs);
                _EventAggregator.GetEvent<UpdateCIEvent>().Subscribe(UpdateCI);
                _EventAggregator.GetEvent<UpdateReturnsEvent>().Subscribe(UpdateReturns);
                _EventAggregator.GetEvent<TransacationSentReceivedEvent>().Subscribe(HandleDebugLogging);
                // A popup instance skips these handlers, so loading from history, templates,
                // integrations, held batches or failed batches, closing, applying profile history
                // and clearing the main form only reach a non-popup view model.
                if (!IsPopup)
                {
                    _EventAggregator.GetEvent<UpdateShipmentEvent>().Subscribe(UpdateShipment);
                    _EventAggregator.GetEvent<ShipFromHistoryEvent>().Subscribe(ShipFromHistory);
                    _EventAggregator.GetEvent<TemplateShipEvent>().Subscribe(ShipTemplate);
                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.IntegrationWizardObjectLoadedEvent>().Subscribe(LoadIntegrationWizardObject);
                    _EventAggregator.GetEvent<PELVAVIOBatchPrintFromHold>().Subscribe(BatchPrintFromHold);
                    _EventAggregator.GetEvent<PELVAVIOEditFailedBatchShipment>().Subscribe(LoadBatchFailure);
                    _EventAggregator.GetEvent<PELVAVIO.Shipping.BusinessObjects.Events.CallCloseCommandEvent>().Subscribe(CloseShipping);
                    _EventAggregator.GetEvent<PELVAVIO.Shipping.GUI.Events.ApplyUserProfile>().Subscribe(ApplyProfileHistory);
                    _EventAggregator.GetEvent<ClearMainFormEvent>().Subscribe(ClearMainForm);
                }

                //adding 6620:Single Shipment - Addresses - Address Book Imports
                _EventAggregator.GetEvent<AddressesAddedEvent>().Subscribe(AddressAdded);
            }
            catch (Exception ex)
            {
                //General error
                UpdateNotificationArea(Resources.Error_ResolveError, Resources.Error_ResolveError + Environment.NewLine + ex.Message);
                // The log text starts with the method name and an error heading; FormatException
                // then appends the exception details to the same string through the ref parameter.
                string content = "Method: " + MethodBase.GetCurrentMethod().Name + Environment.NewLine + "Error" + Environment.NewLine;
                FormatException(ref content, ex);
                Log(content, Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 0);
            }


        }

        /// <summary>
        /// Gets or sets a value indicating whether [do clear].
        /// </summary>
        /// <value><c>true</c> if [do clear]; otherwise, <c>false</c>.</value>
        public bool DoClear { get { return _DoClear; } set { _DoClear = value; OnPropertyChanged("DoClear"); } }

        /// <summary>
        /// Read by ClearMainForm: while true, a clear request does not wipe the form.
        /// </summary>
        public bool PrintFromShipForm
        {
            get { return _PrintFromShipForm; }
            set { _PrintFromShipForm = value; OnPropertyChanged("PrintFromShipForm"); }
        }



        /// <summary>
        /// Clears the main form.
        /// </summary>
        /// <param name="clear">if set to <c>true</c> [clear].</param>
        private void ClearMainForm(bool clear)
        {
            // Both conditions must hold to wipe the form, but DoClear is set to the requested
            // value either way; for example clear=true with PrintFromShipForm=true leaves the form
            // as it is and still sets DoClear to true.
            if (clear && !PrintFromShipForm)
                Clear(true, true);

            DoClear = clear;
        }

        /// <summary>
        /// Loads the batch failure.
        /// </summary>
        /// <param name="id">The identifier.</param>
        private void LoadBatchFailure(int id)
        {
           
            // if val is -1, then don't do anything.
            if (id < 0)
                return;

            // Marks that a shipment is being loaded; it is set back to false at the end of the
            // successful UI update below.
            _LoadingShipment = true;

            // Switches to the ship tab before the load starts.
            TabShipSelected = true;

            //Load the shipment from database, clear the previous, refill the screen with the shipment and some instructions
            ITNTBatchErrorsProvider database = _Container.Resolve<ITNTBatchErrorsProvider>();

            // Both are filled by the background task and read in the continuation; the exception
            // is captured instead of thrown, so the task ends as run to completion and the
            // OnlyOnRanToCompletion continuation runs in both cases.
            BatchErrorItem tnttBatchErrorItem = null;
            Exception exOutput = null;

            Task.Run(() =>
            {
                try
                {
                    // The record is read first and then deleted from the batch error store, so
                    // from here on the item is held only in memory.
                    tnttBatchErrorItem = database.Get(id);
                    database.Delete(id);
                }
                catch (Exception ex)
                {
                    exOutput = ex;
                }

            }).ContinueWith(antecedent =>
            {
                // On failure the error is logged at information level and a message tells the user
                // the batch item could not be found in the database; the screen is left as it was.
                if (exOutput != null)
                {
                    string MethodName = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(MethodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.None, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
                    _Commands.DisplayMessage(Resources.Error, Resources.BatchError_CouldNotFindInDatabase + Environment.NewLine + exOutput.Message);
                }
                else
                {
                    // Screen properties are bound to the UI, so the update is queued on the
                    // dispatcher instead of running on the continuation's pool thread.
                    _Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Clear(false, false);      //clear the ui, but keep the consignment.

                        // A ship date already in the past is moved to now, so a failure stored
                        // yesterday reopens with today's date and time; future dates are kept.
                        if (tnttBatchErrorItem.Shipment.ShipDate < DateTime.Now)
                            tnttBatchErrorItem.Shipment.ShipDate = DateTime.Now;

                        // The shipment is assigned first, then the sender and recipient names are
                        // copied out of it into the separate screen fields.
                        PELVAVIOShipment = tnttBatchErrorItem.Shipment;

                        SenderCompany = tnttBatchErrorItem.Shipment.Sender.CompanyName;
                        SenderContact = tnttBatchErrorItem.Shipment.Sender.ContactName;
                        RecipientCompany = tnttBatchErrorItem.Shipment.Receiver.CompanyName;
                        RecipientContact = tnttBatchErrorItem.Shipment.Receiver.ContactName;

                        // need to tell the view that we are loading hazardous data
                        OnPropertyChanged("HazardousType");

                        // Shows the stored error text under the correction title so the user sees
                        // what to change before shipping again.
                        _Commands.DisplayMessage(Resources.BatchErrorCorrectionTitle, tnttBatchErrorItem.Error);

                        //delete id
                        DeletebatchShipment(id);

                        _LoadingShipment = false;
                    }), null);
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);



        }

        /// <summary>
        /// Deletes a batch error record on a background task and publishes
        /// PELVAVIORemoveFailedShipment with the id only when the delete does not throw; a failure
        /// is only logged, and no message is shown.
        /// </summary>
        private void DeletebatchShipment(int id)
        {
            ITNTBatchErrorsProvider database = _Container.Resolve<ITNTBatchErrorsProvider>();

            Exception exOutput = null;

            Task.Run(() =>
            {
                try
                {
                    database.Delete(id);
                }
                catch (Exception ex)
                {
                    exOutput = ex;
                }
            }).ContinueWith(antecedent =>
            {
                if (exOutput != null)
                {
                    string MethodName = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(MethodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.None, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
                }
                else
                {
                    _EventAggregator.GetEvent<PELVAVIORemoveFailedShipment>().Publish(id);
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Clears the screen event.
        /// </summary>
        /// <param name="s">The s.</param>
        private void ClearScreenEvent(string s)
        {
            // Queues the clear on the application dispatcher at normal priority, so the event can
            // be published from any thread; the string payload is not used.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => { Clear(true, true); }));
        }

        /// <summary>
        /// Services the types list change.
        /// </summary>
        /// <param name="s">The s.</param>
        private void ServiceTypesListChange(List<PELVAVIOServiceOfferings> s)
        {
            // Runs on the publisher's thread: it clears the form first, then repopulates service
            // types and special services; the received list itself is not used, as both populate
            // methods are passed null.
            Clear(true, true);
            PopulateServiceTypes(null);
            PopulateSpecialServices(null);
        }

        private void LoadIntegrationWizardObject(IntegrationWizardObjectLoadedEventPayload payload)
        {
            // Only a non-empty list of mapped items is handled; the import is applied on the
            // dispatcher and chosen by the integration GUID, and a GUID matching no case does
            // nothing.
            if(payload != null && payload.MappedItems != null && payload.MappedItems.Count > 0)
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    switch (payload.IntegrationGUID)
                    {
                        case "PELVAVIO_FULL_GROUP_SHIPMENT_IMPORT":
                            // The integration ID is saved here and written back after
                            // SetIntegrationObject, so the import leaves it at its earlier value
                            // while a property change is still raised.
                            string oldID = _IntegrationID;
                            // Applied only when the first mapped item is exactly
                            // PELVAVIOIntegrationShipment; a derived or other type makes this case
                            // do nothing.
                            if (payload.MappedItems != null && payload.MappedItems[0].GetType() == typeof(PELVAVIOIntegrationShipment))
                            {
                                if (payload.MappedItems.Count > 0)
                                {
                                    PELVAVIOIntegrationShipment first = (PELVAVIOIntegrationShipment)payload.MappedItems[0];
                                    if (first.GroupShipment == null)
                                        first.GroupShipment = new PELVAVIO.Shipping.BusinessObjects.GroupShipment();

                                    // Merges the group addresses of the second and later items
                                    // into the first shipment, e.g. three rows with 2, 3 and 1
                                    // group addresses give a first shipment with 6; rows whose
                                    // GroupShipment is null add nothing, and only the first
                                    // shipment is then applied.
                                    for (int index = 1; index < payload.MappedItems.Count; index++)
                                    {
                                        PELVAVIOIntegrationShipment shipment = (PELVAVIOIntegrationShipment)payload.MappedItems[index];

                                        if (shipment.GroupShipment != null && shipment.GroupAddreses.Count > 0)
                                            first.GroupAddreses.AddRange(shipment.GroupAddreses);
                                    }

                                    // The merged shipment is always marked as an enabled group
                                    // shipment, even when nothing was merged.
                                    first.GroupShipment.Enabled = true;

                                    SetIntegrationObject(new List<object>() { first });
                                }
                                else
                                {
                                    SetIntegrationObject(payload.MappedItems);
                                }
                                _IntegrationID = oldID;
                                OnPropertyChanged("IntegrationID"); 
                            }
                            break;
                        case "PELVAVIO_Shipping_Import":
                            string oldID1 = _IntegrationID;
                            // Same exact-type check as the group import, but every mapped item is
                            // passed on as it is.
                            if (payload.MappedItems != null && payload.MappedItems[0].GetType() == typeof(PELVAVIOIntegrationShipment))
                            {
                                SetIntegrationObject(payload.MappedItems);
                                _IntegrationID = oldID1; 
                                OnPropertyChanged("IntegrationID"); 
                            }
                            break;
                        case "pelvavio_batch_address_group_import":
                            // The group shipment and receiver list are created only when missing;
                            // an existing list is kept and the imported receivers are appended to
                            // it.
                            if (Shipment.GroupShipment == null) Shipment.GroupShipment = new PELVAVIO.Shipping.GUI.Models.GroupShipment();
                            if (Shipment.GroupShipment.ReceiverList == null) Shipment.GroupShipment.ReceiverList = new System.Collections.ObjectModel.ObservableCollection<PELVAVIO.Shipping.BusinessObjects.Address>();

                            string serviceCodeTemp = "";
                            // The counter advances for every mapped item, matched or not, so
                            // generated IDs follow item position: for items [link address, other
                            // object, address], both without IDs, the IDs become LINK_0 and
                            // LINK_2.
                            int linkCounter = 0;
                            foreach (object obj in payload.MappedItems)
                            {
                                if (obj is PELVAVIO.Shipping.BusinessObjects.LinkGroupAddress)
                                {
                                    PELVAVIO.Shipping.BusinessObjects.LinkGroupAddress addTemp = (PELVAVIO.Shipping.BusinessObjects.LinkGroupAddress)obj;

                                    PELVAVIO.Shipping.BusinessObjects.Address address = addTemp.GetAddress();

                                    // Only a null or empty ID is replaced; an address that already
                                    // has an ID keeps it.
                                    if (string.IsNullOrEmpty(address.ID))
                                    {
                                        address.ID = "LINK_" + linkCounter;
                                    }

                                    Shipment.GroupShipment.ReceiverList.Add(address);

                                    // Each link address overwrites this value, so the last one
                                    // decides the service; a null code on the last one becomes
                                    // empty and leaves the service unchanged.
                                    serviceCodeTemp = addTemp.ServiceCode ?? "";
                                }
                                else if (obj is PELVAVIO.Shipping.BusinessObjects.Address)
                                {
                                    PELVAVIO.Shipping.BusinessObjects.Address addTemp = (PELVAVIO.Shipping.BusinessObjects.Address)obj;

                                    if (string.IsNullOrEmpty(addTemp.ID))
                                    {
                                        addTemp.ID = "LINK_" + linkCounter;
                                    }
                                    Shipment.GroupShipment.ReceiverList.Add(addTemp);
                                }

                                linkCounter++;
                            }

                            // The service is set only when a code was found; if GetServiceByCode
                            // throws, the exception is ignored and the current service stays.
                            if (!string.IsNullOrEmpty(serviceCodeTemp))
                            {
                                try
                                {
                                    PELVAVIOServiceType addServiceType = GetServiceByCode(serviceCodeTemp);
                                    Shipment.Service = addServiceType;
                                }
                                catch (Exception) { /* DO NOTHING */ }
                            }

                            // The full receiver list is passed on under the key "Object" with the
                            // event name "PELVAVIO_LINK_ADDRESSES_SET". This includes receivers
                            // that were already in the list before this import.
                            Dictionary<string, object> outObj = new Dictionary<string, object>();
                            // ToList copies the receivers into a new list, so later changes to the
                            // observable collection do not change what the listeners receive.
                            outObj.Add("Object", Shipment.GroupShipment.ReceiverList.ToList());

                            _LinkIntegration.FireAfterEvent(outObj, "PELVAVIO_LINK_ADDRESSES_SET");
                            OnPropertyChanged("IntegrationID");
                            break;
                        case "PELVAVIO_Shipping_Import_Packages":
                            // Package and article imports are passed on only when the first item's
                            // exact type matches; articles accept either of two article types.
                            if (payload.MappedItems != null && payload.MappedItems[0].GetType() == typeof(PELVAVIO.Shipping.BusinessObjects.Package))
                            {
                                SetIntegrationObject(payload.MappedItems);
                            }
                            break;
                        case "PELVAVIO_Shipping_Import_Articles":
                            if (payload.MappedItems != null &&
                                (payload.MappedItems[0].GetType() == typeof(PELVAVIOArticle) || payload.MappedItems[0].GetType() == typeof(PELVAVIOIntegrationArticle)))
                            {
                                SetIntegrationObject(payload.MappedItems);
                            }
                            break;
                    }
                }), null);
            }
        }

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <param name="ID">The identifier.</param>
        /// <returns>Address.</returns>

        public AddressBookItem GetAddress(string ID, PELVAVIOAddressTypes t)
        {
            // Matching ignores case and surrounding spaces on both sides, e.g. " ab12 " matches a
            // book entry with ID "AB12".
            string contains = ID.ToUpper().Trim();
            AddressBookItem result = new AddressBookItem();

            // With no match the result stays a new empty AddressBookItem and only its address type
            // is set; with several matches the first one's database ID is used to load the full
            // record from the address provider.
            if (_AddressBook.Count(k => k.ID.ToUpper().Trim() == contains) > 0)
            {

                int iID = _AddressBook.First(k => k.ID.ToUpper().Trim() == contains).DatabaseID.Value;
                result = _AddressProvider.Get(iID);
            }

            result.PELVAVIOAddressType = t;

            return result;
        }

        /// <summary>
        /// The batch helper's form of GetAddress: the entry's database ID and code.
        /// </summary>
        PELVAVIO.Shipping.BusinessObjects.AddressBookItem IBatchHelper.GetAddress(string ID, PELVAVIOAddressTypes t)
        {
            // Maps the found item's database ID to ID and its address book code to Code; for an
            // unknown code both come from the empty item.
            AddressBookItem found = GetAddress(ID, t);
            return new PELVAVIO.Shipping.BusinessObjects.AddressBookItem { ID = found.DatabaseID, Code = found.ID };
        }

        /// <summary>
        /// Batches the started.
        /// </summary>
        /// <param name="s">The s.</param>
        private void BatchStarted(string s)
        {
            // Resets the batch sender when a batch starts; the message text is not used.
            BatchSender = null;
        }

        /// <summary>
        /// Raises a property change on every set, even when the value is unchanged.
        /// </summary>
        public PELVAVIO.Shipping.BusinessObjects.Address BatchSender
        {
            get { return _BatchSender; }
            set { _BatchSender = value; OnPropertyChanged("BatchSender"); }
        }

        /// <summary>
        /// Checks the check box user profile items.
        /// </summary>
        /// <param name="ci">The ci.</param>
        private void CheckCIUserProfileItems(CommercialInvoice ci)
        {
            // Each of the six fields is copied from the current shipment's invoice only when the
            // incoming value is exactly an empty string and the current one is not; an incoming
            // null is not treated as empty and stays null.
            if (ci.InvoiceTextCode == "" && Shipment.CommercialInvoice.InvoiceTextCode != "")
                ci.InvoiceTextCode = Shipment.CommercialInvoice.InvoiceTextCode;
            if (ci.ReasonForExport == "" && Shipment.CommercialInvoice.ReasonForExport != "")
                ci.ReasonForExport = Shipment.CommercialInvoice.ReasonForExport;
            if (ci.Heading == "" && Shipment.CommercialInvoice.Heading != "")
                ci.Heading = Shipment.CommercialInvoice.Heading;
            if (ci.IncoTerms == "" && Shipment.CommercialInvoice.IncoTerms != "")
                ci.IncoTerms = Shipment.CommercialInvoice.IncoTerms;
            if (ci.Title == "" && Shipment.CommercialInvoice.Title != "")
                ci.Title = Shipment.CommercialInvoice.Title;
            if (ci.Signed == "" && Shipment.CommercialInvoice.Signed != "")
                ci.Signed = Shipment.CommercialInvoice.Signed;
        }

        #endregion
        
    }
}
