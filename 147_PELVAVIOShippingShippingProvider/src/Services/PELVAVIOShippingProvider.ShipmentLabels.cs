/*
 * Drives a shipment from consignment numbering through label and document creation to printing and
 * final status. HandleShipment is the entry point: it lets an integration hook cancel the run,
 * assigns consignment numbers and optionally swaps RalriNia addresses. It then calls CreateLabels,
 * which tries an ExpressLabel routing label through CreateBelronoLabel and, depending on
 * configuration and the user's answer, falls back to an address label or an error label. Labels,
 * documents and error labels all collect in one printRequests list that is printed in a single
 * call. SetStatus then derives the shipment status and the reply's consignment numbers from
 * package print states and print responses, with messages going to ReplyMessages or
 * ReturnReply.ReplyMessages depending on whether the shipment is a return.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Encryption;
using Resources = PriraVik.Languages.Resources;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.WebServices;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;
using PELVAVIO.Shipping.ShippingProvider.Utilities;
using PELVAVIO.WebServices;
using Address = PELVAVIO.Shipping.BusinessObjects.Address;
using PELVAVIOAccountType = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType;
using ReportingServiceData = PriraVik.Client.Infrastructure.Events.ReportingServiceData;

namespace PELVAVIO.Shipping.ShippingProvider.Services
{
    /// <summary>
    /// Provides all the abilities to create shipment, create documents, print, check service etc.
    /// </summary>
    public partial class PELVAVIOShippingProvider : ITNTShip
    {
        #region Ship Methods

        /// <summary>
        /// This method handle all shipment related task.i.e. create request for webservices for shipment confirm, create documents and print them.
        /// </summary>
        /// <param name="shipment">Shipment</param>
        /// <param name="PackageIDsToPrint"></param>
        /// <param name="isRalrinia">Flag to specify that shipment belongs to MedPack-Group shipment</param>
        /// <param name="isReturn">Flag to specify that shipment belongs to return-shipment</param> 
        /// <returns>Shipment</returns>
        private ShipmentReply HandleShipment(ref Shipment shipment, List<string> PackageIDsToPrint, bool isRalrinia, bool isReturn)
        {
            LogPerformance("Start HandleShipment");

            ShipmentReply reply = new ShipmentReply();
            var senderService = Container.Resolve<ICurrentSender>();

            // When no current sender can be resolved, the reply returned holds only an error
            // message, without Error set, and the shipment is left untouched.
            if (senderService == null || senderService.CurrentSender == null)
            {
                reply.ReplyMessages.Add(new PELVAVIOMessage(Resources.PELVAVIOShippingProvider.NULL_SENDER_ERROR_MESSAGE, MessageType.Error));

                return reply;
            }

            //PELVAVIO_CUSTOMIZABLE - BEGIN
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            // The before hook receives the shipment under "Object" and the package ids under
            // PACKAGES_TO_PRINT, and the same dictionary is reused for the after hook at the end.
            dictionary.Add("Object", shipment);
            dictionary.Add("PACKAGES_TO_PRINT", PackageIDsToPrint);
            //This event will fire before ship
            bool result = _LinkIntegration.FireBeforeEvent(dictionary, "PELVAVIO_BEFORE_SHIP_SHIPMENT");

            // A false result from the hook stops the run and returns a new reply with Error set,
            // so the reply built above is discarded.
            if (!result)
                return new ShipmentReply() {
                    Error = true,
                    ReplyMessages = new List<PELVAVIOMessage>() {
                            new PELVAVIOMessage("canceled by integration")
                        }
                };

            //PELVAVIO_CUSTOMIZABLE - END

            reply.Shipment = shipment;


            // A shipment without its own SystemID takes the provider's _SystemID; a blank provider
            // value leaves the shipment's value as it is.
            if (string.IsNullOrWhiteSpace(shipment.SystemID) && !string.IsNullOrWhiteSpace(_SystemID))
            {
                shipment.SystemID = _SystemID;
            }

            LogPerformance("Start Assign Consignment Number");
            // A non-blank return value is an error text, while empty or whitespace means numbering
            // succeeded. PackageIDsToPrint is passed by ref, so the labels below use whatever list
            // this call leaves in it.
            string consignmentNumberException = AssignConsignmentNumber(ref shipment, ref PackageIDsToPrint);
            LogPerformance("End Assign Consignment Number");

            if (!string.IsNullOrWhiteSpace(consignmentNumberException))
            {
                // Return shipments report the numbering failure on ReturnReply and others on the
                // main reply; in both cases nothing is labelled or printed.
                if (isReturn)
                {
                    reply.ReturnReply.Error = true;

                    reply.ReturnReply.ReplyMessages.Add(new PELVAVIOMessage(consignmentNumberException, MessageType.Error));
                }
                else
                {
                    reply.Error = true;

                    reply.ReplyMessages.Add(new PELVAVIOMessage(consignmentNumberException, MessageType.Error));
                }

                return reply;
            }

            string uniqueId = shipment.UniqueID;
            List<PrintItem> printRequests = new List<PrintItem>();
            List<PrintResponse> printResponses = new List<PrintResponse>();

            // These start as empty instances but are read only when isRalrinia is set, where
            // clones or null overwrite them.
            Address sender = new Address();
            Address pickUp = new Address();
            Address delivery = new Address();
            Address receiver = new Address();

            // For RalriNia the four addresses are rotated before labels and documents are built:
            // Receiver goes to Sender, Delivery to Pickup, Sender to Receiver and Pickup to
            // Delivery. The same rotation runs again after printing. Each address is cloned so the
            // new slots never share an instance with the old ones.
            if (isRalrinia) //Clone RalriNia objects
            {
                LogPerformance("Start Ralrinia Cloning ~ Before Shipping");

                sender = shipment.Receiver != null ? shipment.Receiver.CloneObject() : null;
                pickUp = shipment.Delivery != null ? shipment.Delivery.CloneObject() : null;
                delivery = shipment.Sender != null ? shipment.Sender.CloneObject() : null;
                receiver = shipment.Pickup != null ? shipment.Pickup.CloneObject() : null;

                // Sender and Receiver trade places, and so do Pickup and Delivery, so running the
                // same block twice puts every address back in its original slot; the block after
                // printing relies on this.
                shipment.Sender = sender != null ? sender.CloneObject() : null;
                shipment.Pickup = pickUp != null ? pickUp.CloneObject() : null;
                shipment.Receiver = delivery != null ? delivery.CloneObject() : null;
                shipment.Delivery = receiver != null ? receiver.CloneObject() : null;

                LogPerformance("End Ralrinia Cloning ~ Before Shipping");
            }

            // Labels are built only when there are package ids; a null or empty list goes straight
            // on to documents.
            if (PackageIDsToPrint != null && PackageIDsToPrint.Count > 0)
            {
                bool isError = CreateLabels(ref shipment, PackageIDsToPrint, senderService, ref printRequests, ref reply);

                // When CreateLabels returns true the method returns here, before the RalriNia swap
                // back, SetStatus and the after hook.
                if (isError)
                    return reply;
            }

            // FindAll returns an empty list rather than null when nothing matches, so only the
            // counts matter in the test below.
            var falseErrorMessages = reply.ReplyMessages.FindAll(k => k.Type == MessageType.Error);

            // Documents are created unless error messages exist and print items are already
            // queued. With one error message and a queued error label they are skipped; with one
            // error message and nothing queued they are still created.
            if (falseErrorMessages == null || falseErrorMessages.Count <= 0 || printRequests == null || printRequests.Count <= 0)
            {
                CreateDocuments(shipment, ref printRequests);
            }

            // Every queued item, whether label, error label or document, is printed in one
            // PrintDocuments call, and HandlePrintResponses maps the results back onto the
            // shipment.
            if (printRequests != null && printRequests.Count > 0)
            {
                try
                {
                    SetPrintDLLCustomOptions(shipment);
                    printResponses = _PrintManager.PrintDocuments(printRequests);
                    HandlePrintResponses(ref shipment, printResponses, PackageIDsToPrint, ref reply);
                }
                catch (Exception ex)
                {
                    // A printing exception is logged and its message is added to the return or
                    // outbound side. printResponses then keeps the empty list it started with, and
                    // that list is what SetStatus receives below.
                    Log(ex.ToString(), Priority.High, TraceEventType.Error);

                    if (isReturn)
                    {
                        reply.ReturnReply.ReplyMessages.Add(new PELVAVIOMessage(ex.Message));
                    }
                    else
                    {
                        reply.ReplyMessages.Add(new PELVAVIOMessage(ex.Message));
                    }
                }
            }

            // Applies the same pair of swaps again, restoring the original address slots before
            // the status is set and the reply is handed to the after hook.
            if (isRalrinia) //Clone back RalriNia objects
            {
                LogPerformance("Start Ralrinia Cloning ~ After Shipping");

                sender = shipment.Receiver != null ? shipment.Receiver.CloneObject() : null;
                pickUp = shipment.Delivery != null ? shipment.Delivery.CloneObject() : null;
                delivery = shipment.Sender != null ? shipment.Sender.CloneObject() : null;
                receiver = shipment.Pickup != null ? shipment.Pickup.CloneObject() : null;

                shipment.Sender = sender != null ? sender.CloneObject() : null;
                shipment.Pickup = pickUp != null ? pickUp.CloneObject() : null;
                shipment.Receiver = delivery != null ? delivery.CloneObject() : null;
                shipment.Delivery = receiver != null ? receiver.CloneObject() : null;

                LogPerformance("End Ralrinia Cloning ~ After Shipping");
            }

            // SetStatus also fills the consignment numbers on the reply, so it runs before the
            // after hook sees the reply.
            SetStatus(shipment, ref reply, printResponses);

            //PELVAVIO_CUSTOMIZABLE - START
            dictionary.Remove("Object");
            // Once "Object" is removed, the reply is stored under both REPLY_OBJECT and Object;
            // the PACKAGES_TO_PRINT entry from the before hook stays in the dictionary.
            dictionary.Add("REPLY_OBJECT", reply);
            dictionary.Add("Object", reply);
            //This event will fire after ship
            _LinkIntegration.FireAfterEvent(dictionary, "PELVAVIO_AFTER_SHIP_SHIPMENT");
            //PELVAVIO_CUSTOMIZABLE - END

            LogPerformance("End HandleShipment");

            return reply;
        }

        /// <summary>
        /// Method to retrive routing info to set in shipment
        /// </summary>
        /// <param name="shipment">Instance of shipment</param>
        /// <param name="isReturn">Boolean value, true when its tobereturn shipment</param>
        private void GetShipmentRoutingInfo(ref Shipment shipment, bool isReturn)
        {
            LogPerformance("Start GetShipmentRoutingInfo");

            // Routing info is filled only for an enabled sender whose account type is
            // PELVAVIOCollected; otherwise RoutingInfo is left unchanged.
            if (shipment.Sender != null && shipment.Sender.Enabled && shipment.Sender.AccountType == PELVAVIOAccountType.ExpressInternationalGL)
            {
                // The guard above compares the account type with ExpressInternationalGL. Both
                // addresses default to empty instances, so if no candidate qualifies below,
                // GetDepotInfo still searches with an empty address.
                Address recipient = new Address();
                Address sender = new Address();

                // A candidate qualifies only when it is not null, is enabled and has a non-blank
                // Country. For a return, recipient is Delivery or else Receiver, and sender is the
                // Returns receiver or else Sender; otherwise recipient is Pickup or else Sender,
                // and sender is Delivery or else Receiver.
                if (isReturn)
                {
                    if (shipment.Delivery != null && shipment.Delivery.Enabled && !String.IsNullOrWhiteSpace(shipment.Delivery.Country))
                    {
                        recipient = shipment.Delivery;
                    }
                    else if (shipment.Receiver != null && shipment.Receiver.Enabled && !String.IsNullOrWhiteSpace(shipment.Receiver.Country))
                    {
                        recipient = shipment.Receiver;
                    }

                    if (shipment.Returns.Receiver != null && shipment.Returns.Receiver.Enabled && !String.IsNullOrWhiteSpace(shipment.Returns.Receiver.Country))
                    {
                        sender = shipment.Returns.Receiver;
                    }
                    else if (shipment.Sender != null && shipment.Sender.Enabled && !String.IsNullOrWhiteSpace(shipment.Sender.Country))
                    {
                        sender = shipment.Sender;
                    }
                }
                else
                {
                    if (shipment.Pickup != null && shipment.Pickup.Enabled && !String.IsNullOrWhiteSpace(shipment.Pickup.Country))
                    {
                        recipient = shipment.Pickup;
                    }
                    else if (shipment.Sender != null && shipment.Sender.Enabled && !String.IsNullOrWhiteSpace(shipment.Sender.Country))
                    {
                        recipient = shipment.Sender;
                    }

                    if (shipment.Delivery != null && shipment.Delivery.Enabled && !String.IsNullOrWhiteSpace(shipment.Delivery.Country))
                    {
                        sender = shipment.Delivery;
                    }
                    else if (shipment.Receiver != null && shipment.Receiver.Enabled && !String.IsNullOrWhiteSpace(shipment.Receiver.Country))
                    {
                        sender = shipment.Receiver;
                    }
                }

                // GetDepotInfo reads its first argument for the destination depot codes and its
                // second for the origin codes; here the local sender is passed first and recipient
                // second.
                shipment.RoutingInfo = GetDepotInfo(sender, recipient);
            }

            LogPerformance("End GetShipmentRoutingInfo");
        }

        /// <summary>
        /// Method to get destination depot alpha and numeric code from recipient and sender address.
        /// </summary>
        /// <param name="recipient">Instance of Address</param>
        /// <param name="sender">Instance of Address</param>
        /// <returns>RoutingInfo instance</returns>
        private RoutingInfo GetDepotInfo(Address recipient, Address sender)
        {
            // A RoutingInfo is returned in every case, even after an exception; any side whose
            // lookup failed or found no city keeps default values.
            RoutingInfo routingInfo = new RoutingInfo();

            try
            {
                // Because the provider is resolved inside the try, a resolution failure is only
                // logged and yields an empty RoutingInfo.
                ILocationProvider locationProvider = Container.Resolve<ILocationProvider>();

                if (recipient != null)
                {
                    CitySearchCriteria citySearchCriteria = new CitySearchCriteria();
                    citySearchCriteria.CountryCode = recipient.Country;
                    citySearchCriteria.State = recipient.State;
                    citySearchCriteria.PostalCode = recipient.PostalCode;
                    citySearchCriteria.City = recipient.City;
                    List<City> cityList = locationProvider.GetCities(citySearchCriteria);

                    // Only the first matching city is used. For example, if the criteria match
                    // three cities, the depot codes come from cityList[0].
                    if (cityList != null && cityList.Count > 0)
                    {
                        // The destination side reads the DomDestination depot fields, while the
                        // origin lookup below reads the DomOrigin fields of its own result.
                        routingInfo.DestinationAlphaCode = cityList[0].DomDestinationDepotAlpha;
                        routingInfo.DestinationNumericCode = cityList[0].DomDestinationDepotNumeric;
                    }
                }

                // A null sender leaves the origin codes unset but keeps any destination codes
                // found above.
                if (sender != null)
                {
                    CitySearchCriteria citySearchCriteria = new CitySearchCriteria();
                    citySearchCriteria.CountryCode = sender.Country;
                    citySearchCriteria.State = sender.State;
                    citySearchCriteria.PostalCode = sender.PostalCode;
                    citySearchCriteria.City = sender.City;
                    List<City> cityList = locationProvider.GetCities(citySearchCriteria);

                    if (cityList != null && cityList.Count > 0)
                    {
                        routingInfo.OriginAlphaCode = cityList[0].DomOriginDepotAlpha;
                        routingInfo.OriginNumericCode = cityList[0].DomOriginDepotNumeric;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged at Verbose level and swallowed, so callers cannot tell a
                // failed lookup from one that found no city.
                _Logger.Log(ex.ToString(), "PELVAVIO Shipping Provider", Priority.High, 0, TraceEventType.Verbose);
            }

            return routingInfo;
        }

        /// <summary>
        /// Method to create document to print while error occures in create document(i.e. label, CI or CN creation)
        /// </summary>
        /// <param name="shipment">Instance of Shipment</param>
        /// <param name="errors">List of PELVAVIOMessage</param>
        /// <param name="printRequests">List of PrintItem (for document printing)</param>
        private void CreateErrorDocument(Shipment shipment, List<PELVAVIOMessage> errors, ref List<PrintItem> printRequests)
        {
            // Builds the same ErrorLabel from the shipment and messages as the label overload of
            // CreateErrorLabel and queues it as another ERRORLABEL item. A shipment that requests
            // documents therefore gets a second error print.
            LogPerformance("Start Create Error Document");
            ErrorLabel errorLabel = _ELBuilder.BuildErrorLabel(shipment, errors);
            string serializedXML = _TNTAPIManager.ExpressLabel_SerializeObject<ErrorLabel>(errorLabel);

            printRequests.AddRange(BuildPrintRequest(shipment, serializedXML, DocumentType.ERRORLABEL, false));
            LogPerformance("End Create Error Document");
        }

        /// <summary>
        /// Method to Set status for shipment confirm and its documents
        /// </summary>
        /// <param name="shipment">Instance of Shipment</param>
        /// <param name="reply">Instance of ShipmentReply</param>
        /// <param name="responses">List of PrintResponse</param>
        private void SetStatus(Shipment shipment, ref ShipmentReply reply, List<PrintResponse> responses)
        {
            // An empty Packages collection also ends as ERROR, because both counts are zero. With
            // three packages of which one has PrintStatus ERROR the status is PartPrinted; with
            // none in error, the print responses decide.
            if (shipment.Packages.Count(k => k.PrintStatus == PrintStatus.ERROR) == shipment.Packages.Count)
            {
                shipment.Status = ShipmentStatus.ERROR;
            }
            else if (shipment.Packages.Count(k => k.PrintStatus == PrintStatus.ERROR) > 0)
            {
                shipment.Status = ShipmentStatus.PartPrinted;
            }
            else
            {
                // The filter keeps responses that carry an Error, and any match sets
                // Printing_Failed. A null responses list throws here, so callers pass an empty
                // list instead.
                List<PrintResponse> errorResponses = responses.FindAll(k => k.Error != null);

                if (errorResponses != null && errorResponses.Count > 0)
                {
                    shipment.Status = ShipmentStatus.PartPrinted;
                }
                else
                {
                    shipment.Status = ShipmentStatus.Shipped;
                }
            }

            // Consignment numbers go to ReturnReply for an enabled return and to the main reply
            // otherwise; this method never fills both sides.
            if (shipment.Returns != null && shipment.Returns.Enabled)
            {
                // With multiple returns and more than one copy, each package's consignment number
                // is listed, so three packages add three numbers; otherwise only the return's own
                // number is added.
                if (shipment.Returns.MultipleReturns && shipment.Returns.Copies > 1)
                {
                    foreach (Package package in shipment.Packages)
                    {
                        reply.ReturnReply.ConsignmentNumbers.Add(package.ConsignmentNumber);
                    }
                }
                else
                {
                    reply.ReturnReply.ConsignmentNumbers.Add(shipment.Returns.ConsignmentNumber);
                }
            }
            else
            {
                reply.ConsignmentNumber = shipment.ConsignmentNumber;
            }
            // Setting reply.Shipment last makes the reply carry the status just assigned.
            reply.Shipment = shipment;
        }

        /// <summary>
        /// Method to create label for given packages
        /// </summary>
        /// <param name="shipment">Instance of shipment</param>
        /// <param name="PackageIDsToPrint">Package-list to create labels for</param>
        /// <param name="printRequests">List of PrintItem (for label printing)</param>
        /// <param name="reply">Instance of shipmentreply</param>
        /// <returns>True if some error occures in Belrono-label generation</returns>
        private bool CreateLabels(ref Shipment shipment, List<string> PackageIDsToPrint, ICurrentSender sender, ref List<PrintItem> printRequests, ref ShipmentReply reply)
        {
            // True tells the caller to stop. Only the NoLabel batch choice or a No answer in the
            // correction dialog sets it.
            bool error = false;

            LogPerformance("Start CreateLabels");

            PELVAVIOLabelType labelType;
            // If the configuration value does not parse, labelType keeps the enum's default value.
            Enum.TryParse(GetConfigurationItemValue("PELVAVIO Label Type"), out labelType);

            bool generateAddressLabel = true;

            List<string> createLabelErrors = new List<string>();

            bool isReturn = false;

            // RalriNia and return shipments always use ExpressLabel, which skips the Belrono branch.
            // A return also routes its messages to ReturnReply.
            if (shipment.GroupShipment.RalriNia != null && shipment.GroupShipment.RalriNia.Enabled)
            {
                labelType = PELVAVIOLabelType.ExpressLabel;
            }

            if (shipment.Returns != null && shipment.Returns.Enabled)
            {
                labelType = PELVAVIOLabelType.ExpressLabel;
                isReturn = true;
            }

            // The other branch at the end builds an address label directly and reports its
            // problems as errors.
            if (labelType == PELVAVIOLabelType.ExpressLabel)
            {
                try
                {
                    CreateBelronoLabel(shipment, PackageIDsToPrint, sender.CurrentSender, ref printRequests, ref createLabelErrors);

                    // Belrono errors are first recorded as warnings with the routing prefix. The
                    // list is cleared so a later address-label pass starts empty.
                    if (createLabelErrors != null && createLabelErrors.Count > 0)
                    {
                        // isReturn is not passed here, so routing warnings always land in
                        // ReplyMessages, even for a return.
                        HandleCreateLabelErrors(reply, createLabelErrors, MessageType.Warning, true);
                        createLabelErrors.Clear();

                        bool isRountingStackAllowed = false;

                        // Group and RalriNia shipments are treated like batch shipments
                        // (BatchDatabaseID 1): the configured batch error label type decides the
                        // outcome instead of prompting the user.
                        if (shipment.GroupShipment != null)
                        {
                            // && binds tighter than ||, so this is true for an enabled group or
                            // for an enabled RalriNia.
                            if (shipment.GroupShipment.Enabled || shipment.GroupShipment.RalriNia != null && shipment.GroupShipment.RalriNia.Enabled)
                            {
                                isRountingStackAllowed = true;
                            }
                        }

                        if (shipment.BatchDatabaseID == 1 || isRountingStackAllowed)
                        {
                            BatchErrorLabelType batchErrorLabelType;
                            // If parsing fails or the value matches no case, generateAddressLabel
                            // stays true and the warnings stay warnings. In that case neither an
                            // address label nor an error label is built from them.
                            Enum.TryParse(GetConfigurationItemValue("Label Type on Batch Error"), out batchErrorLabelType);

                            switch (batchErrorLabelType)
                            {
                                case BatchErrorLabelType.AddressLabel:

                                    // Clearing the flag sends this shipment to the address-label
                                    // step after the try block.
                                    generateAddressLabel = false;

                                    break;
                                case BatchErrorLabelType.ErrorLabel:

                                    // Each message on the return or outbound side becomes an
                                    // Error, so CreateErrorLabel at the end finds it and may queue
                                    // an error label, while no address label is made.
                                    if (isReturn)
                                    {
                                        foreach (PELVAVIOMessage message in reply.ReturnReply.ReplyMessages)
                                        {
                                            message.Type = MessageType.Error;
                                        }
                                    }
                                    else
                                    {
                                        foreach (PELVAVIOMessage message in reply.ReplyMessages)
                                        {
                                            message.Type = MessageType.Error;
                                        }
                                    }

                                    break;
                                case BatchErrorLabelType.NoLabel:

                                    // The reply is marked failed and true is returned, so
                                    // HandleShipment stops before anything is printed.
                                    reply.Error = true;
                                    reply.Shipment = shipment;
                                    error = true;

                                    break;
                            }
                        }
                        else
                        {
                            AllowErrorCorrectionType allowErrorCorrectionType;
                            Enum.TryParse(GetConfigurationItemValue("Allow Error Correction"), out allowErrorCorrectionType);

                            // Outside batch mode, the setting Yes shows a dialog listing every
                            // reply and return message; any other setting goes straight to the
                            // address label.
                            if (allowErrorCorrectionType == AllowErrorCorrectionType.Yes)
                            {
                                string inMessage = String.Empty;

                                if (reply.ReplyMessages.Count > 0)
                                {
                                    foreach (PELVAVIOMessage message in reply.ReplyMessages)
                                    {
                                        // Each message text is appended on its own line, with
                                        // outbound messages first and return messages after them.
                                        inMessage = inMessage + message.Message + Environment.NewLine;
                                    }
                                }

                                if (reply.ReturnReply.ReplyMessages.Count > 0)
                                {
                                    foreach (PELVAVIOMessage message in reply.ReturnReply.ReplyMessages)
                                    {
                                        inMessage = inMessage + message.Message + Environment.NewLine;
                                    }
                                }

                                // The header and footer texts are added only when at least one
                                // message was collected.
                                if (!String.IsNullOrEmpty(inMessage))
                                {
                                    inMessage = Resources.PELVAVIOShippingProvider.EDITSHIPMENT_PREERRORMESSAGE + Environment.NewLine + Environment.NewLine + inMessage + Environment.NewLine;
                                    inMessage += Resources.PELVAVIOShippingProvider.EDITSHIPMENT_POSTERRORMESSAGE;
                                }

                                var service = Container.Resolve<IDialogBoxService>();

                                var dialog = new DialogBox();
                                dialog.Message = inMessage;
                                dialog.Title = Resources.PELVAVIOShippingProvider.EDITSHIPMENT_TITLE;
                                dialog.Buttons.Yes = true;
                                dialog.Buttons.No = true;
                                dialog.Buttons.Ok = false;
                                dialog.Buttons.Cancel = false;

                                // The status dialog is closed before the modal prompt is shown.
                                _Commands.StatusDialogClose();
                                var status = service.Show(dialog);

                                // A No answer flags the error but marks it not to be displayed,
                                // and labelling stops. A Yes answer updates the status line and
                                // builds an address label instead.
                                if (status == DialogBoxStatus.No)
                                {
                                    reply.DoNotDisplayError = true;
                                    reply.Error = true;
                                    reply.Shipment = shipment;
                                    error = true;
                                    _Commands.StatusDialogClose();
                                }
                                else
                                {
                                    UpdateStatus(Resources.PELVAVIOShippingProvider.PRINTING_PACKAGE_PREFIX, shipment.UniqueID);

                                    generateAddressLabel = false;
                                }

                            }
                            else
                            {
                                generateAddressLabel = false;
                            }

                        }
                    }
                    else
                    {
                        // This also runs when the before-create hook cancelled CreateBelronoLabel,
                        // since no errors were added; the shipment then records ExpressLabel with
                        // no label queued.
                        shipment.LabelType = PELVAVIOLabelType.ExpressLabel;
                    }

                }
                catch (Exception ex)
                {
                    // Any exception from the routing-label path becomes a warning and forces the
                    // address-label step, whatever the batch settings are.
                    Log(ex.ToString(), Priority.High, TraceEventType.Error);

                    reply.ReplyMessages.Add(new PELVAVIOMessage(Resources.PELVAVIOShippingProvider.EL_ERROR_MESSAGE_PREFIX + ex.Message, MessageType.Warning));
                    generateAddressLabel = false;
                }

                // The variable name is inverted: false here means an address label must be
                // produced in place of the Belrono label.
                if (generateAddressLabel == false)
                {
                    CreateAddressLabel(ref shipment, PackageIDsToPrint, ref printRequests, ref createLabelErrors);

                    // Address-label problems are reported as errors with the address prefix on the
                    // return or outbound side, so CreateErrorLabel below picks them up.
                    HandleCreateLabelErrors(reply, createLabelErrors, MessageType.Error, false, isReturn);
                }
            }
            else
            {
                CreateAddressLabel(ref shipment, PackageIDsToPrint, ref printRequests, ref createLabelErrors);

                HandleCreateLabelErrors(reply, createLabelErrors, MessageType.Error, false, isReturn);
            }

            //If there is error in fintization,Rating,ConsignmentNoteGeneration or label generation then,
            //Based on configuration generate error label and corrosponding document and
            //update the reply with error messages and change the shipment status
            if (!error)
            {
                // Skipped when labelling must stop; otherwise any Error message now on the reply
                // may turn into a queued error label.
                CreateErrorLabel(shipment, ref printRequests, ref reply, isReturn);
            }

            LogPerformance("End CreateLabels");

            return error;
        }

        /// <summary>
        /// Method to generate error label and its document based on packages with
        /// messages collected till errors
        /// </summary>
        /// <param name="shipment">Instance of shipment</param>
        /// <param name="printRequests">List of PrintItem</param>
        /// <param name="reply">Instance of ShipmentReply</param>
        /// <param name="isReturn">Boolean value, true when it is return shipment</param>
        private void CreateErrorLabel(Shipment shipment, ref List<PrintItem> printRequests, ref ShipmentReply reply, bool isReturn)
        {
            // Outbound error messages are always collected, and for a return the ReturnReply
            // errors are added as well.
            List<PELVAVIOMessage> errorMessages = reply.ReplyMessages.FindAll(k => k.Type == MessageType.Error);

            if (isReturn)
            {
                errorMessages.AddRange(reply.ReturnReply.ReplyMessages.FindAll(k => k.Type == MessageType.Error));
            }

            if (errorMessages != null && errorMessages.Count > 0)
            {
                bool printErrorLabel = false;

                if (isReturn)
                {
                    // The label printer of the matching side decides whether an error label is
                    // printed.
                    printErrorLabel = shipment.Printers.ReturnLabelPrinter.PrintErrorLabel;
                }
                else
                {
                    printErrorLabel = shipment.Printers.LabelPrinter.PrintErrorLabel;
                }

                if (printErrorLabel)
                {
                    CreateErrorLabel(shipment, errorMessages, ref printRequests);

                    // An extra error document is queued when any outbound, RalriNia or return
                    // commercial invoice or consignment note is requested.
                    if (shipment.Documents.OutboundCommericalInvoice || shipment.Documents.OutboundConsignmentNote ||
                       shipment.Documents.RalriNiaCommercialInvoice || shipment.Documents.RalriNiaConsignmentNote ||
                       shipment.Documents.ReturnCommercialInvoice || shipment.Documents.ReturnConsignmentNote)
                    {
                        CreateErrorDocument(shipment, errorMessages, ref printRequests);
                    }
                }
                else
                {
                    // Without an error label, the shipment is marked AddressLabel, its status is
                    // set from package states with an empty response list, and the matching reply
                    // is flagged as failed.
                    shipment.LabelType = PELVAVIOLabelType.AddressLabel;
                    SetStatus(shipment, ref reply, new List<PrintResponse>());
                    if (isReturn)
                    {
                        reply.ReturnReply.Error = true;
                    }
                    else
                    {
                        reply.Error = true;
                    }
                }
            }
        }

        /// <summary>
        /// Method to add error messages to the main reply instance. Errors are in errors list.
        /// </summary>
        /// <param name="reply">Instance of shipmentreply</param>
        /// <param name="errors">String collection of error messages</param>
        /// <param name="messageType">PELVAVIOMessageType instance</param>
        private void HandleCreateLabelErrors(ShipmentReply reply, List<string> errors, MessageType messageType, bool isRouting, bool isReturn = false)
        {
            // Each entry is rewritten in place with the routing or address prefix, so the caller's
            // list holds the prefixed texts afterwards, and all entries are logged together once.
            // For example, two errors produce two messages of the given type and one log entry of
            // two lines.
            if (errors != null && errors.Count > 0)
            {
                string ConcatinatedStream = String.Empty;

                for (int errorCounter = 0; errorCounter < errors.Count; errorCounter++)
                {
                    if (isRouting)
                    {
                        errors[errorCounter] = Resources.PELVAVIOShippingProvider.ROUTING_PREFIX + errors[errorCounter];
                    }
                    else
                    {
                        errors[errorCounter] = Resources.PELVAVIOShippingProvider.ADDRESS_PREFIX + errors[errorCounter];
                    }

                    ConcatinatedStream = ConcatinatedStream + errors[errorCounter] + Environment.NewLine;

                    if (isReturn)
                    {
                        reply.ReturnReply.ReplyMessages.Add(new PELVAVIOMessage(errors[errorCounter], messageType));
                    }
                    else
                    {
                        reply.ReplyMessages.Add(new PELVAVIOMessage(errors[errorCounter], messageType));
                    }
                }
                Log(ConcatinatedStream, Priority.Low, TraceEventType.Verbose);
            }
        }

        #region Create Documents and Print Methods

        /// <summary>
        /// Method to create Documents (i.e. Label, Consignment note and Commercial Invoice) to print its to printer
        /// </summary>
        /// <param name="shipment">Instance of Shipment</param>
        /// <param name="errors">List of PELVAVIOMessage</param>
        /// <param name="printRequests">List of PrintItem (for label printing)</param>
        private void CreateErrorLabel(Shipment shipment, List<PELVAVIOMessage> errors, ref List<PrintItem> printRequests)
        {
            // Only queues the item; nothing is printed here.
            LogPerformance("Start Create Error Label");
            ErrorLabel errorLabel = _ELBuilder.BuildErrorLabel(shipment, errors);
            string serializedXML = _TNTAPIManager.ExpressLabel_SerializeObject<ErrorLabel>(errorLabel);

            printRequests.AddRange(BuildPrintRequest(shipment, serializedXML, DocumentType.ERRORLABEL, false));
            //The actual printing will happen in PrintDocuments().
            LogPerformance("End Create Error Label");
        }

        /// <summary>
        /// Method to create Belrono label using Express label builder and perform  routing instruction also.
        /// </summary>
        /// <param name="shipment">Instance of shipment</param>
        /// <param name="PackageIDsToPrint">Packages to create label for</param>
        /// <param name="currentSender">Instance of CurrentSender</param>
        /// <param name="printRequests">List PrintItem(for label printing)</param>
        /// <param name="errors">List of string</param>
        private void CreateBelronoLabel(Shipment shipment, List<string> PackageIDsToPrint, Sender currentSender, ref List<PrintItem> printRequests, ref List<string> errors)
        {
            LogPerformance("Start CreateBelronoLabel");

            // The request is built before the hook, so handlers can inspect or change it under
            // EXPRESS_LABLE_REQUEST.
            ExpressLabelRequest expressLabelRequest = _ELBuilder.BuildExpressLabelRequest(shipment, PackageIDsToPrint);

            //PELVAVIO_CUSTOMIZABLE - Start
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary.Add("Object", shipment);
            dictionary.Add("DOCUMENT_TYPE", DocumentType.LABELS);
            dictionary.Add("PRINT_REQUEST_LISTS", printRequests);
            dictionary.Add("EXPRESS_LABLE_REQUEST", expressLabelRequest);
            dictionary.Add("PACKAGES_TO_PRINT", PackageIDsToPrint);
            //this event will fire before CreateDocument
            bool result = _LinkIntegration.FireBeforeEvent(dictionary, "PELVAVIO_BEFORE_CREATE_DOCUMENT");

            // A cancelled run returns with no errors added and no label queued, so CreateLabels
            // treats it as successful.
            if (!result) return; //No create label
            //PELVAVIO_CUSTOMIZABLE - END

            List<string> belronoLabelErrors = new List<string>();

            // Local validation runs first, and its problems are copied into the caller's errors
            // list.
            belronoLabelErrors = _TNTAPIManager.ExpressLabel_ValidateGetRoutingLabelRequest(expressLabelRequest);

            if (belronoLabelErrors != null && belronoLabelErrors.Count > 0)
            {
                errors.AddRange(belronoLabelErrors);
                belronoLabelErrors.Clear();
            }

            // The service is called only when errors is empty, which also counts any entries
            // already in the list when this method was entered.
            if (errors.Count <= 0)
            {
                // Credentials are decrypted and set on the API manager before every routing-label
                // request.
                EncryptionManager encryptionManager = new EncryptionManager();
                var username = encryptionManager.DecryptTextRijndael("EXPRESSLABEL_USERNAME", "ENCRYPTED_USERNAME_PLACEHOLDER");
                var password = encryptionManager.DecryptTextRijndael("EXPRESSLABEL_PASSWORD", "ENCRYPTED_PASSWORD_PLACEHOLDER");

                _TNTAPIManager.ExpressLabel_SetUserName(username);
                _TNTAPIManager.ExpressLabel_SetPassword(password);

                string documentType = "ExpressLabel";

                // The reporting data records the document type and the number of requested
                // packages.
                ReportingServiceData reportingServiceData = PopulateReportData(shipment, documentType, PackageIDsToPrint.Count);

                var expressLabelResponse = _TNTAPIManager.ExpressLabel_GetRoutingLabel(expressLabelRequest, currentSender, reportingServiceData);

                // Broken rules take precedence over a fault. For example, a rule with code E1 and
                // description "Bad postcode" adds the prefix followed by "E1 - Bad postcode".
                if (expressLabelResponse.BrokenRules != null && expressLabelResponse.BrokenRules.Count > 0)
                {
                    foreach (var brokenRule in expressLabelResponse.BrokenRules)
                    {
                        string error = Resources.PELVAVIOShippingProvider.EL_ERROR_BROKENRULE_PREFIX + brokenRule.ErrorCode + " - " + brokenRule.ErrorDescription;

                        errors.Add(error);
                    }
                }
                else if (expressLabelResponse.Fault != null && !string.IsNullOrWhiteSpace(expressLabelResponse.Fault.Key))
                {
                    errors.Add(Resources.PELVAVIOShippingProvider.EL_ERROR_FAULT_PREFIX + expressLabelResponse.Fault.Key);
                }
                else
                {
                    // The response is adjusted in three steps before it is serialized: fields from
                    // the request are added, fields are removed according to the shipment, and
                    // then fields are modified.
                    AddMissingLabelFields(ref expressLabelResponse, expressLabelRequest);
                    RemoveLabelFields(ref expressLabelResponse, shipment);
                    ModifyLabelFields(ref expressLabelResponse);
                    var serializedXML = _TNTAPIManager.ExpressLabel_SerializeObject<ExpressLabelResponse>(expressLabelResponse);

                    // The after hook reuses the before-hook dictionary, whose PRINT_REQUEST_LISTS
                    // entry is this same list, now holding the new label items.
                    printRequests.AddRange(BuildPrintRequest(shipment, serializedXML, DocumentType.LABELS, false));
                    //PELVAVIO_CUSTOMIZABLE - START
                    //this event will fire after the label create.
                    _LinkIntegration.FireAfterEvent(dictionary, "PELVAVIO_AFTER_CREATE_DOCUMENT");
                    //PELVAVIO_CUSTOMIZABLE - END
                    //The actual printing will happen in PrintDocuments().
                }
            }

            LogPerformance("End CreateBelronoLabel");
        }
        #endregion
        #endregion
    }
}
