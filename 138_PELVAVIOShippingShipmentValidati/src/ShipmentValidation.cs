/*
 * Checks a shipment before it is sent and returns a ValidationResponse of error messages. Along
 * the way it also fills in defaults and derived values on the shipment it is given.
 * Validate(Shipment) is the main path. It fires an integration before-event that can cancel the
 * run, puts special-service texts in front of the delivery instructions, and classifies the route
 * as EUtoEU, Domestic_NonEU or International. It then runs consignment, address, package and
 * article checks, merges their messages and fires an after-event. Most checks return an empty
 * response at once unless the IValidationOff service resolved from the container reports Enabled.
 * ShipmentType, the two EU flags and TotalCustomsValue are instance state written during Validate
 * and read by later checks, so DetermineEUCountry has to run before those checks.
 */
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PELVAVIO.Shipping.BusinessObjects.Services;

using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;

using PriraVik.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using System.Net.Mail;
using PriraVik.Languages;
using Resources = PriraVik.Languages.Resources;
using Address = PELVAVIO.Shipping.BusinessObjects.Address;
using ILocationProvider = PriraVik.Client.Infrastructure.Services.PELVAVIO.ILocationProvider;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;

namespace PELVAVIO.Shipping.ShipmentValidation.Services
{
    /// <summary>
    /// Validation service behind ITNTShipmentValidation. Results of the last Validate call, such as
    /// ShipmentType, the EU flags and TotalCustomsValue, stay readable on the instance after the
    /// call returns.
    /// </summary>
    public class ShipmentValidation : ITNTShipmentValidation
    {
        private IUnityContainer _Container;
        private ISettingFileProvider _SettingsDatabase;
        /// <summary>
        /// Exposes the process logger that LogPerformance writes to. The value is resolved from the
        /// container in both constructors.
        /// </summary>
        public ITNTShipmentProcessLogging ShippingProcessLogger { get => _ShippingProcessLogger; }


        private ILogger _Logger;
        private IEventAggregator _EventAggregator;
        private IAllowedServiceTypes _AllowedServices;
        private ILocationProvider _LocationService;
        private IEUCountries _EUCountries;
        private ITNTShipmentProcessLogging _ShippingProcessLogger;
        private ITNTShippingProvider _PELVAVIOShippingProvider;
        /// <summary>
        /// Stays null until a customs-controlled or International shipment that has packages is
        /// validated. At that point it is reset to 0 and summed from the articles. In every other
        /// case it keeps whatever value the previous call left.
        /// </summary>
        public decimal? TotalCustomsValue= null ;
        /// <summary>
        /// Resolved from the container on every access rather than stored. Validate uses it twice,
        /// for the before-event and the after-event.
        /// </summary>
        private IIntegrationHelper _LinkIntegration => _Container.Resolve<IIntegrationHelper>();
        /// <summary>
        /// Number of cubic centimetres in a cubic metre. Validate(Package) divides a volume
        /// computed from dimensions by this number.
        /// </summary>
        private const int CubicCMinCubicM = 1000000;
        /// <summary>
        /// Token in the invalid-consignment-number resource text. ValidateConsignmentNumber
        /// replaces it with the required digit count, "8" or "9".
        /// </summary>
        public const string VALIDATE_PLACEHOLDER1 = "{PLACEHOLDER1}";

        /// <summary>
        /// Writes a timing or trace message under the "ShipValid" category. The call is skipped
        /// when no process logger was resolved or when the message is null or empty.
        /// </summary>
        public void LogPerformance(string msg)
        {
            if(_ShippingProcessLogger != null && !string.IsNullOrEmpty(msg))
            {

                _ShippingProcessLogger.LogMessage("ShipValid", msg);
            }
                }

        /// <summary>
        /// Set by DetermineEUCountry from the EU country list. If that list is null or the lookup
        /// throws, this flag and IsReceiverCountryEU keep their previous values.
        /// </summary>
        public bool IsSenderCountryEU = false;
        public bool IsReceiverCountryEU = false;
        
        /// <summary>
        /// Resolves every collaborator from the container, so each service must be registered there
        /// before this class is built.
        /// </summary>
        public ShipmentValidation(IUnityContainer container, ILogger logger)
        {
            _Container = container;
            _Logger = logger;
            _SettingsDatabase = _Container.Resolve<ISettingFileProvider>();
            _EventAggregator = _Container.Resolve<IEventAggregator>();
            _AllowedServices = _Container.Resolve<IAllowedServiceTypes>();
            _LocationService = _Container.Resolve<ILocationProvider>();
            _EUCountries = _Container.Resolve<IEUCountries>();
            _ShippingProcessLogger = _Container.Resolve<ITNTShipmentProcessLogging>();
            _PELVAVIOShippingProvider = _Container.Resolve<ITNTShippingProvider>();

        }
        /// <summary>
        /// Takes most collaborators directly. The shipping provider and the process logger are
        /// still resolved from the container, so the container must be able to supply those two.
        /// </summary>
        public ShipmentValidation(IUnityContainer container, ILogger logger, ISettingFileProvider settingsDB, IEventAggregator eventAggregator,
            IAllowedServiceTypes allowedSvcs, ILocationProvider locProvider,
            IEUCountries euCountries)
        {
            _Container = container;
            _Logger = logger;
            _SettingsDatabase = settingsDB;
            _EventAggregator = eventAggregator;
            _AllowedServices = allowedSvcs;
            _LocationService = locProvider;
            _EUCountries = euCountries;
            _PELVAVIOShippingProvider = _Container.Resolve<ITNTShippingProvider>();
            _ShippingProcessLogger = _Container.Resolve<ITNTShipmentProcessLogging>();
        }

        /// <summary>
        /// Written only by DetermineEUCountry and read by the goods-description, consignment,
        /// article and package checks. If DetermineEUCountry does not assign it, it keeps the value
        /// from an earlier call, or the enum default on a new instance.
        /// </summary>
        public ShipmentType ShipmentType { get; private set; }


        
        /// <summary>
        /// Only truncates DeliveryInstructions, to 200 characters with RalriNia and 60 otherwise. It
        /// never adds messages. The shipment is passed by ref so the caller's variable is updated.
        /// </summary>
        public ValidationResponse ValidateSpecialInstructions(ref Shipment shipment)
        {
            // Like most entry points in this class, this returns an empty response and changes
            // nothing unless the IValidationOff service, resolved anew on every call, reports
            // Enabled.
            if (!_Container.Resolve<IValidationOff>().Enabled) return new ValidationResponse();
            ValidationResponse response = new ValidationResponse();
            // Example: with RalriNia enabled, 250 characters are cut to 200. With it disabled or
            // missing, 75 characters are cut to 60. A RalriNia shipment of 150 characters reaches
            // the else branch, fails its condition and stays as it is.
            if (shipment.GroupShipment.RalriNia.Enabled && shipment.DeliveryInstructions.Length > 200)
                shipment.DeliveryInstructions = shipment.DeliveryInstructions.Substring(0, 200);
            else if ((shipment.GroupShipment == null ||
                shipment.GroupShipment.RalriNia == null || !shipment.GroupShipment.RalriNia.Enabled)
                && shipment.DeliveryInstructions.Length > 60)
                shipment.DeliveryInstructions = shipment.DeliveryInstructions.Substring(0, 60);

            return response;
        }


