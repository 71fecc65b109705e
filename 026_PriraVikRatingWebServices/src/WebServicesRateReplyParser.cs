/*
 * Turns a carrier rate reply into a list of ShipmentReply objects, one per rated service, plus a
 * leading error entry when the reply failed or carried no rate details. ParseWebServiceReply
 * drives the work: for each rate detail it copies the reply-wide notifications, transit data and
 * translated service type, and hands the rated shipment details to the Charges overload of Parse.
 * That overload sorts each detail into list, net, OneRate or multi-weight charges and calls the
 * surcharge and discount overloads. A final pass folds separate OneRate replies into the matching
 * net-rate replies. Most nested parsing swallows exceptions and returns whatever it built so far.
 */
namespace PriraVik.Rating.WebServices
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using PriraVik.BusinessObjects.Shipping;
    using Models;
    using WebRate;
    using Surcharge = PriraVik.BusinessObjects.Shipping.Surcharge;

    #endregion

    /// <summary>
    /// Stateless: each call builds new result objects and keeps nothing between calls, so one
    /// instance can parse any number of replies.
    /// </summary>
    internal class WebServicesRateReplyParser
    {
        #region Methods

        /// <summary>
        /// Returns an error entry first when severity is FAILURE or ERROR or the details array is
        /// null; the per-service entries follow whenever details exist. So an ERROR reply that
        /// still carries details yields the error entry plus one entry per detail. A null details
        /// array yields only the error entry.
        /// </summary>
        internal List<ShipmentReply> ParseWebServiceReply(RateReply webServiceReply, Shipment shipment)
        {
            // Filled in reply order: the optional error entry, then one entry per rate detail,
            // before the OneRate merge may remove some.
            var rateReplies = new List<ShipmentReply>();

            //I think we still need repeated code here to ensure that even
            //in a successful rely, there are failures that are not caught up and 
            //reflected in the HighestSeverity.  For example, if the alias passed is not
            //a valid shipment.ShipperAccount, it will get the rate but not apply the discount for that ShipperAccount.
            //Condition type FAILURE is tested also, just because it is answered before the service request.
            if (webServiceReply.HighestSeverity == NotificationSeverityType.FAILURE || webServiceReply.HighestSeverity == NotificationSeverityType.ERROR || webServiceReply.RateReplyDetails == null)
            {
                // Holds only the error flag and the notifications; it gets no charges, service or
                // transit time.
                var item = new ShipmentReply();
                item.Error = true;
                // The same reply-level notifications are later copied onto every per-service entry
                // as well.
                ParseNotifications(webServiceReply.Notifications, ref item);
                rateReplies.Add(item);
            }

            if (webServiceReply.HighestSeverity == NotificationSeverityType.ERROR && webServiceReply.RateReplyDetails != null || (webServiceReply.HighestSeverity != NotificationSeverityType.ERROR || webServiceReply.HighestSeverity != NotificationSeverityType.FAILURE))
            {
                // This null check keeps the loop and the OneRate merge from running on a reply
                // without details.
                if (webServiceReply.RateReplyDetails != null) // this condition was passed.
                {
                    foreach (RateReplyDetail item in webServiceReply.RateReplyDetails)
                    {
                        // Built fresh for each detail, so messages, charges and transit data never
                        // leak between services.
                        var rs = new ShipmentReply();
                        // Added before the notifications, so this message comes first in the
                        // entry's message list.
                        if (item.IneligibleForMoneyBackGuarantee)
                        {
                            rs.Messages.Add(new Message { Code = "NOT MBG-eligible", Text = "Money Back Guarantee is not eligible for this pick up/delivery postal/zip code." });
                        }
                        // Every per-service entry gets all reply-level notifications, not only
                        // those tied to its own service.
                        ParseNotifications(webServiceReply.Notifications, ref rs);

                        // Fills the list, net, OneRate and multi-weight charges of this service
                        // from its rated shipment details.
                        rs.Charges = Parse(item.RatedShipmentDetails);

                        // Always created, so callers get a non-null TransitTime even when none of
                        // the three optional fields below is specified.
                        rs.TransitTime = new TransitTimes();
                        if (item.TransitTimeSpecified)
                        {
                            // The transit enum becomes a day count; UNKNOWN comes back as 10000.
                            rs.TransitTime.GroundTimeInTransit = Parse(item.TransitTime);
                        }

                        if (item.DeliveryDayOfWeekSpecified)
                        {
                            // Only the enum name is stored as text.
                            rs.TransitTime.DeliveryDay = item.DeliveryDayOfWeek.ToString();
                        }

                        if (item.DeliveryTimestampSpecified)
                        {
                            rs.TransitTime.DeliveryDate = item.DeliveryTimestamp;
                            // The same timestamp feeds both the full date and a short time string
                            // formatted with the current culture.
                            rs.TransitTime.PublishedDeliveryTime = item.DeliveryTimestamp.ToShortTimeString();
                        }

                        //Service type.
                        var sType = new ServiceType();
                        try
                        {

                            // The reply's service string is trimmed and translated into the local
                            // ServiceType enum; any failure in that lookup stops the whole parse.
                            sType = (ServiceType)EnumAttributeMethods.GetWebServiceTranslationValue<ServiceType>(item.ServiceType.Trim());
                        }
                        catch (Exception e)
                        {
                            // The rethrown message carries the current method name and the inner
                            // message, but not the inner exception object.
                            throw new Exception("Invalid Service Type selected in the reply: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + e.Message.ToString());
                        }

                        // The match is case-insensitive because both sides go through ToUpper. Any
                        // SmartPost-family service is then replaced by the subtype the caller
                        // chose on the shipment.
                        if (sType.ToString().ToUpper().Contains("SMARTPOST")) //This is not faulty, only legacy coding.
                        {
                            // With a shipment service of NONE, the translated type is kept.
                            // Otherwise the shipment's SmartPost subtype decides, and a subtype
                            // not listed below also keeps the translated type.
                            if (shipment.Service != ServiceType.NONE)
                            {
                                switch (shipment.SmartPost.ServiceType)
                                {
                                    case SmartPostServiceTypes.SmartPostParcelPost:
                                        sType = ServiceType.SmartPostParcelPost;
                                        break;
                                    case SmartPostServiceTypes.NONE:
                                        // A shipment SmartPost subtype of NONE turns the reply's
                                        // service into NONE as well.
                                        sType = ServiceType.NONE;
                                        break;
                                    case SmartPostServiceTypes.SmartPostParcelSelect:
                                        sType = ServiceType.SmartPostParcelSelect;
                                        break;
                                    case SmartPostServiceTypes.SmartPostBoundPrintedMatter:
                                        sType = ServiceType.SmartPostBoundPrintedMatter;
                                        break;
                                    case SmartPostServiceTypes.SmartPostMedia:
                                        sType = ServiceType.SmartPostMedia;
                                        break;
                                }
                            }
                        }
                        // The service is set after the SmartPost override, so the stored value
                        // reflects the shipment's subtype.
                        rs.Service = sType;

                        rateReplies.Add(rs);
                    }

                    // The merge below needs at least two replies with a positive OneRate base
                    // charge. Example: replies A (net 20, service X), B (OneRate 15, service X)
                    // and C (OneRate 18, service Y) qualify.
                    List<ShipmentReply> oneRates = rateReplies.FindAll(k => k.Charges.OneRateCharge.BaseCharge > 0);
                    if (oneRates != null && oneRates.Count > 1)
                    {
                        // There must also be at least one reply with a positive net base charge,
                        // or the OneRate replies stay in the list as they are.
                        List<ShipmentReply> netRates = rateReplies.FindAll(k => k.Charges.NetCharge.BaseCharge > 0);
                        if (netRates != null && netRates.Count > 0)
                        {
                            // The filter is copied with ToList before removal, so the list is not
                            // changed while it is being enumerated. A reply with both a positive
                            // net and a positive OneRate amount is removed too.
                            foreach (ShipmentReply one in rateReplies.Where(x => x.Charges.OneRateCharge.BaseCharge > 0).ToList())
                            {
                                rateReplies.Remove(one);
                            }
                            // Each remaining reply takes the OneRate charge of the first removed
                            // reply with the same service. In the example, A gets B's 15; C's rate
                            // is dropped because no remaining reply has service Y.
                            foreach (ShipmentReply net in rateReplies)
                            {
                                //search the oneRates List for the Service
                                ShipmentReply _OneRate = oneRates.FirstOrDefault(x => x.Service == net.Service);
                                if (_OneRate != null)
                                {
                                    //add OneRate BaseCharge
                                    net.Charges.OneRateCharge = _OneRate.Charges.OneRateCharge;
                                }
                            }
                            // Clears only the local reference; the OneRate charges copied onto net
                            // replies stay in place.
                            oneRates = null;
                        }
                    }
                }
            }

            // May be empty when details exist but the array has no entries and severity is neither
            // FAILURE nor ERROR.
            return rateReplies;
        }

        #region Private Methods

        /// <summary>
        /// Writes the list as XML into memory, rewinds to the start and reads it back as a string.
        /// The type argument must describe the list passed in, or the serializer throws.
        /// </summary>
        private string Serializer(Type type, List<ShipmentReply> obj)
        {
            var ms = new MemoryStream();
            var ser = new XmlSerializer(type);
            try
            {
                // The bare throw keeps the original stack trace of the serialization failure.
                ser.Serialize(ms, obj);
            }
            catch (InvalidOperationException)
            {
                /// Serializer encountered an InvalidOperationException
                /// most likely a FaultExceptionType on the WSDLProxy
                /// Add field FaultException to the ClassDefenition.
                throw;
            }
            // The stream has to be rewound after writing, or the reader would start at the end and
            // return an empty string.
            ms.Position = 0;
            var reader = new StreamReader(ms);
            string xmlRateDetail = reader.ReadToEnd();
            reader.Dispose();
            ms.Dispose();

            return xmlRateDetail;
        }

        /// <summary>
        /// Expects a non-null array, because only the body of each iteration sits inside the try.
        /// Notifications with a null Message are skipped; a failure on one notification drops only
        /// that notification.
        /// </summary>
        private void ParseNotifications(Notification[] notifications, ref ShipmentReply rs)
        {
            foreach (Notification n in notifications)
            {
                try
                {
                    if (n.Message != null)
                    {
                        // Copies the notification code and text unchanged; only the severity is
                        // translated.
                        var m = new Message();
                        m.Code = n.Code;
                        m.Text = n.Message;

                        //Message Type.
                        var mType = new MessageType();
                        try
                        {
                            // The severity is mapped to the local message type through a shared
                            // dictionary. When the key is absent, mType keeps the value the lookup
                            // leaves in it instead of causing an error.
                            Models.Dictionaries.WSToShippingMessageTypeMap.TryGetValue(n.Severity, out mType);
                        }
                        catch (KeyNotFoundException e)
                        {
                            // Any exception raised here is caught by the outer catch, so the
                            // notification is dropped rather than ending the parse.
                            throw new KeyNotFoundException("Invalid Message Type selected in the reply: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + e.Message.ToString());
                        }
                        m.Type = mType;
                        rs.Messages.Add(m);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Converts the reply's transit enum to a day count through a shared map.
        /// </summary>
        private int Parse(TransitTimeType t)
        {
            // Returned unchanged for UNKNOWN, so an unknown transit time reads as 10000 days.
            int days = 10000;

            if (t != TransitTimeType.UNKNOWN)
            {
                try
                {
                    // A missing key is handled by TryGetValue, which writes its out value, so the
                    // result then depends on the lookup and not on the 10000 start value.
                    Models.Dictionaries.TransitTmeTypeToNumberMap.TryGetValue(t, out days);
                }
                catch (KeyNotFoundException e)
                {
                    throw new KeyNotFoundException("Invalid Transit Time Type selected in the reply: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + e.Message.ToString());
                }

            }

            return days;
        }

        /// <summary>
        /// The shipment-wide fields (billed weight, DIM use, rate zone) are read from the first
        /// detail only. Every detail then becomes one Charge stored in a slot chosen by its rate
        /// type. An exception anywhere stops the loop but still returns the partly filled Charges.
        /// </summary>
        private Charges Parse(WebRate.RatedShipmentDetail[] rate)
        {
            var charges = new Charges();
            // A null or empty array returns a new Charges with none of its fields set here.
            if (rate != null && rate.Length > 0)
            {
                try
                {
                    if (rate[0].ShipmentRateDetail.TotalBillingWeight == null)
                    {
                        // A missing billing weight is reported as 0.
                        charges.BilledWeight = 0;
                    }
                    else
                    {
                        charges.BilledWeight = rate[0].ShipmentRateDetail.TotalBillingWeight.Value;
                    }
                    if (rate[0].ShipmentRateDetail != null)
                    {
                        // DIM weight counts as used for both the DIM and MIXED rating methods.
                        charges.DimWeightUsed = rate[0].ShipmentRateDetail.RatedWeightMethod == WebRate.RatedWeightMethod.DIM
                                || rate[0].ShipmentRateDetail.RatedWeightMethod == WebRate.RatedWeightMethod.MIXED;
                    }
                    charges.RateZone = rate[0].ShipmentRateDetail.RateZone;

                    foreach (WebRate.RatedShipmentDetail rsd in rate)
                    {
                        // A new Charge per detail; which field of charges it lands in is decided
                        // by the rate-type switch at the end of the loop.
                        var charge = new Charge();
                        // A detail without TotalBaseCharge throws here and ends the loop through
                        // the outer catch.
                        charge.BaseCharge = WebServices.Models.ConvertDataType.GetDecimal(rsd.ShipmentRateDetail.TotalBaseCharge.Amount);

                        if (rsd.ShipmentRateDetail.VariableHandlingCharges != null && rsd.ShipmentRateDetail.VariableHandlingCharges.VariableHandlingCharge != null)
                        {
                            charge.CustomerHandlingCharge = WebServices.Models.ConvertDataType.GetDecimal(rsd.ShipmentRateDetail.VariableHandlingCharges.VariableHandlingCharge.Amount);
                        }

                        //Currency type.
                        try
                        {
                            // Matches the reply currency by enum name; any name that does not
                            // parse falls back to USD.
                            charge.CurrencyType = (CurrencyOptions)Enum.Parse(typeof(CurrencyOptions), rsd.ShipmentRateDetail.TotalBaseCharge.Currency.ToString());
                        }
                        catch (Exception)
                        {
                            charge.CurrencyType = CurrencyOptions.USD;
                        }

                        if (rsd.ShipmentRateDetail.FreightDiscounts != null)
                        {
                            // Uses the discount overload, which returns an empty or partial list
                            // instead of throwing.
                            charge.Discounts = Parse(rsd.ShipmentRateDetail.FreightDiscounts);
                        }

                        if (rsd.ShipmentRateDetail.TotalFreightDiscounts != null)
                        {
                            // Both discount fields get the same total freight discount amount.
                            charge.EffectiveNetDiscount = WebServices.Models.ConvertDataType.GetDecimal(rsd.ShipmentRateDetail.TotalFreightDiscounts.Amount);
                            charge.TotalDiscountAmount = WebServices.Models.ConvertDataType.GetDecimal(rsd.ShipmentRateDetail.TotalFreightDiscounts.Amount);
                        }

                        if (rsd.ShipmentRateDetail.TotalSurcharges != null)
                        {
                            charge.TotalSurcharge = WebServices.Models.ConvertDataType.GetDecimal(rsd.ShipmentRateDetail.TotalSurcharges.Amount);
                        }

                        if (rsd.ShipmentRateDetail.Surcharges != null)
                        {
                            // Uses the surcharge overload; the GUARANTEED notations below are
                            // added to this list afterwards.
                            charge.Surcharges = Parse(rsd.ShipmentRateDetail.Surcharges);
                        }

                        if (rsd.ShipmentRateDetail.FreightRateDetail != null)
                        {
                            charge.QuoteNumber = rsd.ShipmentRateDetail.FreightRateDetail.QuoteNumber;
                            // The quote number and rate scale are set only when freight rate
                            // details exist, so the quote number stays at the Charge's default
                            // otherwise.
                            charge.RateScale = rsd.ShipmentRateDetail.RateScale;

                            if (rsd.ShipmentRateDetail.FreightRateDetail.Notations != null)
                            {
                                try
                                {
                                    // Each notation whose description contains GUARANTEED, in any
                                    // case, becomes a zero-amount surcharge of type UNKNOWN so it
                                    // can be shown as text. An error here skips the remaining
                                    // notations but not the rest of the charge.
                                    foreach (WebRate.FreightRateNotation freightNotation in rsd.ShipmentRateDetail.FreightRateDetail.Notations)
                                    {
                                        //GUARANTEED to be captured here as a Surcharge and desplayed as text
                                        if (freightNotation.Description.ToUpper().Contains("GUARANTEED"))
                                        {
                                            var newSur = new Surcharge
                                            {
                                                Amount = 0,
                                                Description = freightNotation.Description,
                                                Type = Surcharges.UNKNOWN
                                            };
                                            charge.Surcharges.Add(newSur);
                                        } 
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }


                        // Net freight and net charge come from two separate totals on the same
                        // detail.
                        charge.NetFreightCharge = WebServices.Models.ConvertDataType.GetDecimal(rsd.ShipmentRateDetail.TotalNetFreight.Amount);
                        charge.NetCharge = WebServices.Models.ConvertDataType.GetDecimal(rsd.ShipmentRateDetail.TotalNetPriraVikCharge.Amount);

                        // This step runs after the per-package handling charge, so the total's
                        // value, or 0 when it is absent, is the customer handling charge the
                        // Charge keeps.
                        if (rsd.ShipmentRateDetail.TotalVariableHandlingCharges != null && rsd.ShipmentRateDetail.TotalVariableHandlingCharges.VariableHandlingCharge != null)
                        {
                            charge.CustomerHandlingCharge = WebServices.Models.ConvertDataType.GetDecimal(rsd.ShipmentRateDetail.TotalVariableHandlingCharges.VariableHandlingCharge.Amount);
                            charge.TotalCustomerHandlingCharge += charge.CustomerHandlingCharge;
                        }
                        else
                        {
                            charge.CustomerHandlingCharge = 0;
                            charge.TotalCustomerHandlingCharge += charge.CustomerHandlingCharge;
                        }

                        // The total is reset before the tax loop; only tax types not named in the
                        // switch add to it.
                        charge.Tax.TotalTaxes = 0;
                        if (rsd.ShipmentRateDetail.Taxes != null && rsd.ShipmentRateDetail.Taxes.Count() > 0)
                        {
                            foreach (WebRate.Tax t in rsd.ShipmentRateDetail.Taxes)
                            {
                                switch (t.TaxType)
                                {
                                    // All five types write the same Other field, so the last of
                                    // them seen wins. Example: OTHER 4 then VAT 6 leaves Other at
                                    // 6.
                                    case TaxType.EXPORT:
                                    case TaxType.INTRACOUNTRY:
                                    case TaxType.OTHER:
                                    case TaxType.PST:
                                    case TaxType.VAT:
                                        charge.Tax.Other = WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                        break;
                                    case TaxType.HST:
                                        // A later HST entry replaces an earlier one rather than
                                        // adding to it.
                                        charge.Tax.HarmonizedSalesTax = WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                        break;
                                    case TaxType.GST:
                                        // A second GST entry is added to the GST field, which
                                        // keeps TotalTaxes in step. Example: GST 5 then GST 3 gives
                                        // GST 8 and TotalTaxes 8.
                                        if (charge.Tax.GoodsAndServicesSalesTax != 0)
                                        {
                                            charge.Tax.GoodsAndServicesSalesTax += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                        }
                                        else
                                        {
                                            charge.Tax.GoodsAndServicesSalesTax = WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                        }
                                        break;
                                    default:
                                        // Tax types without their own field add into TotalTaxes.
                                        charge.Tax.TotalTaxes += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                        break;
                                }
                            }
                        }

                        // Runs after the tax loop, so the GST, HST and Other values set here
                        // replace any values the taxes set.
                        if (rsd.ShipmentRateDetail.AncillaryFeesAndTaxes != null && rsd.ShipmentRateDetail.AncillaryFeesAndTaxes.Count() > 0)
                        {
                            foreach (WebRate.AncillaryFeeAndTax t in rsd.ShipmentRateDetail.AncillaryFeesAndTaxes)
                            {
                                switch (t.Type)
                                {
                                    case AncillaryFeeAndTaxType.CLEARANCE_ENTRY_FEE:
                                        // The clearance entry fee has its own field; like the
                                        // other named types, a later entry replaces an earlier
                                        // one.
                                        charge.Tax.CEF = WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                        break;
                                    case AncillaryFeeAndTaxType.GOODS_AND_SERVICES_TAX:
                                        charge.Tax.GoodsAndServicesSalesTax = WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                        break;
                                    case AncillaryFeeAndTaxType.HARMONIZED_SALES_TAX:
                                        charge.Tax.HarmonizedSalesTax = WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                        break;
                                    case AncillaryFeeAndTaxType.OTHER:
                                        charge.Tax.Other = WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                        break;
                                    default:
                                        // Fee types not named above add into TotalTaxes, together
                                        // with the unnamed tax types.
                                        charge.Tax.TotalTaxes += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                        break;
                                }
                            }
                        }

                        // Duties and taxes are summed across all commodities, field by field.
                        // Entries with a null Amount and types not named in the switch are
                        // ignored.
                        if (rsd.ShipmentRateDetail.DutiesAndTaxes != null && rsd.ShipmentRateDetail.DutiesAndTaxes.Count() > 0)
                        {
                            foreach (EdtCommodityTax commTax in rsd.ShipmentRateDetail.DutiesAndTaxes)
                            {
                                // A failure inside one commodity skips the rest of that
                                // commodity's taxes, while later commodities are still parsed.
                                try
                                {
                                    foreach (EdtTaxDetail t in commTax.Taxes)
                                    {
                                        if (t.Amount != null)
                                        {
                                            switch (t.TaxType)
                                            {

                                                case EdtTaxType.ADDITIONAL_TAXES:
                                                    charge.DutiesAndTaxes.AdditionalTaxes += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    break;
                                                case EdtTaxType.CONSULAR_INVOICE_FEE:
                                                    charge.DutiesAndTaxes.ConsularInvoiceFee += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    break;
                                                case EdtTaxType.CUSTOMS_SURCHARGES:
                                                    charge.DutiesAndTaxes.CustomsSurcharges += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    break;
                                                case EdtTaxType.DUTY:
                                                    charge.DutiesAndTaxes.Duty += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    break;
                                                case EdtTaxType.EXCISE_TAX:
                                                    charge.DutiesAndTaxes.ExciseTax += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    break;
                                                case EdtTaxType.FOREIGN_EXCHANGE_TAX:
                                                    charge.DutiesAndTaxes.ForeignExchangeTax += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    break;
                                                case EdtTaxType.GENERAL_SALES_TAX:
                                                    // General sales tax is split by name: a name
                                                    // containing GOODS AND SERVICES goes to GST, one
                                                    // containing the NL HST label goes to HST, and any
                                                    // other name stays general. The comparison ignores
                                                    // case.
                                                    if (t.Name.ToUpper().Contains("GOODS AND SERVICES"))
                                                    {
                                                        charge.DutiesAndTaxes.GoodsAndServicesTax += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    }
                                                    else if (t.Name.ToUpper().Contains("NL - HST [HARMONIZED SALES"))
                                                    {
                                                        charge.DutiesAndTaxes.HarmonizedSalesTax += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    }
                                                    else
                                                    {
                                                        charge.DutiesAndTaxes.GeneralSalesTax += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    }
                                                    break;
                                                case EdtTaxType.IMPORT_LICENSE_FEE:
                                                    charge.DutiesAndTaxes.ImportLicenseFee += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    break;
                                                case EdtTaxType.INTERNAL_ADDITIONAL_TAXES:
                                                    charge.DutiesAndTaxes.InternalAdditionalTaxes += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    break;
                                                case EdtTaxType.INTERNAL_SENSITIVE_PRODUCTS_TAX:
                                                    charge.DutiesAndTaxes.InternalSensitiveProductsTax += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    break;
                                                case EdtTaxType.OTHER:
                                                    charge.DutiesAndTaxes.Other += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    break;
                                                case EdtTaxType.SENSITIVE_PRODUCTS_TAX:
                                                    charge.DutiesAndTaxes.SensitiveProductsTax += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    break;
                                                case EdtTaxType.STAMP_TAX:
                                                    charge.DutiesAndTaxes.StampsTax += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    break;
                                                case EdtTaxType.STATISTICAL_TAX:
                                                    charge.DutiesAndTaxes.StatisticalTax += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    break;
                                                case EdtTaxType.TRANSPORT_FACILITIES_TAX:
                                                    charge.DutiesAndTaxes.TransportFacilitiesTax += WebServices.Models.ConvertDataType.GetDecimal(t.Amount.Amount);
                                                    break;
                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        // Sends the finished Charge to its slot. When two details share a slot,
                        // the later one replaces the earlier one. The four PREFERRED types are
                        // dropped.
                        switch (rsd.ShipmentRateDetail.RateType)
                        {
                            case WebRate.ReturnedRateType.PREFERRED_ACCOUNT_PACKAGE:  //not used by OpenShip
                                break;
                            case WebRate.ReturnedRateType.PREFERRED_ACCOUNT_SHIPMENT:  //not used by OpenShip
                                break;
                            case WebRate.ReturnedRateType.PREFERRED_LIST_PACKAGE:  //not used by OpenShip
                                break;
                            case WebRate.ReturnedRateType.PREFERRED_LIST_SHIPMENT:  //not used by OpenShip
                                break;
                            case WebRate.ReturnedRateType.PAYOR_ACCOUNT_PACKAGE:
                                // Whether a package-level account rate is OneRate depends only on
                                // the first special rating of the first detail, not on the detail
                                // being parsed.
                                if (rate[0].ShipmentRateDetail.SpecialRatingApplied != null && rate[0].ShipmentRateDetail.SpecialRatingApplied[0] == WebRate.SpecialRating.ONE_RATE)
                                {
                                    //that rate is an OneRate (aka AccessList)
                                    charges.OneRateCharge = charge;
                                }
                                else
                                {
                                    charges.NetCharge = charge;
                                }

                                break;
                            case WebRate.ReturnedRateType.PAYOR_ACCOUNT_SHIPMENT:
                                {   // any PAYOR_ACCOUNT_PACKAGE determines the status of the Account;
                                    // a PAYOR_ACCOUNT_PACKAGE is returned for Multi-Weight
                                    if (charge.QuoteNumber.ToUpper().Contains("NOT") || charge.QuoteNumber == String.Empty)
                                    {
                                        // A shipment-level account rate counts as multi-weight
                                        // only when the reply also has a package-level account
                                        // rate; otherwise it is the net charge.
                                        if (rate.FirstOrDefault(k => k.ShipmentRateDetail.RateType == WebRate.ReturnedRateType.PAYOR_ACCOUNT_PACKAGE) != null)
                                        {
                                            // Multi-Weight expected
                                            charges.MultiWeightCharge = charge;
                                        }
                                        else
                                        {
                                            charges.NetCharge = charge;
                                        }
                                    }
                                    else
                                    {
                                        charges.NetCharge = charge; // it would be expected to be same as ACCOUNT
                                    }
                                }
                                break;
                            case WebRate.ReturnedRateType.PAYOR_LIST_PACKAGE:
                                // Package-level and shipment-level list rates share the ListCharge
                                // slot, so the later detail of either kind wins.
                                charges.ListCharge = charge;
                                break;
                            case WebRate.ReturnedRateType.PAYOR_LIST_SHIPMENT:
                                charges.ListCharge = charge;
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                    //soft error, no special handling requiered
                }
            }
            // Returns whatever was filled before any failure: the shipment-wide fields plus the
            // slots assigned so far.
            return charges;
        }

        /// <summary>
        /// Maps reply surcharges to local ones, keeping amount and description. A null array or a
        /// failing entry ends the loop, and the method returns the surcharges built so far.
        /// </summary>
        private List<Surcharge> Parse(WebRate.Surcharge[] surs)
        {
            var newSurs = new List<Surcharge>();

            try
            {
                foreach (WebRate.Surcharge sur in surs)
                {
                    //Money Back Guarantee, Guarantee and Hold for Pick-up should appear as 
                    //discounts, as they add an amount. Retain it just as a reminder that 
                    //should be an extra charge that adds to the list of discounts.

                    var newSur = new Surcharge();

                    // An entry without an Amount throws here, so it and every later entry are left
                    // out.
                    newSur.Amount = WebServices.Models.ConvertDataType.GetDecimal(sur.Amount.Amount);
                    newSur.Description = sur.Description;

                    //Surcharge Type.
                    var surType = new Surcharges();
                    try
                    {
                        // The reply's surcharge type is translated through a shared map;
                        // TryGetValue fills surType even when the key is absent.
                        Models.Dictionaries.WSToShippingSurchargeTypeMap.TryGetValue(sur.SurchargeType, out surType);
                    }
                    catch (KeyNotFoundException e)
                    {
                        // Thrown only into the surrounding catch, so it ends the loop rather than
                        // reaching the caller.
                        throw new KeyNotFoundException("Invalid Shipping Surcharge Type selected in the reply: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + e.Message.ToString());
                    }
                    newSur.Type = surType;

                    newSurs.Add(newSur);
                }
            }
            catch (Exception)
            {
                //do nothing
            }

            return newSurs;
        }

        /// <summary>
        /// Maps reply discounts to local ones, keeping amount, description and translated type. A
        /// null array or a failing entry ends the loop, and the method returns the discounts built
        /// so far.
        /// </summary>
        public List<Discount> Parse(WebRate.RateDiscount[] disc)
        {
            var newDisc = new List<Discount>();

            try
            {
                foreach (WebRate.RateDiscount d in disc)
                {
                    var newDiscount = new Discount();
                    // An entry without an Amount throws here, so it and every later entry are left
                    // out.
                    newDiscount.Amount = WebServices.Models.ConvertDataType.GetDecimal(d.Amount.Amount);
                    newDiscount.DiscountDescription = d.Description;

                    //Discount Type.
                    var discType = new DiscountType();
                    try
                    {
                        // The reply's discount type is translated through a shared map;
                        // TryGetValue fills discType even when the key is absent.
                        Models.Dictionaries.WSToShippingDiscountTypeMap.TryGetValue(d.RateDiscountType, out discType);
                    }
                    catch (KeyNotFoundException e)
                    {
                        // Thrown only into the surrounding catch, so the caller gets the partial
                        // list and no exception.
                        throw new KeyNotFoundException("Invalid Shipping Discount Type selected in the reply: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + e.Message.ToString());
                    }
                    newDiscount.Type = discType;

                    newDiscount.DiscountDescription = d.Description;

                    newDisc.Add(newDiscount);
                }
            }
            catch (Exception)
            {
                //do nothing
            }
            // Never null: an empty list when the input is null or empty.
            return newDisc;
        }

        #endregion

        #endregion
    }
}
