using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects.Models;
using PELVAVIO.Shipping.BusinessObjects.Rate.Request;
using PELVAVIO.Shipping.BusinessObjects.Rate.Response;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PELVAVIO.Shipping.BusinessObjects.Rate
{
    /// <summary>
    /// Turns a UI shipment into a single-check price request, sends it through the resolved pricing
    /// API manager and flattens the XML reply into a RateReply.
    /// </summary>
    public class PricingBuilder : IPricingBuilder
    {
        #region private variables
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        /// <summary>
        /// The pricing API manager.
        /// </summary>
        private PELVAVIO.Shipping.BusinessObjects.Providers.ITNTPricingAPIManager _RateService;

        #endregion

        #region Pricing

        #region Request

        /// <summary>
        /// Methods to build the pricing request to send to PELVAVIO for rating a shipment.
        /// </summary>
        /// <param name="shipment">Shipment object from PriraVikUI.</param>
        /// <returns>Returns a pricing request object.</returns>
        public PELVAVIO.Shipping.BusinessObjects.Rate.Request.PriceRequest BuildPriceRequest(Shipment shipment)
        {
            // Starts as an empty request so that a null shipment still returns an object and never
            // null.
            PriceRequest request = new Rate.Request.PriceRequest();
            if (shipment != null)
            {
                // Only a non-null shipment gets the application identifiers and a populated price
                // check list.
                request = new PELVAVIO.Shipping.BusinessObjects.Rate.Request.PriceRequest
                {
                    AppID = "PC",
                    AppVersion = "3.2",
                    PriceChecks = BuildPriceCheck(shipment)
                };
            }
            
            return request;
        }

        /// <summary>
        /// Build a PriceCheck object.
        /// </summary>
        /// <param name="shipment">PriraVikUI's shipment object.</param>
        /// <returns>PriceCheck object.</returns>
        private List<PriceCheck> BuildPriceCheck(Shipment shipment)
        {
            // The API takes a list, but exactly one check is ever added. For a null shipment, that
            // check is left empty.
            List<PriceCheck> checks = new List<PELVAVIO.Shipping.BusinessObjects.Rate.Request.PriceCheck>();

            PriceCheck check = new PELVAVIO.Shipping.BusinessObjects.Rate.Request.PriceCheck();
            if (shipment != null)
            {
                // The shipment's unique ID is sent as the rate ID inside CDATA. Reply rule errors
                // echo it back, and CleanError strips it from their text.
                check.RateID = WrapTextWithCDATA(shipment.UniqueID);

                // The sender must be built before the UK-domestic test below, because that test
                // reads check.Sender.CountryCode.
                check.Sender = BuildSender(shipment);
                check.Delivery = BuildDelivery(shipment);

                check.CollectionDate = SetCollectionDate(shipment.ShipDate);

                check.Product = BuildProduct(shipment);

                // Terms of payment and the payer account are sent only when a real payment type is
                // chosen. Any other payer type gets terms but no account.
                if (shipment.PaymentType != null && shipment.PaymentType.PaymentType !=  Enums.PaymentTypes.NONE)
                {
                    check.TermsOfPayment = ReflectionCopy.GetPELVAVIOConversion(shipment.PaymentType.PaymentType);
                    if (shipment.PaymentType.PaymentType == Enums.PaymentTypes.SENDER)
                    {
                        check.CustomersAccount = ConvertAccount(shipment.Sender);
                    }
                    else if (shipment.PaymentType.PaymentType == Enums.PaymentTypes.RECIEVER)
                    {
                        check.CustomersAccount = ConvertAccount(shipment.Receiver);
                    }
                }

                check.InsuranceCoverage = BuildInsuranceAndInvoiceValue(shipment);

                // Currency must not be null here, because only the abbreviation is tested, not the
                // currency itself.
                if (!string.IsNullOrWhiteSpace(shipment.Currency.CurrencyAbbrev))
                {
                    check.Currency = shipment.Currency.CurrencyAbbrev;
                }

                // Asks the service to itemise charges. ParsePriceResponse reads these as the
                // charge list.
                check.PriceBreakDown = "true";

                check.ShipmentTotals = BuildConsignmentDetails(shipment);

                // The test needs both country codes to be exactly "GB". A missing address leaves
                // its code unset, and the shipment then counts as not domestic.
                bool isUKDomestic;
                if (check.Sender.CountryCode == "GB" && check.Delivery.CountryCode == "GB")
                {
                    isUKDomestic = true;
                }
                else
                    isUKDomestic = false;
                // Packages come last because the pallet flag format depends on whether the
                // shipment is UK domestic.
                check.PackageDetails = BuildPackage(shipment, isUKDomestic);
            }
            checks.Add(check);
            return checks;
        }

        /// <summary>
        /// One PackageDetail per UI package, in the same order. Null or empty packages give an
        /// empty list.
        /// </summary>
        private List<PackageDetail> BuildPackage(Shipment shipment, bool isUKDomestic)
        {

            List<PackageDetail> packages = new List<PELVAVIO.Shipping.BusinessObjects.Rate.Request.PackageDetail>();

            if (shipment.Packages != null && shipment.Packages.Count > 0)
            {
                for (int i = 0; i < shipment.Packages.Count; i++)
                {
                    PackageDetail detail = new PackageDetail();
                    detail.NumberOfPieces = shipment.Packages[i].Quantity.ToString();
                    detail.Measurements = BuildPieceMeasurement(shipment.Packages[i]);
                    // UK domestic sends the pallet flag as "true", and every other route sends
                    // "1". The two routes expect different literal forms.
                    if (isUKDomestic)
                    {
                        detail.Pallet = "true";
                    }
                    else
                        detail.Pallet = "1";

                    packages.Add(detail);
                }
            }

            return packages;
        }

        /// <summary>
        /// Only positive values are copied. Zero or negative dimensions and weight stay at the
        /// model defaults.
        /// </summary>
        private Measurements BuildPieceMeasurement(Package package)
        {
            Measurements result = new PELVAVIO.Shipping.BusinessObjects.Rate.Request.Measurements();

            if (package.Dimensions != null)
            {
                // Centimetres become metres, for example 120 cm becomes 1.2.
                if (package.Dimensions.Length > 0)
                {
                    //Convert CM to Decimal Meters.
                    result.Length = Convert.ToDouble(package.Dimensions.Length) * 0.01;
                }
                if (package.Dimensions.Height > 0)
                {
                    //Convert CM to Decimal Meters.
                    result.Height = Convert.ToDouble(package.Dimensions.Height) * 0.01;
                }
                if (package.Dimensions.Width > 0)
                {
                    //Convert CM to Decimal Meters.
                    result.Width = Convert.ToDouble(package.Dimensions.Width) * 0.01;
                }
            }
            if (package.Weight > 0)
            {
                // The weight is passed as-is, with no unit conversion.
                result.Weight = Convert.ToDouble(package.Weight);
            }

            return result;
        }

        /// <summary>
        /// Build the shipment Totals section of the Request schema.
        /// </summary>
        /// <param name="shipment">The priravik shipment object to iterate through to get values for the Shipment Totals</param>
        /// <returns>ConsignmentTotals object</returns>
        private ConsignmentTotals BuildConsignmentDetails(Shipment shipment)
        {
            PELVAVIO.Shipping.BusinessObjects.Rate.Request.ConsignmentTotals result = new  ConsignmentTotals();
            if (shipment.TotalWeight > 0)
            {
                // ToString uses the current culture, so a comma decimal is swapped for a dot. For
                // example, "12,5" becomes "12.5". Thousand separators are not produced by plain
                // ToString.
                result.TotalWeight = shipment.TotalWeight.ToString().Replace(',', '.');   
            }
            if (shipment.TotalVolume > 0)
            {
                result.TotalVolume = shipment.TotalVolume.ToString().Replace(',','.');
            }
            if (shipment.TotalCount > 0)
            {
                result.TotalPieces = shipment.TotalCount.ToString();   
            }

            return result;
        }

        /// <summary>
        /// Create an insurance and invoice value object from the PriraVik special services and invoice value(if exists).
        /// </summary>
        /// <param name="shipment">Shipment object from PriraVik UI.</param>
        /// <returns>InsuranceCoverage object</returns>
        private InsuranceCoverage BuildInsuranceAndInvoiceValue(Shipment shipment)
        {
            PELVAVIO.Shipping.BusinessObjects.Rate.Request.InsuranceCoverage result = new InsuranceCoverage();

            if (shipment != null && shipment.SpecialServices != null && shipment.SpecialServices.Insurance != null && shipment.SpecialServices.Insurance.Enabled)
            {
                result.InsValue = shipment.SpecialServices.Insurance.Amount.ToString();

                // The goods value is sent only alongside insurance. An invoice value on an
                // uninsured shipment is not sent.
                if (shipment.InvoiceValue != null)
                {
                    result.GoodsValue = shipment.InvoiceValue.Amount.ToString();
                }
            }
            else
                result = null;

            return result;
        }

        /// <summary>
        /// IF account number is valid (not empty, string.Emoty after trimming, or string.Empty, Convert priravik account to PELVAVIO account model.
        /// Taking length into account.
        /// </summary>
        /// <param name="add">PriraVik account.</param>
        /// <returns>PELVAVIO Account Model</returns>
        private Account ConvertAccount(PELVAVIO.Shipping.BusinessObjects.Address add)
        {
            PELVAVIO.Shipping.BusinessObjects.Rate.Request.Account result = new Account();

            if (!string.IsNullOrWhiteSpace(add.AccountNumber))
            {
                result.Number = ShortenString(add.AccountNumber, 10);
            }
            
            if (!string.IsNullOrWhiteSpace(add.Country))
            {
                result.Country = ShortenString(add.Country, 2);
            }

            return result;
        }

        /// <summary>
        /// Build a PELVAVIO Product object to send to the Shipping API.
        /// </summary>
        /// <param name="shipment">Priravik UI shipment object.</param>
        /// <returns>PELVAVIO shipping API product model.</returns>
        private Product BuildProduct(Shipment shipment)
        {
            PELVAVIO.Shipping.BusinessObjects.Rate.Request.Product result = new Product();

            // Product ID and division are each set only when present, and otherwise stay at the
            // model defaults.
            if (shipment.Service != null)
            {
                if (!string.IsNullOrWhiteSpace(shipment.Service.ServiceCode))
                {
                    result.ID = shipment.Service.ProductCode;
                }
                if (!string.IsNullOrWhiteSpace(shipment.Service.Division))
                {
                    result.Division = shipment.Service.Division;
                }
            }

            // NONE means no document type, so the field is left unset.
            if (shipment.DocumentCommodityType != Enums.CommodityDocuments.NONE)
            {
                result.DocumentType = ReflectionCopy.GetPELVAVIOConversion(shipment.DocumentCommodityType);
            }

            // Service options are attached only when special services exist. Otherwise
            // ServiceOptions stays null.
            if (shipment.SpecialServices != null &&
                shipment.SpecialServices.AppliedSpecialServiceCodes != null &&
                shipment.SpecialServices.AppliedSpecialServices.Count > 0)
            {
                result.ServiceOptions = new Options();
                result.ServiceOptions.SvcOption = new List<Option>();
                result.ServiceOptions.SvcOption = BuildOptions(shipment.SpecialServices);
            }
            return result;
        }

        /// <summary>
        /// Build the option objects to send to the API based on special services.
        /// </summary>
        /// <param name="special">Special services from the UI shipment.</param>
        private List<Option> BuildOptions(SpecialServices special)
        {
            List<Option> result = new List<Option>();

            if (special != null && special.AppliedSpecialServices != null && special.AppliedSpecialServiceCodes.Count > 0)
            {
                foreach (string spsvc in special.AppliedSpecialServiceCodes)
                {
                        
                    if (!string.IsNullOrWhiteSpace(spsvc) && DetermineIfOptionShouldBePrinted(spsvc))
                    {
                        result.Add(new Option()
                            {
                                OptionCode = ShortenString(spsvc, 3)
                            }
                        );
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Set the cut off date field to the expected formatting. 
        /// </summary>
        /// <param name="cdt">The ship date from the UI shipment object.</param>
        /// <returns>Returns a string representation of the date.(yyyy-MM-ddTHH:mm:ss)</returns>
        private string SetCollectionDate(DateTime cdt)
        {
            if (cdt != DateTime.MinValue && cdt != DateTime.MaxValue)
            {
                return cdt.ToString("yyyy-MM-ddTHH:mm:ss");
            }
            else
                return System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
        }

        /// <summary>
        /// Setup the delivery node of the xml if available, otherwise try to pass Receiver instead to have a valid destination.
        /// </summary>
        /// <param name="shipment">Shipment object from PriraVik UI.</param>
        private Rate.Request.Address BuildDelivery(Shipment shipment)
        {
            Rate.Request.Address result = new Rate.Request.Address();

            if (shipment != null && shipment.Delivery != null && shipment.Delivery.Enabled && !string.IsNullOrWhiteSpace(shipment.Delivery.Country))
            {
                result = GetRequiredDestination(shipment.Delivery);
            }
            else if(shipment != null && shipment.Receiver != null && shipment.Receiver.Enabled && !string.IsNullOrWhiteSpace(shipment.Receiver.Country))
            {
                result = GetRequiredDestination(shipment.Receiver);
            }

            return result;
        }
        
        /// <summary>
        /// Get the organization fields that are required as per the schema if present.
        /// </summary>
        /// <param name="add">The address to convert.</param>
        private Rate.Request.Address GetRequiredDestination(PELVAVIO.Shipping.BusinessObjects.Address add)
        {
            Rate.Request.Address result = new Rate.Request.Address();

            if (!string.IsNullOrWhiteSpace(add.Country))
            {
                result.CountryCode = add.Country;
            }
            if (!string.IsNullOrWhiteSpace(add.City))
            {
                result.Town = WrapTextWithCDATA(add.City);
            }
            if (!string.IsNullOrWhiteSpace(add.PostalCode))
            {
                result.Postal = WrapTextWithCDATA(add.PostalCode);
            }

            return result;    
        }

        /// <summary>
        /// Setup the sender node from the Pickup address if available, otherwise from the Sender.
        /// </summary>
        /// <param name="shipment">Shipment object from PriraVik UI.</param>
        private Rate.Request.Address BuildSender(Shipment shipment)
        {
            Rate.Request.Address result = new Rate.Request.Address();
            
            if (shipment != null && shipment.Pickup != null && shipment.Pickup.Enabled && !string.IsNullOrWhiteSpace(shipment.Pickup.Country))
            {
                result = GetRequiredSender(shipment.Pickup);
            }
            else if(shipment != null && shipment.Sender != null && shipment.Sender.Enabled && !string.IsNullOrWhiteSpace(shipment.Sender.Country))
            {
                result = GetRequiredSender(shipment.Sender);
            }

            return result;
        }

        /// <summary>
        /// Get the organization fields that are required as per the schema if present.
        /// </summary>
        /// <param name="add">The address to convert.</param>
        private Rate.Request.Address GetRequiredSender(PELVAVIO.Shipping.BusinessObjects.Address add)
        {
            Rate.Request.Address result = new Rate.Request.Address();

            if (!string.IsNullOrWhiteSpace(add.Country))
            {
                result.CountryCode = add.Country;
            }
            if (!string.IsNullOrWhiteSpace(add.City))
            {
                result.Town = WrapTextWithCDATA(add.City);
            }
            if (!string.IsNullOrWhiteSpace(add.PostalCode))
            {
                result.Postal = WrapTextWithCDATA(add.PostalCode);
            }

            return result;    
        }

        /// <summary>
        /// Wrap a text field a pass it to the CDATA format.
        /// </summary>
        /// <param name="input">Input to wrap</param>
        /// <returns>Original string wrapped with CDATA.</returns>
        internal string WrapTextWithCDATA(string input, int maxLength = 0)
        {
            input = ShortenString(input, maxLength);
            return "<![CDATA[" + input + "]]>";
        }

        /// <summary>
        /// Keep only the first XX characters from a string.
        /// </summary>
        /// <param name="value">The input value.</param>
        /// <param name="maxLength">The max length allowed for this string.</param>
        /// <returns>Original string or string of maxLength characters.</returns>
        internal string ShortenString(string value, int maxLength = 0)
        {
            if (maxLength > 0 && value.Length > maxLength)
            {
                value = value.Substring(0, maxLength);
            }
            return value;
        }

        /// <summary>
        /// Determine if the option passed in is a valid display option.
        /// </summary>
        /// <param name="option">The option code to check.</param>
        /// <returns>True/False.</returns>
        internal bool DetermineIfOptionShouldBePrinted(string option)
        {

            bool passed=false;
            List<string> test = new List<string>()
            {
                "EL","RT"
            };

            var result = test.Find(k => k == option);
            if (result == null || !(result.Count() > 0))
            {
                passed = true;
            }
            
            return passed;
        }
        #endregion

        #region Response
        /// <summary>
        /// Parse PELVAVIO API return reply. Return a Simplified Rate Reply Model.
        /// </summary>
        /// <param name="reply">response from PELVAVIO API.</param>
        /// <returns>RateReply simple object.</returns>
        public RateReply ParsePriceResponse(PELVAVIO.Shipping.BusinessObjects.Rate.Response.Document reply)
        {
            var result = new RateReply();

            if (reply != null)
            {
                if (reply.Errors != null)
                {
                    if (reply.Errors.BrokenRule != null)
                    {
                        if (reply.Errors.BrokenRule.Count > 0)
                        {
                            result.Error = true;
                            foreach (RuleError error in reply.Errors.BrokenRule)
                            {
                                // Removes the echoed rate ID so that messages read cleanly in the
                                // UI.
                                string message = CleanError(error);

                                // The single-letter type maps to a severity, and any other value
                                // maps to None. The whole reply is marked as an error, even when a
                                // rule is only informational.
                                switch (error.MessageType)
                                {
                                    case "I":
                                        result.ReplyMessages.Add(new PELVAVIOMessage(message, MessageType.Information));
                                        break;
                                    case "W":
                                        result.ReplyMessages.Add(new PELVAVIOMessage(message, MessageType.Warning));
                                        break;
                                    case "E":
                                        result.ReplyMessages.Add(new PELVAVIOMessage(message, MessageType.Error));
                                        break;
                                    default:
                                        result.ReplyMessages.Add(new PELVAVIOMessage(message, MessageType.None));
                                        break;
                                }
                            }
                        }
                    }
                    if (reply.Errors.ParseErr != null)
                    {
                        result.Error = true;
                        result.ReplyMessages.Add(new PELVAVIOMessage(reply.Errors.ParseErr.ErrReason, MessageType.Error));
                    }
                    if (reply.Errors.RunTime != null)
                    {
                        result.Error = true;
                        result.ReplyMessages.Add(new PELVAVIOMessage(reply.Errors.RunTime.ErrReason, MessageType.Error));
                    }
                }
                if (reply.PriceResponse != null)
                {
                    if (reply.PriceResponse.RatedSvcs != null && reply.PriceResponse.RatedSvcs.RatedService != null)
                    {
                        // Each rated service overwrites the rate, VAT and arrival date, so only
                        // the last one survives. Charges, however, pile up across all services.
                        foreach (RatedSvc ratedShipment in reply.PriceResponse.RatedSvcs.RatedService)
                        {
                            //General Fields.
                            System.Globalization.CultureInfo enUS = new System.Globalization.CultureInfo("en-US");
                            // Amounts are parsed with en-US so that a dot decimal reads correctly
                            // on any machine culture.
                            result.Rates.ShipmentRate = Convert.ToDecimal(ratedShipment.TotalPriceNoVat, enUS);
                            result.Rates.VATCharge = Convert.ToDecimal(ratedShipment.VatAmount, enUS);
                            // The arrival date is parsed with the current culture, unlike the
                            // amounts above.
                            result.Rates.EstimatedArrivalDate = Convert.ToDateTime(ratedShipment.EstimatedDelivery);

                            //Charges
                            foreach (Charge charge in ratedShipment.Charges.Charge)
                            {
                                result.Rates.Charges.Add(new PELVAVIO.Shipping.BusinessObjects.Charges(charge.Type, charge.Code, charge.Description, Convert.ToDecimal(charge.Value, enUS)));
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the description unchanged unless it contains the rate ID. For example, "RATEID:
        /// R1 bad postcode" with rate ID "R1" becomes "  bad postcode". The surrounding spaces are
        /// kept.
        /// </summary>
        private string CleanError(RuleError rule)
        {
            string message = rule.Description;
            if (rule.Description != null && !string.IsNullOrEmpty(rule.RateID) && rule.Description.Contains(rule.RateID))
            {
                message = rule.Description.Replace("RATEID:", "");
                message = message.Replace(rule.RateID, "");
            }
            return message;
        }
        #endregion

        #region Combined

        /// <summary>
        /// Handle the actual rating.
        /// </summary>
        /// <param name="shipment">Shipment object from PriraVik UI.</param>
        /// <returns>RateReply object.</returns>
        public RateReply RateShipment(Shipment shipment)
        {
            RateReply reply = new RateReply();
            try
            {
                // The API manager is resolved from the container on every call. Any failure here,
                // in building, in sending or in parsing, is caught below, and the caller then gets
                // a RateReply flagged as an error with the exception message.
                this._RateService = _Container.Resolve<PELVAVIO.Shipping.BusinessObjects.Providers.ITNTPricingAPIManager>();

                PELVAVIO.Shipping.BusinessObjects.Rate.Request.PriceRequest request = BuildPriceRequest(shipment);
                PELVAVIO.Shipping.BusinessObjects.Rate.Response.Document priceReply = _RateService.GetPrice(request);

                // A null reply leaves the default RateReply in place, so the caller cannot tell
                // "no reply" apart from "reply with no rates".
                if(priceReply != null)
                    reply = ParsePriceResponse(priceReply);
            }
            catch (Exception ex)
            {
                reply.Error = true;
                reply.ReplyMessages.Add(new PELVAVIOMessage(ex.Message, MessageType.Error));
            }
          
            // Always non-null. It is either the parsed reply, a fresh RateReply with no messages
            // and no rates, or a RateReply flagged as an error.
            return reply;
            
        }

        #endregion
        #endregion
    }
}