        /// <summary>
        /// Builds the special-service text that SetDefaults puts in front of the delivery
        /// instructions. For COD on Spanish routes it can also rewrite DeliveryInstructions and the
        /// invoice value directly on the shipment.
        /// </summary>
        public string FormatSpecialInstructions(Shipment shipment)
        {
            string specialInstructions = string.Empty;
            string sSpecialInstructionsTerritoryCode = string.Empty;
            // Nothing is built unless COD, HazMat or DryIce is enabled, even when the code list
            // holds entries.
            if (shipment.SpecialServices.COD.Enabled || shipment.SpecialServices.HazMat.Enabled || shipment.SpecialServices.HazMat.DryIce.Enabled)
            {
                // Each text is appended only if the accumulated string does not already contain
                // it, so a repeated code adds its text once. Texts are joined with no separator,
                // so the spacing between them comes from each text's own trailing space.
                foreach (string serv in shipment.SpecialServices.AppliedSpecialServiceCodes)
                {
                    decimal weight;
                    switch (serv)
                    {
                        case "BB":
                            sSpecialInstructionsTerritoryCode = "Biological Substance Cat.B.";
                            if (string.IsNullOrWhiteSpace(specialInstructions))
                            {
                                specialInstructions = sSpecialInstructionsTerritoryCode;
                            }
                            else if (!specialInstructions.Contains(sSpecialInstructionsTerritoryCode))
                            {
                                specialInstructions += sSpecialInstructionsTerritoryCode;
                            }
                            break;
                        case "CO":  //Cash on Delivery
                            // A zero or negative COD amount adds no text and leaves the invoice
                            // value untouched.
                            if (shipment.SpecialServices.COD.Value.Amount > decimal.Zero)
                            {
                                string collectionCash = shipment.SpecialServices.COD.Value.Amount.ToString() + " " + shipment.SpecialServices.COD.Value.Currency.CurrencyAbbrev + " ";
                                string collectionType = "";
                                // With collection type NONE the type part stays blank, so the COD
                                // text ends in a space. The comparisons below trim that space
                                // away.
                                if (shipment.SpecialServices.COD.CollectionType != CODCollectionType.NONE)
                                    collectionType = shipment.SpecialServices.COD.CollectionType.ToString().ToUpper();

                                // Example: amount 50 in EUR gives "Cash On Delivery 50 EUR "
                                // followed by the upper-cased collection type name.
                                string cod = "Cash On Delivery <COD_value> < COD_currency > < COD_payment >".Replace("<COD_value> < COD_currency > < COD_payment >",
                                    shipment.SpecialServices.COD.Value.Amount.ToString() + " " + shipment.SpecialServices.COD.Value.Currency.CurrencyAbbrev + " " + collectionType);

                                // Example: amount 50 in EUR gives "CONTRA ______REEMBOLSO 50 EUR".
                                string codSpain = "CONTRA ______REEMBOLSO <COD_value> < COD_currency >".Replace("<COD_value> < COD_currency >",
                                    shipment.SpecialServices.COD.Value.Amount.ToString() + " " + shipment.SpecialServices.COD.Value.Currency.CurrencyAbbrev);

                                bool isSendReceiveSpain = false;
                                // A Spanish route means the sender or pickup is in ES and the
                                // receiver or delivery is in ES or PT. Validate uses the same test
                                // at the second COD check.
                                if ((shipment.Sender.Country == "ES" || shipment.Pickup.Country == "ES") && (shipment.Receiver.Country == "ES" || shipment.Receiver.Country == "PT" || shipment.Delivery.Country == "ES" || shipment.Delivery.Country == "PT"))
                                {
                                    isSendReceiveSpain = true;
                                }

                                // When nothing has been built yet, the COD text is skipped if the
                                // user's instructions already contain it, compared
                                // case-insensitively. On a Spanish route the Spanish text then
                                // replaces the COD text instead of being added to it.
                                if (string.IsNullOrWhiteSpace(specialInstructions))
                                {
                                    if (shipment.DeliveryInstructions.ToUpper().Contains(cod.ToUpper().Trim()))
                                    {


                                    }
                                    else
                                    {
                                        specialInstructions = cod;
                                    }
                                    if (isSendReceiveSpain)
                                    {

                                        // When the user's instructions already contain the COD
                                        // text, they are replaced entirely by the Spanish text.
                                        // That text has no space before the amount, for example
                                        // "CONTRA ______REEMBOLSO50 EUR", and the rest of the
                                        // user's text is lost.
                                        if (shipment.DeliveryInstructions.ToUpper().Contains(cod.ToUpper().Trim()))
                                        {
                                            shipment.DeliveryInstructions = "CONTRA ______REEMBOLSO<COD_value> < COD_currency >".Replace("<COD_value> < COD_currency >",
                                                shipment.SpecialServices.COD.Value.Amount.ToString() + " " + shipment.SpecialServices.COD.Value.Currency.CurrencyAbbrev);
                                        }
                                        else
                                        {
                                            specialInstructions = codSpain;
                                        }
                                    }
                                }
                                else
                                {
                                    // When other texts were built first, both the COD text and the
                                    // Spanish text are appended, unlike the empty branch above,
                                    // which keeps only the Spanish text.
                                    if (shipment.DeliveryInstructions.ToUpper().Contains(cod.ToUpper().Trim()))
                                    {


                                    }
                                    else
                                    {
                                        specialInstructions += cod;
                                    }
                                    if (isSendReceiveSpain)
                                    {

                                        if (shipment.DeliveryInstructions.ToUpper().Contains(cod.ToUpper().Trim()))
                                        {
                                            shipment.DeliveryInstructions = "CONTRA ______REEMBOLSO<COD_value> < COD_currency >".Replace("<COD_value> < COD_currency >",
                                                shipment.SpecialServices.COD.Value.Amount.ToString() + " " + shipment.SpecialServices.COD.Value.Currency.CurrencyAbbrev);
                                        }
                                        else
                                        {
                                            specialInstructions += codSpain;
                                        }
                                    }
                                }
                                // Spanish routes take their invoice value and currency from the
                                // COD amount. Validate does the same again when COD is enabled.
                                if (isSendReceiveSpain)
                                {
                                    shipment.InvoiceValue.Amount = shipment.SpecialServices.COD.Value.Amount;
                                    shipment.InvoiceValue.Currency = shipment.SpecialServices.COD.Value.Currency;
                                }
                            }
                            break;


                        case "DI":
                            // The dry-ice weight is put in place of "xx.x". Example: 2.5 gives
                            // "Carbon Dioxide Solid - 2.5kg UN1845 ".
                            weight = shipment.SpecialServices.HazMat.DryIce.Weight;
                            sSpecialInstructionsTerritoryCode = "Carbon Dioxide Solid - xx.xkg UN1845 ".Replace("xx.x", weight.ToString());
                            // A weight of zero or less adds no text, even though the DI code is
                            // present.
                            if (weight > decimal.Zero)
                            {
                                if (string.IsNullOrWhiteSpace(specialInstructions))
                                {
                                    specialInstructions = sSpecialInstructionsTerritoryCode;
                                }
                                else if (!specialInstructions.Contains(sSpecialInstructionsTerritoryCode))
                                {
                                    specialInstructions += sSpecialInstructionsTerritoryCode;
                                }
                            }
                            break;
                        // The EQ, GM and LQ cases each add one fixed text once, in the same way as
                        // BB.
                        case "EQ":
                            sSpecialInstructionsTerritoryCode = "Dangerous goods in Excepted Quantities ";
                            if (string.IsNullOrWhiteSpace(specialInstructions))
                            {
                                specialInstructions = sSpecialInstructionsTerritoryCode;
                            }
                            else if (!specialInstructions.Contains(sSpecialInstructionsTerritoryCode))
                            {
                                specialInstructions += sSpecialInstructionsTerritoryCode;
                            }
                            break;
                        case "GM":
                            sSpecialInstructionsTerritoryCode = "UN3245, GM(M)O ";
                            if (string.IsNullOrWhiteSpace(specialInstructions))
                            {
                                specialInstructions = sSpecialInstructionsTerritoryCode;
                            }
                            else if (!specialInstructions.Contains(sSpecialInstructionsTerritoryCode))
                            {
                                specialInstructions += sSpecialInstructionsTerritoryCode;
                            }
                            break;
                        case "LQ":
                            sSpecialInstructionsTerritoryCode = "Dangerous goods in Limited Quantities ";
                            if (string.IsNullOrWhiteSpace(specialInstructions))
                            {
                                specialInstructions = sSpecialInstructionsTerritoryCode;
                            }
                            else if (!specialInstructions.Contains(sSpecialInstructionsTerritoryCode))
                            {
                                specialInstructions += sSpecialInstructionsTerritoryCode;
                            }
                            break;

                        case "LB":
                            // The text depends on the lithium battery category. A category not
                            // listed here adds nothing for LB.
                            switch (shipment.SpecialServices.HazMat.LithiumBatteryType)
                            {
                                case LithiumBatteryCategories.UN3480:
                                    sSpecialInstructionsTerritoryCode = "UN3480, section II of PI965";
                                    if (string.IsNullOrWhiteSpace(specialInstructions))
                                    {
                                        specialInstructions = sSpecialInstructionsTerritoryCode;
                                    }
                                    else if (!specialInstructions.Contains(sSpecialInstructionsTerritoryCode))
                                    {
                                        specialInstructions += sSpecialInstructionsTerritoryCode;
                                    }
                                    break;

                                case LithiumBatteryCategories.UN3481_Packed:
                                    sSpecialInstructionsTerritoryCode = "UN3481, section II of PI966 ";
                                    if (string.IsNullOrWhiteSpace(specialInstructions))
                                    {
                                        specialInstructions = sSpecialInstructionsTerritoryCode;
                                    }
                                    else if (!specialInstructions.Contains(sSpecialInstructionsTerritoryCode))
                                    {
                                        specialInstructions += sSpecialInstructionsTerritoryCode;
                                    }
                                    break;

                                case LithiumBatteryCategories.UN3481_Contained:
                                    sSpecialInstructionsTerritoryCode = "UN3481, section II of PI967";
                                    if (string.IsNullOrWhiteSpace(specialInstructions))
                                    {
                                        specialInstructions = sSpecialInstructionsTerritoryCode;
                                    }
                                    else if (!specialInstructions.Contains(sSpecialInstructionsTerritoryCode))
                                    {
                                        specialInstructions += sSpecialInstructionsTerritoryCode;
                                    }
                                    break;

                                case LithiumBatteryCategories.UN3090:
                                    sSpecialInstructionsTerritoryCode = "UN3090, section II of PI968";
                                    if (string.IsNullOrWhiteSpace(specialInstructions))
                                    {
                                        specialInstructions = sSpecialInstructionsTerritoryCode;
                                    }
                                    else if (!specialInstructions.Contains(sSpecialInstructionsTerritoryCode))
                                    {
                                        specialInstructions += sSpecialInstructionsTerritoryCode;
                                    }
                                    break;

                                case LithiumBatteryCategories.UN3091_Packed:
                                    sSpecialInstructionsTerritoryCode = "UN3091, section II of PI969";
                                    if (string.IsNullOrWhiteSpace(specialInstructions))
                                    {
                                        specialInstructions = sSpecialInstructionsTerritoryCode;
                                    }
                                    else if (!specialInstructions.Contains(sSpecialInstructionsTerritoryCode))
                                    {
                                        specialInstructions += sSpecialInstructionsTerritoryCode;
                                    }
                                    break;

                                case LithiumBatteryCategories.UN3091_Contained:
                                    sSpecialInstructionsTerritoryCode = "UN3091, section II of PI970";
                                    if (string.IsNullOrWhiteSpace(specialInstructions))
                                    {
                                        specialInstructions = sSpecialInstructionsTerritoryCode;
                                    }
                                    else if (!specialInstructions.Contains(sSpecialInstructionsTerritoryCode))
                                    {
                                        specialInstructions += sSpecialInstructionsTerritoryCode;
                                    }
                                    break;
                            }
                            break;
                    }
                }
            }
            // Returns an empty string when none of the three services is enabled or none of the
            // codes matched a case.
            return specialInstructions;
        }

        /// <summary>
        /// Sends a message to the general logger under this component's category. The call does
        /// nothing when no logger was supplied.
        /// </summary>
        private void Log(string message, Priority priority = Priority.High,
            TraceEventType trace = TraceEventType.Verbose, int logNumber = 0)
        {
            if (_Logger != null)
            {
                _Logger.Log(message, "PELVAVIO Shipment Validation", priority, logNumber, trace);
            }
        }
        /// <summary>
        /// Special service texts are put in front of the user's delivery instructions and then
        /// truncated. Any cut therefore falls on the end of the user's own text first. The limit is
        /// 200 characters with RalriNia and 60 otherwise.
        /// </summary>
        private void SetDefaults(Shipment shipment)
        {
            // If the built text is empty, Contains("") is true, so the instructions stay
            // unchanged. Text that is already present is not added again, so repeated Validate
            // calls do not stack it.
            string specialInstructions = FormatSpecialInstructions(shipment);
            if (!shipment.DeliveryInstructions.Contains(specialInstructions))
                shipment.DeliveryInstructions = specialInstructions + shipment.DeliveryInstructions;

            // Uses the same limits and branch conditions as ValidateSpecialInstructions.
            if (shipment.GroupShipment.RalriNia.Enabled && shipment.DeliveryInstructions.Length > 200)
                shipment.DeliveryInstructions = shipment.DeliveryInstructions.Substring(0, 200);
            else if ((shipment.GroupShipment == null ||
                shipment.GroupShipment.RalriNia == null || !shipment.GroupShipment.RalriNia.Enabled)
                    && shipment.DeliveryInstructions.Length > 60)
                shipment.DeliveryInstructions = shipment.DeliveryInstructions.Substring(0, 60);
            // Document shipments always get "DOCUMENTS" as their goods description, replacing
            // anything the user entered.
            if (shipment.Service.ContentType == CommodityDocuments.Document)
                shipment.GoodDescription = "DOCUMENTS";
        }
        #region Validation

        /// <summary>
        /// This method validates the shipment.  Returns a list of error messages to be displayed on 
        /// the user interface.
        /// </summary>
        /// <param name="shipment">Shipment to validate.</param>
        /// <returns>Validation messages for the shipment.</returns>
        public ValidationResponse Validate(Shipment shipment)
        {
            LogPerformance("Start Validate Shipment");

            // When the gate is off, no integration events fire and no defaults are applied.
            if (!_Container.Resolve<IValidationOff>().Enabled) return new ValidationResponse();



            // The same dictionary is handed to both integration events. The after-event also gets
            // the response under "VALIDATION_RESPONSE", so a handler can read the final messages.
            Dictionary<string, object> Parameters = new Dictionary<string, object>();
            Parameters.Add("Object", shipment);
            // If the before-event returns false, the method returns an empty response and does not
            // fire the after-event.
            bool result = _LinkIntegration.FireBeforeEvent(Parameters, "PELVAVIO_BEFORE_VALIDATION_APPLIED");
            if (!result)
            {
                Log("Shipment Validation canceled by integration");
                return new ValidationResponse();
            }
            ValidationResponse response = new ValidationResponse();
            ValidationResponse tempResponses = new ValidationResponse();
            try
            {

                // The before-event has already run at this point, so integration handlers can
                // receive a null shipment.
                if (shipment == null)
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ShipmentNull, MessageType.Error));
                    return response;
                }
                // SetDefaults runs first so the later length checks see the final instruction
                // text. DetermineEUCountry must run before any check that reads ShipmentType.
                SetDefaults(shipment);
                DetermineEUCountry(shipment);

                // tempResponses is still empty here, so this call adds nothing.
                AddMessages(response, tempResponses);

                // A UK_National sender may ship only to GB, and this is checked only when a
                // receiver is filled in. A sender with any other account type may not ship from GB
                // to GB.
                if (shipment.Sender.AccountType == PELVAVIOAccountType.UK_National && !shipment.Receiver.IsEmpty && shipment.Receiver.Country != "GB")
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.UKNationalAccountError, MessageType.Error));
                }
                else if (shipment.Sender.AccountType != PELVAVIOAccountType.UK_National && (shipment.Sender.Country == "GB") && (shipment.Receiver.Country == "GB"))
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.PELVAVIOStandardGBtoGBAccountError, MessageType.Error));
                }
                if (shipment.SpecialServices.COD.Enabled)
                {
                    CheckCOD(shipment.SpecialServices.COD, response);
                    // Spanish-route COD also sets the invoice to the COD amount and checks it
                    // against a maximum and against the EUR currency.
                    if ((shipment.Sender.Country == "ES" || shipment.Pickup.Country == "ES") && (shipment.Receiver.Country == "ES" || shipment.Receiver.Country == "PT" || shipment.Delivery.Country == "ES" || shipment.Delivery.Country == "PT"))
                    {
                        shipment.InvoiceValue.Amount = shipment.SpecialServices.COD.Value.Amount;
                        shipment.InvoiceValue.Currency = shipment.SpecialServices.COD.Value.Currency.CloneObject();
                        // The maximum is read from a resource string and parsed as an int on each
                        // call. If that string is not numeric, the parse throws and the outer
                        // catch turns the exception into a message.
                        if (shipment.SpecialServices.COD.Value.Amount >  Convert.ToInt32(Resources.PELVAVIOValidation.CODSpainMaxEuros))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.CODSpainMaxEurosExceeded, MessageType.Error));
                        }
                        if (shipment.SpecialServices.COD.Value.Currency.CurrencyAbbrev != "EUR")
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.CODSpainMustBeInEuros, MessageType.Error));
                        }
                    }
                }
                // A product code that is not allowed raises an exception, which the outer catch
                // turns into an error message containing the code. All later checks are skipped,
                // but the after-event still fires.
                bool allowedSvcs = CheckAllowedServices(shipment.Service);

                if (!allowedSvcs)
                {
                    throw new Exception("Product : " + shipment.Service.ProductCode + " is not in list of allowed services");
                }

                // Writes its messages straight into response, unlike the address checks, which
                // return their own response for merging.
                ValidateConsignmentDetails(shipment, response);
                // The sender's AddressType is not set here. A sender left as NONE is validated
                // under the sender rules, the same as the Sender type.
                tempResponses = Validate(shipment.Sender);
                AddMessages(response, tempResponses);

                // EmailAlerts
                if (shipment.SpecialServices.EmailAlerts.Sender && (string.IsNullOrWhiteSpace(shipment.Sender.EmailAddress)))
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.SenderEmailRequiredForNotification, MessageType.Error));
                }

                if (shipment.Receiver.Enabled)
                {
                    // Setting the type makes Validate(Address) apply the receiver rules rather
                    // than the sender rules, which NONE would otherwise select.
                    if (shipment.Receiver.AddressType == PELVAVIOAddressTypes.NONE)
                    {
                        shipment.Receiver.AddressType =  PELVAVIOAddressTypes.Receiver;
                    }
                    if (shipment.SpecialServices.EmailAlerts.Recipient && (string.IsNullOrWhiteSpace(shipment.Receiver.EmailAddress)))
                    {
                        response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ReceiverEmailRequiredForNotification, MessageType.Error));
                    }
                    // Receiver-paid checks apply only when a Returns object exists and is
                    // disabled, and RalriNia is off. With Returns null they are skipped.
                    if (shipment.PaymentType.PaymentType == PaymentTypes.RECIEVER && !shipment.GroupShipment.RalriNia.Enabled && shipment.Returns != null && !shipment.Returns.Enabled)
                    {
                        if (string.IsNullOrWhiteSpace(shipment.Receiver.AccountNumber))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ReceiverAccountRequired, MessageType.Error));
                        }
                        if (string.IsNullOrWhiteSpace(shipment.Receiver.ContactName))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ReceiverContactNameRequired, MessageType.Error));
                        }
                        if ((string.IsNullOrWhiteSpace(shipment.Receiver.Telephone)))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ReceiverPhoneRequired, MessageType.Error));
                        }
                    }

                    // The returns flag only waives the account number in the sender branch. It
                    // changes the result only if this receiver's type is Sender.
                    tempResponses = shipment.Returns != null ? Validate(shipment.Receiver, true) : Validate(shipment.Receiver);
                    AddMessages(response, tempResponses);
                }
                if (shipment.Pickup.Enabled)
                {
                    if (shipment.Pickup.AddressType == PELVAVIOAddressTypes.NONE)
                    {
                        shipment.Pickup.AddressType = PELVAVIOAddressTypes.Pickup;
                    }
                    // Pickup must be in the sender's country, and delivery below must be in the
                    // receiver's country. A mismatch adds an error but the address is still
                    // validated.
                    if (shipment.Sender.Country != shipment.Pickup.Country)
                    {
                        response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.PickupCountryMustBeSameAsSenderCountry, MessageType.Error));
                    }
                    tempResponses = Validate(shipment.Pickup);
                    AddMessages(response, tempResponses);
                }

                if (shipment.Delivery.Enabled)
                {
                    if (shipment.Delivery.AddressType == PELVAVIOAddressTypes.NONE)
                    {
                        shipment.Delivery.AddressType = PELVAVIOAddressTypes.Delivery;
                    }
                    if (shipment.Receiver.Country != shipment.Delivery.Country)
                    {
                        response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.DeliveryCountryMustBeSameAsReceiverCountry, MessageType.Error));
                    }
                    tempResponses = Validate(shipment.Delivery);
                    AddMessages(response, tempResponses);
                }

                // A shipment with no packages gets a single PackagesRequired error and skips the
                // article-count and customs-value checks.
                if (shipment.Packages.Count > 0)
                {
                    if (shipment.IsHaz || shipment.CustomsControlled || this.ShipmentType == ShipmentType.International)
                    {
                        // Counts packages that hold at least one article, not the articles
                        // themselves. Only zero versus non-zero is tested below.
                        int articleCount = 0;
                        foreach (Package package in shipment.Packages)
                        {
                            if (package.Articles.Count > 0)
                            {
                                articleCount++;
                            }
                        }
                        // The hazmat message takes precedence. Because of the else, a hazmat
                        // shipment with no articles never also gets the customs message.
                        if (articleCount == 0 && shipment.SpecialServices.HazMat.Enabled)
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.MustHaveAtLeastOneArticleForHazmat, MessageType.Error));
                        }
                        else if (articleCount == 0 && shipment.DocumentCommodityType == CommodityDocuments.Commodities)
                        {
                            if (shipment.CustomsControlled || this.ShipmentType == ShipmentType.International)
                            {
                                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.MustHaveAtLeastOneArticleForCustomsControlled, MessageType.Error));
                            }
                        }
                        if (shipment.CustomsControlled || this.ShipmentType == ShipmentType.International)
                        {
                            // Customs value is summed again from zero on each run through this
                            // branch, so the result reflects only this shipment.
                            TotalCustomsValue = 0;
                            decimal articleWeight = 0;
                            decimal pkgWeight = 0;    

                            foreach (Package package in shipment.Packages)
                            {
                                 articleWeight = 0;
                                 pkgWeight = 0;
                                // Package weight comes from Weight, not TotalWeight. A missing or
                                // non-positive weight counts as 0, so any positive article weight
                                // then exceeds it.
                                if (package.Weight!=null && package.Weight>0)
                                {
                                    pkgWeight = Convert.ToDecimal(package.Weight);
                                }

                                foreach (PELVAVIOArticle article in package.Articles)
                                {
                                    // Articles with zero or negative weight are left out of the
                                    // weight sum, and articles with zero or negative quantity are
                                    // left out of the value.
                                    if (article.TotalWeight>0)
                                    {
                                        articleWeight = articleWeight + Convert.ToDecimal(article.TotalWeight);
                                    }
                                    if (article.Quantity>0)
                                    {
                                        // Example: an article with quantity 3 and item value 10
                                        // adds 30 to the customs value.
                                        TotalCustomsValue = TotalCustomsValue + (Convert.ToDecimal(article.Quantity) * article.ItemValue.Amount);
                                    }
                                }
                                // Each package is checked on its own. Example: a package weighing
                                // 5 with articles of 3 and 2.5 (5.5 in total) adds an error. Every
                                // package that fails adds its own copy of the message.
                                if (articleWeight > pkgWeight)
                                {
                                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ArticleWeightMoreThanPackageWeight, MessageType.Error));
                                }
                            }
                            // Example: articles worth 120 in total against an invoice value of 100
                            // add an error. A null invoice amount is not possible here because
                            // Amount is compared as a decimal.
                            if(TotalCustomsValue > shipment.InvoiceValue.Amount)
                            {
                                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.CustomValueMayNotExceedInvoiceValue, MessageType.Error));
                            }

                        }
                    }
                }
                else
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.PackagesRequired, MessageType.Error));
                }

                ValidateGoodsDescription(shipment, response);

                #region Packages
                bool validArticleFound = false;
                List<ValidationResponse> previousValidationResponses = new List<ValidationResponse>();

                foreach (Package package in shipment.Packages)
                {
                    // Package checks run only when a service is set, because the content type
                    // comes from it.
                    if (shipment.Service != null)
                    {
                        tempResponses = Validate(package, shipment.Service.ContentType);
                        AddMessages(response, tempResponses);
                    }



                    // For hazmat shipments the aim is one complete article across all packages.
                    // Once an article passes ValidateHazFields, the remaining packages skip
                    // article checks entirely.
                    if ((package.Articles != null && package.Articles.Count > 0) && !validArticleFound)
                    {
                        if (shipment.SpecialServices.HazMat != null)
                        {
                            if (shipment.IsHaz)
                            {
                                foreach (PELVAVIOArticle article in package.Articles)
                                {
                                    tempResponses = ValidateHazFields(article);
                                    // An article with no hazmat errors ends the search and
                                    // discards any errors collected so far.
                                    if (tempResponses.Messages.Count == 0)
                                    {
                                        validArticleFound = true;
                                        previousValidationResponses.Clear();
                                        break;
                                    }
                                    else if (previousValidationResponses.Count == 1)
                                    {
                                        if (tempResponses.Messages.Count < previousValidationResponses[0].Messages.Count)
                                        {
                                            previousValidationResponses.Clear();
                                            previousValidationResponses.Add(tempResponses);
                                        }
                                    }
                                    else previousValidationResponses.Add(tempResponses);
                                }
                            }
                            else
                            {
                                // For non-hazmat shipments every article in every package is
                                // validated, because validArticleFound is set only on the hazmat
                                // path.
                                foreach (PELVAVIOArticle article in package.Articles)
                                {
                                    tempResponses = Validate(article, shipment.Service.ContentType, shipment.CustomsControlled, false);
                                    AddMessages(response, tempResponses);
                                }
                            }
                        }
                    }
                }
                // Only the least-failing hazmat article's errors are reported, not the errors of
                // every article.
                if (previousValidationResponses.Count > 0)
                    AddMessages(response, previousValidationResponses[0]);
                #endregion

                CheckFieldLength(shipment, response);

            }
            catch (Exception ex)
            {
                // The message starts with this method's name, "Validate", followed by the
                // exception text, and is both logged and shown to the user. The after-event below
                // still runs.
                _Logger.Log(MethodBase.GetCurrentMethod().Name + Environment.NewLine + ex.Message, "PELVAVIO Shipment Validation", Priority.Medium);
                response.Messages.Add(new PELVAVIOMessage(MethodBase.GetCurrentMethod().Name + Environment.NewLine + ex.Message, MessageType.Error));
            }

            Parameters.Add("VALIDATION_RESPONSE", response);
            _LinkIntegration.FireAfterEvent(Parameters, "PELVAVIO_AFTER_VALIDATION_APPLIED");

            LogPerformance("End Validate Shipment");
            return response;
        }

        /// <summary>
        /// Checks the four fields a dangerous-goods article must carry. Validate compares the
        /// number of messages returned here to pick the article closest to complete.
        /// </summary>
        private ValidationResponse ValidateHazFields(PELVAVIOArticle article)
        {
            ValidationResponse response = new ValidationResponse();

            if (string.IsNullOrWhiteSpace(article.Description))
            {
                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ArticleDescriptionRequired, MessageType.Error));
            }

            if (article.Quantity == 0)
            {
                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ArticleQuantityRequired, MessageType.Error));
            }

            if (string.IsNullOrWhiteSpace(article.UNNumber))
            {
                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ArticleUNNumberRequired, MessageType.Error));
            }

            if (string.IsNullOrWhiteSpace(article.PackingGroup))
            {
                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ArticlePackingGroupRequired, MessageType.Error));
            }
            return response;
        }

        /// <summary>
        /// Looks up the consignment number in the shipping provider and waits synchronously for the
        /// result. The lookup is skipped only for a consolidated shipment that already has a
        /// DatabaseID, or when there is no number (null or empty).
        /// </summary>
        public ValidationResponse ValidateDuplicateConsignmentNumber(Shipment shipment)
        {
            // Returns an empty response when no lookup is made or the number is not found.
            ValidationResponse response = new ValidationResponse();

            // Example: a consolidated shipment with DatabaseID 42 skips the lookup, while an
            // unsaved consolidated shipment is still checked.
            if ((!shipment.Consolidated || !shipment.DatabaseID.HasValue) && !string.IsNullOrEmpty(shipment.ConsignmentNumber))
            {


                // The call blocks the calling thread until the provider answers. An exception from
                // the provider is not caught in this method.
                DatabaseMessage<bool> ret = _PELVAVIOShippingProvider.ConsignmentNumberExists(shipment.ConsignmentNumber).GetAwaiter().GetResult();
                if (ret.Result)
                {
                    // The two resource texts are joined with a line break into one error message.
                    String msg = Resources.PELVAVIOValidation.DuplicateConsignmentNumber1 + Environment.NewLine;
                    msg += Resources.PELVAVIOValidation.DuplicateConsignmentNumber2;
                    response.Messages.Add(new PELVAVIOMessage(msg, MessageType.Error));
                }
            }

            return response;
        }

        /// <summary>
        /// Sets the two EU flags and ShipmentType from the sender and receiver country codes.
        /// Returns without changing anything when the gate is off.
        /// </summary>
        private void DetermineEUCountry(Shipment shipment)
        {
            if (!_Container.Resolve<IValidationOff>().Enabled) return;
            try
            {
                if (_EUCountries != null)
                {
                    // Country codes are matched exactly, so the comparison is case-sensitive.
                    if (_EUCountries.Countries.Count(k => k.Code == shipment.Sender.Country) > 0)
                    {
                        IsSenderCountryEU = true;
                    }
                    else
                    {
                        IsSenderCountryEU = false;
                    }
                    if (_EUCountries.Countries.Count(k => k.Code == shipment.Receiver.Country) > 0)
                    {
                        IsReceiverCountryEU = true;
                    }
                    else
                    {
                        IsReceiverCountryEU = false;
                    }
                    // The EU check comes first, so DE to DE counts as EUtoEU, CH to CH as
                    // Domestic_NonEU, and both DE to US and US to DE as International.
                    if (IsSenderCountryEU && IsReceiverCountryEU)
                    {
                        this.ShipmentType = ShipmentType.EUtoEU;
                    }
                    else if (shipment.Sender.Country == shipment.Receiver.Country)
                    {
                        this.ShipmentType = ShipmentType.Domestic_NonEU;
                    }
                    else
                    {
                        this.ShipmentType = ShipmentType.International;
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception the flags may be partly updated and ShipmentType keeps its
                // earlier value.
                _Logger.Log(MethodBase.GetCurrentMethod().Name + Environment.NewLine + ex.Message, "PELVAVIO Shipment Validation", Priority.Medium);
            }
        }

        /// <summary>
        /// A goods description is required only for non-hazmat, non-document, non-customs EUtoEU or
        /// Domestic_NonEU shipments. International shipments describe goods on the articles
        /// instead. The length limit is 100 characters with RalriNia and 30 otherwise, and it applies
        /// to every non-hazmat shipment.
        /// </summary>
        private void ValidateGoodsDescription(Shipment shipment, ValidationResponse response)
        {
            if (!_Container.Resolve<IValidationOff>().Enabled) return;
            try
            {
                // A null Service or SpecialServices, or an enabled HazMat, skips both the required
                // check and the length check.
                if (shipment.Service != null && shipment.SpecialServices != null && !shipment.SpecialServices.HazMat.Enabled)
                {
                    if ((this.ShipmentType == ShipmentType.EUtoEU || this.ShipmentType == ShipmentType.Domestic_NonEU) && !shipment.CustomsControlled && shipment.Service.ContentType == CommodityDocuments.Commodities)
                    {
                        if (string.IsNullOrWhiteSpace(shipment.GoodDescription))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.GoodsDescriptionRequired, MessageType.Error));
                        }

                    }

                    // A null description throws at Length. The catch logs it, so any required
                    // message already added stays, but no length message is added.
                    if (shipment.GroupShipment.RalriNia.Enabled)
                    {
                        if (shipment.GoodDescription.Length > 100)
                        {
                            // The limit is placed into the resource text in place of "<Length>".
                            // Example: a 35-character description without RalriNia reports 30.
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.GoodsDescriptionLengthError.Replace("<Length>", "100"), MessageType.Error));
                        }
                    }
                    else if (shipment.GoodDescription.Length > 30)
                    {
                        response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.GoodsDescriptionLengthError.Replace("<Length>", "30"), MessageType.Error));
                    }
                }
            }
            catch (Exception ex)
            {
                _Logger.Log(MethodBase.GetCurrentMethod().Name + Environment.NewLine + ex.Message, "PELVAVIO Shipment Validation", Priority.Medium);
            }
        }
        private void ValidateConsignmentDetails(Shipment shipment, ValidationResponse response)
        {
            LogPerformance("Start Validate Consignment Details");
            // The start is logged even when the gate returns early, but the end is not.
            if (!_Container.Resolve<IValidationOff>().Enabled) return;
            try
            {
                // A service without a product code or without a description counts as missing. If
                // Service is null, reading ContentType below throws and the catch skips the
                // remaining checks.
                if (shipment.Service == null || string.IsNullOrEmpty(shipment.Service.ProductCode) || string.IsNullOrEmpty(shipment.Service.Description))
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ConsignmentServiceCodeRequired, MessageType.Error));
                }
                // Adds service-option errors before the defaults below are applied.
                CheckServiceOptions(shipment, response);
                // The ship date falls back to the current local time only when its string form is
                // blank.
                if (string.IsNullOrWhiteSpace(shipment.ShipDate.ToString()))
                {
                    shipment.ShipDate = DateTime.Now;
                }
                // Sender-pays becomes the payment type only when the current value's string form
                // is blank.
                if (string.IsNullOrWhiteSpace(shipment.PaymentType.PaymentType.ToString()))
                {
                    shipment.PaymentType.PaymentType = PaymentTypes.SENDER;
                }

                // Document shipments skip every invoice and insurance check below.
                if (shipment.Service.ContentType == CommodityDocuments.Commodities)
                {
                    // Customs-controlled or International commodities always need an invoice
                    // currency and a non-zero value, whether or not insurance is enabled.
                    if (shipment.CustomsControlled || this.ShipmentType == ShipmentType.International)
                    {
                        if (string.IsNullOrWhiteSpace(shipment.InvoiceValue.Currency.CurrencyAbbrev))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ConsignmentInvoiceCurrencyRequired, MessageType.Error));
                        }
                        if (shipment.InvoiceValue.Amount == decimal.Zero)
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ConsignmentInvoiceValueRequired, MessageType.Error));
                        }
                        // UK_National senders skip both insurance-amount checks.
                        if (shipment.SpecialServices.Insurance.Enabled && !(shipment.Sender.AccountType == PELVAVIOAccountType.UK_National))
                        {
                            if (shipment.SpecialServices.Insurance.Amount == decimal.Zero)
                            {
                                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ConsignmentInsuranceValueRequired, MessageType.Error));
                            }
                            // Insurance may be at most 110 percent of the invoice value. Example:
                            // an invoice of 100 allows 110, and 110.01 adds an error.
                            if (shipment.SpecialServices.Insurance.Amount > shipment.InvoiceValue.Amount * (Convert.ToDecimal(1.1)))
                            {
                                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ConsignmentInsuranceExceedsMaxValueAllowed, MessageType.Error));
                            }
                        }
                    }
                    else if (shipment.SpecialServices.Insurance.Enabled)
                    {
                        if (shipment.InvoiceValue.Currency.CurrencyNumber==0)
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ConsignmentInvoiceCurrencyRequired, MessageType.Error));
                        }
                        if (shipment.InvoiceValue.Amount == decimal.Zero)
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ConsignmentInvoiceValueRequired, MessageType.Error));
                        }
                        if (!(shipment.Sender.AccountType == PELVAVIOAccountType.UK_National))
                        {
                            if (shipment.SpecialServices.Insurance.Amount == decimal.Zero)
                            {
                                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ConsignmentInsuranceValueRequired, MessageType.Error));
                            }
                            if (shipment.SpecialServices.Insurance.Amount > shipment.InvoiceValue.Amount * (Convert.ToDecimal(1.1)))
                            {
                                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ConsignmentInsuranceExceedsMaxValueAllowed, MessageType.Error));
                            }
                        }
                    }
                }

            }

            catch (Exception ex)
            {
                _Logger.Log(MethodBase.GetCurrentMethod().Name + Environment.NewLine + ex.Message, "PELVAVIO Shipment Validation", Priority.Medium);
            }

            LogPerformance("End Validate Consignment Details");
        }
        /// <summary>
        /// Copies each message from the second response into the first, in order, adding references
        /// to the same message objects.
        /// </summary>
        private static void AddMessages(ValidationResponse response, ValidationResponse tempResponses)
        {
            if (tempResponses.Messages.Count > 0)
            {
                foreach (PELVAVIOMessage msg in tempResponses.Messages)
                {
                    response.Messages.Add(msg);
                }
            }
        }
        /// <summary>
        /// This method validates the package.  It validates all required fields are complete.  
        /// Returns a list of error messages to be displayed on the user interface if 
        /// validation failed.
        /// </summary>
        /// <param name="p">Package to be validated</param>
        /// <returns>Validation messages for the package.</returns>
        public ValidationResponse Validate(Package p, CommodityDocuments contentType)
        {
            LogPerformance("Start Validate Package");
            // Package checks mutate the package as well: they fill in a default description for
            // documents and derive the total weight and volume.
            if (!_Container.Resolve<IValidationOff>().Enabled) return new ValidationResponse();
            ValidationResponse response = new ValidationResponse();
            try
            {
                // A blank description on a document package gets the default document text instead
                // of an error.
                if (string.IsNullOrWhiteSpace(p.PackagingDescription))
                {
                    if (contentType == CommodityDocuments.Document)
                    {
                        p.PackagingDescription = Resources.PELVAVIOValidation.PackageDefaultPackageDescriptionForDocuments;
                    }
                    else
                    {
                        response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.PackageDescriptionRequired, MessageType.Error));
                    }
                }

                // Valid quantities run from 1 to 99. A quantity of 0 or 100 each adds one error.
                if (p.Quantity < 1)
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.PackageQuantityMin, MessageType.Error));
                }
                if (p.Quantity > 99)
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.PackageQuantityMax, MessageType.Error));
                }
                // An existing non-zero TotalWeight is kept. Otherwise it comes from Weight.
                // Example: quantity 3 at 2.5 gives 7.5. If both values are missing or zero, an
                // error is added.
                if (!p.TotalWeight.HasValue || p.TotalWeight == 0)
                {
                    if (!p.Weight.HasValue || p.Weight == 0)
                    {
                        response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.PackageWeightRequired, MessageType.Error));
                    }
                    else
                    {
                        p.TotalWeight = p.Quantity * p.Weight.Value;
                    }
                }

                // Volume is derived only for commodities with no non-zero TotalVolume. Document
                // packages never get a volume error.
                if (!p.TotalVolume.HasValue || p.TotalVolume == 0)
                {
                    if (contentType == CommodityDocuments.Commodities)
                    {
                         
                        if (!p.Volume.HasValue || p.Volume == 0)
                        {
                            // All three dimensions must be set and positive. A single missing or
                            // zero dimension adds a volume error.
                            if (p.Dimensions.Length.HasValue && p.Dimensions.Width.HasValue && p.Dimensions.Height.HasValue && p.Dimensions.Length.Value > 0 && p.Dimensions.Width.Value > 0 && p.Dimensions.Height.Value > 0)
                            {
                                // Example: 50 by 40 by 30 gives 60000, which the lines below turn
                                // into 0.06 cubic metres, rounded to 3 decimals.
                                p.Volume = p.Dimensions.Length * p.Dimensions.Width * p.Dimensions.Height;
                                if (p.Volume > 0)
                                {
                                    // Volume here is in cubic centimetres; convert it to cubic metres, rounded.
                                    p.Volume = Convert.ToDecimal(p.Volume) / Convert.ToDecimal(CubicCMinCubicM);
                                    p.Volume = Math.Round((decimal)p.Volume,3);
                                }
                                // Example: quantity 2 at 0.06 gives a total volume of 0.12.
                                p.TotalVolume = p.Quantity * (decimal)p.Volume;
                            }
                            else
                            {
                                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.PackageVolumeRequired, MessageType.Error));
                            }
                        }
                        else
                        {
                            // A Volume already on the package is multiplied by the quantity as
                            // given, without the centimetre-to-metre conversion above.
                            p.TotalVolume = p.Quantity * (decimal)p.Volume;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _Logger.Log(MethodBase.GetCurrentMethod().Name + Environment.NewLine + ex.Message, "PELVAVIO Shipment Validation", Priority.Medium);
            }

            LogPerformance("End Validate Package");
            return response;
        }

        /// <summary>
        /// This method validates the article.  It validates all required fields are complete for a non-document 
        /// shipment.  Returns a list of error messages to be displayed on the user interface if 
        /// validation failed.
        /// </summary>
        /// <param name="c">Article to be validated</param>
        /// <returns>Validation messages for the article.</returns>
        public ValidationResponse Validate(PELVAVIOArticle c, CommodityDocuments contentType, bool customsControl, bool HazShipment)
        {
            LogPerformance("Start Validate Article");
            // Returns an empty response when the gate is off, and also for documents or any
            // content type other than commodities.
            if (!_Container.Resolve<IValidationOff>().Enabled) return new ValidationResponse();
            ValidationResponse response = new ValidationResponse();
            try
            {
                switch (contentType)
                {
                    case CommodityDocuments.Commodities:
                        // Commodities that are neither customs-controlled nor International skip
                        // the description and field checks, but the customs documents below are
                        // still checked.
                        if (customsControl || this.ShipmentType == ShipmentType.International)
                        {
                            if (string.IsNullOrWhiteSpace(c.InvoiceDescription1))
                            {
                                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ArticleInvoiceDescription1Required, MessageType.Error));
                            }
                            CheckForMissingArticleFields(c, response, contentType, customsControl, HazShipment);
                        }
                        break;
                    case CommodityDocuments.Document:
                    default:
                        return response;
                }

                // Each enabled customs document adds its own export licence error. An article with
                // all three documents enabled and no licence therefore gets three identical
                // messages.
                if (c.CertificateOfOrigin.Enabled)
                {
                    if (string.IsNullOrWhiteSpace(c.CertificateOfOrigin.Number))
                    {
                        response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.CustomsDocumentsCOONumberRequired, MessageType.Error));
                    }
                    if (string.IsNullOrWhiteSpace(c.ExportLicense.LicenseNumber))
                    {
                        response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.CustomsDocumentsExportLicenseRequired, MessageType.Error));
                    }
                }
                // An enabled export declaration needs a number, a city and a date.
                if (c.ExportDeclaration.Enabled)
                {
                    if (string.IsNullOrWhiteSpace(c.ExportDeclaration.Number))
                    {
                        response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.CustomsDocumentsExpDecNumberRequired, MessageType.Error));
                    }
                    if (string.IsNullOrWhiteSpace(c.ExportDeclaration.CityName))
                    {
                        response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.CustomsDocumentsExpDecCityRequired, MessageType.Error));
                    }
                    if (!c.ExportDeclaration.Date.HasValue)
                    {
                        response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.CustomsDocumentsExpDecDateRequired, MessageType.Error));
                    }
                    if (string.IsNullOrWhiteSpace(c.ExportLicense.LicenseNumber))
                    {
                        response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.CustomsDocumentsExportLicenseRequired, MessageType.Error));
                    }
                }
                // An enabled TMRN needs a number, a city and a date, like the export declaration.
                if (c.TMRN.Enabled)
                {
                    if (string.IsNullOrWhiteSpace(c.TMRN.Number))
                    {
                        response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.CustomsDocumentsMRNNumberRequired, MessageType.Error));
                    }
                    if (string.IsNullOrWhiteSpace(c.TMRN.CityName))
                    {
                        response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.CustomsDocumentsMRNCityRequired, MessageType.Error));
                    }
                    if (!c.TMRN.Date.HasValue)
                    {
                        response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.CustomsDocumentsMRNDateRequired, MessageType.Error));
                    }
                    if (string.IsNullOrWhiteSpace(c.ExportLicense.LicenseNumber))
                    {
                        response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.CustomsDocumentsExportLicenseRequired, MessageType.Error));
                    }
                }
            }
            catch (Exception ex)
            {
                _Logger.Log(MethodBase.GetCurrentMethod().Name + Environment.NewLine + ex.Message, "PELVAVIO Shipment Validation", Priority.Medium);
            }
            LogPerformance("End Validate Article");
            return response;
        }

        /// <summary>
        /// Adds errors for missing article fields and fills in the derived total weight and customs
        /// value. Exceptions are logged and end the checks early.
        /// </summary>
        private void CheckForMissingArticleFields(PELVAVIOArticle c, ValidationResponse response, CommodityDocuments contentType, bool customsControl, bool haz)
        {

            try
            {
                if (string.IsNullOrWhiteSpace(c.Description))
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ArticleDescriptionRequired, MessageType.Error));
                }
                if (c.Quantity == 0)
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ArticleQuantityRequired, MessageType.Error));
                }
                // TotalWeight is derived only when it is 0. Example: quantity 4 at an item weight
                // of 0.5 gives 2.0. A zero item weight adds an error and derives nothing.
                if (c.ItemWeight == 0)
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ArticleItemWeightRequired, MessageType.Error));
                }
                else
                {
                    if (c.TotalWeight == 0)
                    {
                        c.TotalWeight = (double)c.Quantity * c.ItemWeight;
                    }
                }
                if (c.ItemValue == null || c.ItemValue.Amount == decimal.Zero)
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ArticleItemValueRequired, MessageType.Error));
                }
                else
                {
                    // Customs value is derived only when the object exists and its amount is zero.
                    // Example: quantity 3 at 10 gives 30.
                    if (c.CustomsValue != null && c.CustomsValue.Amount == decimal.Zero)
                    {
                        c.CustomsValue.Amount = Convert.ToDecimal(c.Quantity) * c.ItemValue.Amount;
                    }
                }
                // A tariff code is required for customs-controlled or International commodities,
                // and also for hazmat commodity articles. Validate passes false for hazmat, so
                // from that caller only the first rule applies.
                if (contentType == CommodityDocuments.Commodities)
                {
                    if (customsControl || this.ShipmentType == ShipmentType.International)
                    {
                        if (string.IsNullOrWhiteSpace(c.HarmonizedCode))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ArticleTariffCodeRequired, MessageType.Error));
                        }
                    }
                    else if (haz)
                    {
                        if (string.IsNullOrWhiteSpace(c.HarmonizedCode))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ArticleTariffCodeRequired, MessageType.Error));
                        }
                    }
                }
                // Origin country is required in every case that reaches this method.
                if (string.IsNullOrWhiteSpace(c.OriginCountryCode))
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ArticleOriginCountryRequired, MessageType.Error));
                }
            }
            catch (Exception ex)
            {
                _Logger.Log(MethodBase.GetCurrentMethod().Name + Environment.NewLine + ex.Message, "PELVAVIO Shipment Validation", Priority.Medium);
            }
        }

        /// <summary>
        /// Checks the return receiver's contact details and, when the sender pays, the sender
        /// account.
        /// </summary>
        public ValidationResponse Validate(Returns c)
        {
            LogPerformance("Start Validate Returns");
            if (!_Container.Resolve<IValidationOff>().Enabled) return new ValidationResponse();
            ValidationResponse response = new ValidationResponse();
            try
            {
                // A null Returns adds an error, then the next line throws. The empty catch below
                // ends the checks, so the response holds only that error.
                if (c == null)
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.AddressNull, MessageType.Error));
                }
                if (string.IsNullOrWhiteSpace(c.Receiver.CompanyName))
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ReceiverCompanyRequired, MessageType.Error));
                }
                if (string.IsNullOrWhiteSpace(c.Receiver.ContactName))
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ReceiverContactNameRequired, MessageType.Error));
                }
                if (string.IsNullOrWhiteSpace(c.Receiver.Address1))
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ReceiverAddress1Required, MessageType.Error));
                }
                if (string.IsNullOrWhiteSpace(c.Receiver.Country))
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ReceiverCountryRequired, MessageType.Error));
                }
                if (string.IsNullOrWhiteSpace(c.Receiver.Telephone))
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ReceiverPhoneRequired, MessageType.Error));
                }
                // The sender account is required only when the returns payment type is SENDER.
                if (c.PaymentType == PaymentTypes.SENDER && string.IsNullOrWhiteSpace(c.SenderAccountNumber))
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.SenderAccountRequired, MessageType.Error));
                }
            }
            catch (Exception)
            {
            }
            // Exceptions in the checks above are discarded without logging. The response keeps
            // whatever messages were added before the throw.
            LogPerformance("End Validate Returns");
            return response;
        }
        /// <summary>
        /// Validates the format and the check digit of the consignment number.
        /// </summary>
        /// <param name="consignmentNumber"></param>
        /// <returns></returns>
        public ValidationResponse ValidateConsignmentNumber(string consignmentNumber, PELVAVIOAccountType accountType)
        {
            // This check runs regardless of the IValidationOff gate.
            LogPerformance("Start Validate Consignment Number");
            ValidationResponse response = new ValidationResponse();
            string message = string.Empty;
            switch (accountType)
            {
                case PELVAVIOAccountType.UK_National:
                    // UK_National numbers need exactly 8 digits and have no check digit.
                    if (string.IsNullOrWhiteSpace(consignmentNumber) || consignmentNumber.Length != 8 || !Regex.IsMatch(consignmentNumber, @"^\d+$"))
                    {
                        message = Resources.PELVAVIOShippingProvider.INVALID_CONSIGNMENT_NUMBER_MESSAGE.Replace(VALIDATE_PLACEHOLDER1, "8");

                    }
                    break;
                default:
                    // All other account types need exactly 9 digits, the last being a check digit
                    // over the first 8.
                    if (string.IsNullOrWhiteSpace(consignmentNumber) || consignmentNumber.Length != 9 || !Regex.IsMatch(consignmentNumber, @"^\d+$"))
                    {
                        message = Resources.PELVAVIOShippingProvider.INVALID_CONSIGNMENT_NUMBER_MESSAGE.Replace(VALIDATE_PLACEHOLDER1, "9");

                    }
                    else
                    {

                    bool validConsignment = false;
                    string baseConsignmentNumber = consignmentNumber.Substring(0, 8);
                    string testConsignmentNumber = string.Empty;
                    // The number is accepted if either the mod-7 or the mod-11 check digit
                    // matches. Example: 123456785 fails mod-7, which gives 123456782, but passes
                    // mod-11.
                    testConsignmentNumber = ModifyConsignmentNumberMod7(baseConsignmentNumber);
                    if (string.Compare(consignmentNumber, testConsignmentNumber) == 0)
                    {
                        validConsignment = true;
                    }
                    else
                    {
                        testConsignmentNumber = ModifyConsignmentNumberMod11(baseConsignmentNumber);
                        if (string.Compare(consignmentNumber, testConsignmentNumber) == 0)
                        {
                            validConsignment = true;
                        }
                    }
                    if (!validConsignment)
                    {
                        message = Resources.PELVAVIOShippingProvider.CONSIGNMENT_NUMBER_INVALID_CHECK_DIGIT_MESSAGE;
                    }
                    }
                    break;
            }
            // At most one message is added, either for the format or for the check digit.
            if (message != string.Empty)
            {
                response.Messages.Add(new PELVAVIOMessage(message, MessageType.Error));
            }
            LogPerformance("End Validate Consignment Number");
            return response;
        }

        /// <summary>
        /// Appends a weighted mod-11 check digit to an 8-digit string. The weights are 8, 6, 4, 2,
        /// 3, 5, 9 and 7 by position. Example: 12345678 gives 204, which leaves remainder 6, so the
        /// digit is 5.
        /// </summary>
        private string ModifyConsignmentNumberMod11(string consignmentNumber)
        {
            // Parsing the whole string fails for anything that is not an integer.
            int tempConsignmentNumber = Convert.ToInt32(consignmentNumber);
            int imdValue = (Convert.ToInt32(consignmentNumber.Substring(0, 1)) * 8);
            
            imdValue = imdValue + (Convert.ToInt32(consignmentNumber.Substring(1, 1)) * 6);
            imdValue = imdValue + (Convert.ToInt32(consignmentNumber.Substring(2, 1)) * 4);
            imdValue = imdValue + (Convert.ToInt32(consignmentNumber.Substring(3, 1)) * 2);
            imdValue = imdValue + (Convert.ToInt32(consignmentNumber.Substring(4, 1)) * 3);
            imdValue = imdValue + (Convert.ToInt32(consignmentNumber.Substring(5, 1)) * 5);
            imdValue = imdValue + (Convert.ToInt32(consignmentNumber.Substring(6, 1)) * 9);
            imdValue = imdValue + (Convert.ToInt32(consignmentNumber.Substring(7, 1)) * 7);
            // The fractional part of the division, multiplied by 11 and rounded, gives the
            // remainder. Example: 204 divided by 11 is 18.545, and 0.545 times 11 is 6.
            double divValue = imdValue / 11.0;
            divValue = divValue - (imdValue / 11);

            imdValue = (int)Math.Round(divValue * 11);
            imdValue = 11 - imdValue;

            // Remainder 1 maps through 10 to 0, and remainder 0 maps through 11 to 5, so the digit
            // is always a single character.
            switch (imdValue)
            {
                case 10:
                    imdValue = 0;
                    break;
                case 11:
                    imdValue = 5;
                    break;
            }
            consignmentNumber += imdValue.ToString();

            return consignmentNumber;
        }

        /// <summary>
        /// Appends the remainder of the number divided by 7. Example: 12345678 is 7 times 1763668
        /// plus 2, giving 123456782.
        /// </summary>
        private string ModifyConsignmentNumberMod7(string consignmentNumber)
        {
            int tempConsignmentNumber = Convert.ToInt32(consignmentNumber);
            int imdValue = tempConsignmentNumber / 7 * 7;
            int check = tempConsignmentNumber - imdValue;
            consignmentNumber += check.ToString();

            return consignmentNumber;
        }

        /// <summary>
        /// This method validates an address depending on the address type.  It validates the required
        /// fields are complete for that type. Returns a list of error messages to be displayed on the user interface if 
        /// validation failed.
        /// </summary>
        /// <param name="c">Address to be validated</param>
        /// <returns>Validation messages for the address.</returns>
        public ValidationResponse Validate(Address c,bool returns=false)
        {
            LogPerformance("Start Validate Address");
            // Rules depend on AddressType. An AddressType not covered by the switch passes with no
            // messages.
            if (!_Container.Resolve<IValidationOff>().Enabled) return new ValidationResponse();
            ValidationResponse response = new ValidationResponse();
            try
            {
                // A null address adds an error, then reading AddressType throws. The catch logs
                // it, so the response holds only that error.
                if (c == null)
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.AddressNull, MessageType.Error));
                }

                bool validEmail = false;
                switch (c.AddressType)
                {
                    case PELVAVIOAddressTypes.NONE:
                    // An untyped address is checked as a sender, which requires the account
                    // number, contact name and telephone.
                    case PELVAVIOAddressTypes.Sender:

                        // The returns flag waives only the sender account number.
                        if (string.IsNullOrWhiteSpace(c.AccountNumber) && !returns)
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.SenderAccountRequired, MessageType.Error));
                        }

                        if (string.IsNullOrWhiteSpace(c.Address1))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.SenderAddress1Required, MessageType.Error));
                        }

                        if (string.IsNullOrWhiteSpace(c.CompanyName))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.SenderCompanyRequired, MessageType.Error));
                        }

                        if (string.IsNullOrWhiteSpace(c.ContactName))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.SenderContactNameRequired, MessageType.Error));
                        }

                        if (string.IsNullOrWhiteSpace(c.Telephone))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.SenderPhoneRequired, MessageType.Error));
                        }

                        if (string.IsNullOrWhiteSpace(c.Country))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.SenderCountryRequired, MessageType.Error));
                        }

                        // An email address is optional. A blank one passes, and only a badly
                        // formed one adds an error.
                        validEmail = IsValidEmail(c.EmailAddress);
                        if (!validEmail)
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.SenderEmailInvalid, MessageType.Error));
                        }
                        break;

                    // Receivers are not checked here for contact name, telephone or account. Those
                    // checks come from the receiver-pays rule in Validate or from
                    // ValidateRalriNiaReceiver.
                    case PELVAVIOAddressTypes.Receiver:

                        if (string.IsNullOrWhiteSpace(c.CompanyName))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ReceiverCompanyRequired, MessageType.Error));
                        }

                        if (string.IsNullOrWhiteSpace(c.Address1))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ReceiverAddress1Required, MessageType.Error));
                        }

                        if (string.IsNullOrWhiteSpace(c.Country))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ReceiverCountryRequired, MessageType.Error));
                        }

                        validEmail = IsValidEmail(c.EmailAddress);
                        if (!validEmail)
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ReceiverEmailInvalid, MessageType.Error));
                        }
                        break;

                    // Pickup and delivery addresses need only an address line, a company and a
                    // country, plus a well-formed email if one is given.
                    case PELVAVIOAddressTypes.Pickup:
                        if (string.IsNullOrWhiteSpace(c.Address1))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.PickupAddress1Required, MessageType.Error));
                        }
                        if (string.IsNullOrWhiteSpace(c.CompanyName))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.PickupCompanyRequired, MessageType.Error));
                        }
                        if (string.IsNullOrWhiteSpace(c.Country))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.PickupCountryRequired, MessageType.Error));
                        }

                        validEmail = IsValidEmail(c.EmailAddress);
                        if (!validEmail)
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.PickupEmailInvalid, MessageType.Error));
                        }
                        break;

                    case PELVAVIOAddressTypes.Delivery:
                        if (string.IsNullOrWhiteSpace(c.Address1))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.DeliveryAddress1Required, MessageType.Error));
                        }
                        if (string.IsNullOrWhiteSpace(c.CompanyName))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.DeliveryCompanyRequired, MessageType.Error));
                        }
                        if (string.IsNullOrWhiteSpace(c.Country))
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.DeliveryCountryRequired, MessageType.Error));
                        }

                        validEmail = IsValidEmail(c.EmailAddress);
                        if (!validEmail)
                        {
                            response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.DeliveryEmailInvalid, MessageType.Error));
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                _Logger.Log(MethodBase.GetCurrentMethod().Name + Environment.NewLine + ex.Message, "PELVAVIO Shipment Validation", Priority.Medium);
                LogPerformance("-- Validate Address Exception ---");
            }
            LogPerformance("END Validate Address");
            return response;
        }

        /// <summary>
        /// Blank input counts as valid. Required-email rules are enforced in Validate through the
        /// email alert flags.
        /// </summary>
        private bool IsValidEmail(string email)
        {

            if (string.IsNullOrWhiteSpace(email)) return true;
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }
        #region Miscellaneous
        public ValidationResponse ValidateRouting(Shipment shipment)
        {
            LogPerformance("Start Validate Routing");
            // Only checks that both alpha routing codes are present. It does not look them up.
            if (!_Container.Resolve<IValidationOff>().Enabled) return new ValidationResponse();
            ValidationResponse response = new ValidationResponse();
            try
            {
                if (string.IsNullOrWhiteSpace(shipment.RoutingInfo.OriginAlphaCode))
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.RoutingOriginCodeMissing, MessageType.Error));
                }
                if (string.IsNullOrWhiteSpace(shipment.RoutingInfo.DestinationAlphaCode))
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.RoutingDestinationCodeMissing, MessageType.Error));
                }
            }
            catch (Exception ex)
            {
                _Logger.Log(MethodBase.GetCurrentMethod().Name + Environment.NewLine + ex.Message, "PELVAVIO Shipment Validation", Priority.Medium);
            }
            LogPerformance("End Validate Routing");
            return response;
        }

        public ValidationResponse Validate(RequestedDocuments documents)
        {
            // Returns an empty response whether or not the gate is enabled.
            if (!_Container.Resolve<IValidationOff>().Enabled) return new ValidationResponse();
            ValidationResponse response = new ValidationResponse();
            return response;
        }

        /// <summary>
        /// This method validates the postal code is using a valid format 
        /// according to the given masks
        /// </summary>
        /// <returns></returns>
        public ValidationResponse ValidatePostalCodeFormat(string code, string[] masks)
        {
            // This check runs regardless of the IValidationOff gate.
            LogPerformance("Start Validate Postal Format");
            ValidationResponse response = new ValidationResponse();
            bool valid = true;
            try
            {
                // A null code throws here. The catch adds an error that includes the exception
                // text.
                char[] chars = code.ToCharArray();
                // An empty mask list accepts any code.
                if (masks.Count() == 0) valid = true;
                else
                {
                    foreach (string mask in masks)
                    {
                        bool matches = true;
                        // The lengths must match exactly. Example: mask "NNNN AA" accepts "1234
                        // AB" but rejects "1234AB".
                        if (mask.Length != chars.Length)
                        {
                            matches = false;
                        }
                        else
                        {
                            for (int x = 0; x < chars.Length; x++)
                            {
                                // Mask character A needs a letter, N a digit, and a space or
                                // hyphen needs that same character. Any other mask character
                                // accepts anything at its position.
                                string m = mask.Substring(x, 1);
                                switch (m)
                                {
                                    case "A":
                                        if (!char.IsLetter(chars[x])) matches = false;
                                        break;
                                    case "N":
                                        if (!char.IsDigit(chars[x])) matches = false;
                                        break;
                                    case " ":
                                        if (!(chars[x] == ' ')) matches = false;
                                        break;
                                    case "-":
                                        if (!(chars[x] == '-')) matches = false;
                                        break;
                                }
                            }
                        }

                        // The first matching mask ends the search. The code is invalid only if no
                        // mask matches.
                        if (matches)
                        {
                            valid = true;
                            break;
                        }
                        else valid = false;
                    }
                }
            }

            catch (Exception ex)
            {
                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.PostalCodeValidationError + Environment.NewLine + ex.Message, MessageType.Error));
            }

            // After an exception, valid is usually still true, so only the message that includes
            // the exception text is added.
            if (!valid) response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.PostalCodeValidationError, MessageType.Error));

            LogPerformance("End Validate Postal Format");
            return response;
        }
        #endregion

        /// <summary>
        /// RalriNia rules: receiver pays, Copies is set and non-zero, at most one package, a
        /// reference, a goods description of 1 to 100 characters and delivery instructions of at
        /// most 200.
        /// </summary>
        public ValidationResponse ValidateRalriNia(Shipment shipment)
        {
            // Runs regardless of the IValidationOff gate and only when RalriNia is enabled.
            LogPerformance("Start Validate RalriNia");
            ValidationResponse response = new ValidationResponse();
            if (shipment != null && shipment.GroupShipment.RalriNia.Enabled)
            {
                if (!(shipment.PaymentType.PaymentType == PaymentTypes.RECIEVER))
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.RalriNiaPaymentType, MessageType.Error));

                if (shipment.GroupShipment.RalriNia.Copies == null || shipment.GroupShipment.RalriNia.Copies == 0)
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.RalriNiaCopies, MessageType.Error));

                if (shipment.Packages.Count > 1)
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.RalriNiaPackageCount, MessageType.Error));

                // Only an exactly empty reference is flagged. Null or whitespace does not trigger
                // this message.
                if (shipment.Reference == "")
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.RalriNiaReference, MessageType.Error));

                if (shipment.GoodDescription == "" || shipment.GoodDescription.Length > 100)
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.RalriNiaGoodsDescription, MessageType.Error));

                // SetDefaults and ValidateSpecialInstructions already cut RalriNia instructions to
                // 200, so this fires only for text not passed through either of them.
                if (shipment.DeliveryInstructions.Length > 200)
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.RalriNiaDeliveryInstructions, MessageType.Error));
            }
            LogPerformance("End Validate RalriNia");
            return response;
        }

        public ValidationResponse ValidateRalriNiaReceiver(Address receiver)
        {
            LogPerformance("Start Validate RalriNia Receiver");
            ValidationResponse response = new ValidationResponse();
            ValidationResponse tempResponses = new ValidationResponse();
            // General address rules come from the receiver's AddressType. The RalriNia
            // requirements follow and always apply.
            tempResponses = Validate(receiver);
            AddMessages(response, tempResponses);

            if (string.IsNullOrWhiteSpace(receiver.AccountNumber))
            {
                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ReceiverAccountRequired, MessageType.Error));
            }
            if (string.IsNullOrWhiteSpace(receiver.ContactName))
            {
                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ReceiverContactNameRequired, MessageType.Error));
            }
            if ((string.IsNullOrWhiteSpace(receiver.Telephone)))
            {
                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ReceiverPhoneRequired, MessageType.Error));
            }

            LogPerformance("End Validate RalriNia Receiver");
            return response;
        }
        /// <summary>
        /// Same limits that SetDefaults and ValidateSpecialInstructions truncate to: 60 characters,
        /// or 200 with RalriNia.
        /// </summary>
        private void CheckFieldLength(Shipment shipment, ValidationResponse response)
        {
            // Adds an error when the instructions exceed 60 characters, or 200 with RalriNia. Each
            // limit has its own message.
            LogPerformance("Start Check Field Length");
            if (!_Container.Resolve<IValidationOff>().Enabled) return;
            if (!shipment.GroupShipment.RalriNia.Enabled && shipment.DeliveryInstructions.Length > 60)
            {
                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.FieldLengthDeliveryInstructionsExceeeded, MessageType.Error));
            }
            else if (shipment.GroupShipment.RalriNia.Enabled && shipment.DeliveryInstructions.Length > 200)
            {
                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.RalriNiaFieldLengthDeliveryInstructionsExceeeded, MessageType.Error));
            }
            LogPerformance("End Check Field Length");
        }
        /// <summary>
        /// Requires a non-zero COD amount, a currency abbreviation and a collection type other than
        /// NONE.
        /// </summary>
        private void CheckCOD(COD cod, ValidationResponse response)
        {
            LogPerformance("Start Check COD");
            if (!_Container.Resolve<IValidationOff>().Enabled) return;
            if (cod.Value.Amount == decimal.Zero)
            {
                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.CODAmountRequired, MessageType.Error));
            }
            if (string.IsNullOrWhiteSpace(cod.Value.Currency.CurrencyAbbrev))
            {
                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.CODCurrencyRequired, MessageType.Error));
            }
            if (cod.CollectionType == CODCollectionType.NONE)
            {
                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.CODCollectionTypeRequired, MessageType.Error));
            }
            LogPerformance("END Check Valid COD");
        }

        private void CheckServiceOptions(Shipment shipment, ValidationResponse response)
        {
            LogPerformance("Start Check Valid Service Options");
            if (!_Container.Resolve<IValidationOff>().Enabled) return;
            try
            {
                // Example: five applied service codes add an error, while four pass.
                if (shipment.SpecialServices.AppliedSpecialServiceCodes.Count > 4)
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ServiceOptionsExceedMaxAllowed, MessageType.Error));
                }

                // Dry ice on a hazmat shipment may not be combined with Saturday delivery. The
                // option's description is placed into the message in place of "<option>".
                if (shipment.SpecialServices.HazMat.Enabled && shipment.SpecialServices.HazMat.DryIce.Enabled)
                {
                    foreach (SpecialServiceTypes serv in shipment.SpecialServices.AppliedSpecialServices)
                    {
                        switch (serv)
                        {
                            case SpecialServiceTypes.PELVAVIO_SATURDAY_DELIVERY:
                                response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ServiceOptionsDryIceCannotBeCombined.Replace("<option>",
                                    serv.GetDescription()), MessageType.Error));
                                break;
                        }
                    }
                }

                // Enhanced liability and insurance are mutually exclusive.
                if (shipment.SpecialServices.EnhancedLiability.Enabled && shipment.SpecialServices.Insurance.Enabled)
                {
                    response.Messages.Add(new PELVAVIOMessage(Resources.PELVAVIOValidation.ServiceOptionsShipmentMayNotContainBothINandEL, MessageType.Error));
                }
            }
            catch (Exception ex)
            {
                _Logger.Log(MethodBase.GetCurrentMethod().Name + Environment.NewLine + ex.Message, "PELVAVIO Shipment Validation", Priority.Medium);
            }
            LogPerformance("END Check Valid Service Options");
        }

        /// <summary>
        /// Returns true when the gate is off or when an allowed service has the same product code.
        /// A lookup error is logged and returns false, which makes Validate throw.
        /// </summary>
        private bool CheckAllowedServices(PELVAVIOServiceType service)
        {
            LogPerformance("Start Check Valid Service");
            if (!_Container.Resolve<IValidationOff>().Enabled) return true;
            try
            {

                var svc = _AllowedServices.AllowedTypes.Where(x => x.ServiceType.ProductCode == service.ProductCode);
                if (svc.Any())
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                _Logger.Log(MethodBase.GetCurrentMethod().Name + Environment.NewLine + ex.Message, "PELVAVIO Shipment Validation", Priority.Medium);
            }
            LogPerformance("End Check Valid Service");
            return false;
        }

        private bool CheckCity(string city, string zip, string cntry)
        {
            LogPerformance("Start Check Valid City");
            if (!_Container.Resolve<IValidationOff>().Enabled) return true;
            try
            {
                CitySearchCriteria searchCity = new CitySearchCriteria();
                // Cities are looked up by upper-cased postal code and country. The name then
                // matches if it is equal after trimming and upper-casing both sides.
                searchCity.PostalCode = zip.ToUpper();
                searchCity.CountryCode = cntry;
                List<City> cities = _LocationService.GetCities(searchCity);
                // A null list from the location provider, or a null city name, throws. The catch
                // logs it and the method returns false.
                City aCity = cities.FirstOrDefault(k => k.CityName.Trim().ToUpper() == city.Trim().ToUpper());
                if (aCity != null)
                {
                    LogPerformance("End Check Valid City");
                    return true;
                }
            }

            catch (Exception ex)
            {
                _Logger.Log(MethodBase.GetCurrentMethod().Name + Environment.NewLine + ex.Message, "PELVAVIO Shipment Validation", Priority.Medium);
            }
            LogPerformance("End Check Valid City  ~~~ Invalid ");
            return false;
        }

        private bool CheckCountry(string country, string postalCode)
        {
            LogPerformance("Start Check Valid Country");
            if (!_Container.Resolve<IValidationOff>().Enabled) return true;
            try
            {
                CitySearchCriteria searchCity = new CitySearchCriteria();
                searchCity.CountryCode = country;
                searchCity.PostalCode = postalCode;

                List<City> cities = _LocationService.GetCities(searchCity);
                City aCity = cities.FirstOrDefault(k => k.CountryCode == country && k.IsCountryPostalAware == true);
                if (aCity != null)
                {
                    LogPerformance("End Check Valid Country");
                    return true;
                }
            }
            catch (Exception ex)
            {
                _Logger.Log(MethodBase.GetCurrentMethod().Name + Environment.NewLine + ex.Message, "PELVAVIO Shipment Validation", Priority.Medium);
            }

            LogPerformance("End Check Valid Country ~~~ INvalid");
            return false;
        }
        #endregion
    }
}
