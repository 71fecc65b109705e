/*
 * Builds a rate-service RateRequest from a business Shipment and a WebServicesAccount.
 * CreateRateRequest is the only entry point. It fills the client and authentication details, then
 * SetShipmentDetails builds the RequestedShipment: origin, destination, payment, customs,
 * SmartPost, handling charges and shipment special services. It then branches on whether the
 * shipment has LTL line items: LTL shipments go through the freight methods, which replace the
 * payment and the special-services block set earlier, and all other shipments get one package line
 * item per Package. The methods share no fields and pass everything through the request handed by
 * ref, so call order matters because later steps read or overwrite what earlier ones set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Rating.WebServices.WebRate;
using PriraVik.Rating.WebServices.Models;
// The rate service's types, not the business objects' types of the same names.
using ReturnType = PriraVik.Rating.WebServices.WebRate.ReturnType;
using Money = PriraVik.Rating.WebServices.WebRate.Money;
using Payment = PriraVik.Rating.WebServices.WebRate.Payment;
using CommercialInvoice = PriraVik.Rating.WebServices.WebRate.CommercialInvoice;
using Dimensions = PriraVik.Rating.WebServices.WebRate.Dimensions;

namespace PriraVik.Rating.WebServices
{
    /// <summary>
    /// Holds no fields, so one instance can build any number of requests; each call to
    /// CreateRateRequest starts from a fresh RateRequest.
    /// </summary>
    internal class WebServicesRateRequestBuilder
    {
	    /// <summary>
	    /// Returns a fully populated request without sending it. Failed dictionary lookups and enum
	    /// translations in the helpers propagate out of this method with a message naming the
	    /// helper. An unmapped service, package, weight, commodity, freight class or payment type
	    /// therefore reaches the caller as an exception, not as a partly filled request.
	    /// </summary>
	    internal RateRequest CreateRateRequest(WebServicesAccount acct, Shipment s)
	    {
	        // Transit and commit data are always requested, and the shipment ID becomes the
	        // customer transaction ID so a reply can be matched back to its shipment.
	        var req = new RateRequest
	        {
	            ReturnTransitAndCommit = true,
	            ReturnTransitAndCommitSpecified = true,
	            TransactionDetail = new TransactionDetail {CustomerTransactionId = s.ID},
                Version = new VersionId()
	        };

            // Both calls only touch their own sub-objects of the request, so their order relative
            // to each other is free; they just have to run before the request is returned.
            SetClientDetail(ref acct, ref req);
            SetWebAuthenticationDetail(ref acct, ref req);

            // Must run before every branch below. It creates RequestedShipment, which the freight
            // and package methods dereference. It also creates the RateRequestTypes array, whose
            // first element SetFreightShipmentDetail may overwrite.
            SetShipmentDetails(ref req, ref s);

            // Options accumulate in this list, and after each addition the whole list is copied to
            // the request again. The request therefore holds every option added so far, and
            // VariableOptions stays null when no condition below applies.
            var variableoptions = new List<ServiceOptionType>();

            // An AllServices (rate every service) shipment with OneRate enabled and no LTL lines ends up with
            // two variable options: PRIRAVIK_ONE_RATE and SATURDAY_DELIVERY.
            if (s.SpecialService.OneRate.IsEnabled && (s.Service == ServiceType.AllServices))
            {
                // OneRate is sent as a variable option only for multi-service requests; a single
                // named service gets it as a special service in SetShipmentDetails instead.
                variableoptions.Add(ServiceOptionType.PRIRAVIK_ONE_RATE);
                req.VariableOptions = variableoptions.ToArray();
            }

            // Saturday delivery is asked as a variable option only for non-LTL multi-service
            // requests. An LTL AllServices request with OneRate enabled gets PRIRAVIK_ONE_RATE and
            // FREIGHT_GUARANTEE instead.
            if ((s.Service == ServiceType.AllServices) && (s.LTL.LineItems.Count == 0))
            {
                variableoptions.Add(ServiceOptionType.SATURDAY_DELIVERY);
                req.VariableOptions = variableoptions.ToArray();
            }

		    // A non-empty LTL line list is what switches the request to freight. It restricts the
		    // carrier to FXFR and replaces package line items with freight details; otherwise line
		    // items are built from s.Packages.
		    if (s.LTL.LineItems.Count > 0)
		    {
                req.CarrierCodes = new CarrierCodeType[] { CarrierCodeType.FXFR };

                if (s.Service == ServiceType.AllServices)
                {
                    // Freight guarantee is requested as a variable option only for multi-service
                    // LTL requests; a single service gets a FreightGuaranteeDetail in
                    // SetFreightSpecialServices.
                    variableoptions.Add(ServiceOptionType.FREIGHT_GUARANTEE);
                    req.VariableOptions = variableoptions.ToArray();
                }
                
		        // SetFreightShipmentDetail runs first because it reads RateRequestTypes and sets
		        // RequestedPackageLineItems from the freight lines. SetFreightSpecialServices then
		        // replaces the SpecialServicesRequested object that SetShipmentDetails built, so
		        // an LTL request carries only the freight special services.
		        SetFreightShipmentDetail(ref req, ref s);
                SetFreightSpecialServices(ref req, ref s);
		    }
		    else
		    {
                SetPackageLineItems(ref req, ref s);
		    }
	        
	        return req;
	    }

        /// <summary>
        /// Replaces any earlier ClientDetail with a new one that combines the account's number and
        /// meter with the product ID and version from WebServiceKeys.
        /// </summary>
        private void SetClientDetail(ref WebServicesAccount acct, ref RateRequest req)
        {
            req.ClientDetail = new ClientDetail();
            req.ClientDetail.AccountNumber = acct.AccountNumber;
            req.ClientDetail.MeterNumber = acct.Meter;
            req.ClientDetail.ClientProductId = WebServiceKeys.CSPClientProductID;
            req.ClientDetail.ClientProductVersion = WebServiceKeys.VendorProductVersion;
        }

        /// <summary>
        /// Sends two credential pairs. The parent credential comes from the shared WebServiceKeys
        /// on every request, and the user credential comes from the account being rated.
        /// </summary>
        private void SetWebAuthenticationDetail(ref WebServicesAccount acct, ref RateRequest req)
        {
            req.WebAuthenticationDetail = new WebAuthenticationDetail();
            req.WebAuthenticationDetail.ParentCredential = new WebAuthenticationCredential();
            req.WebAuthenticationDetail.ParentCredential.Key = WebServiceKeys.Key;
            req.WebAuthenticationDetail.ParentCredential.Password = WebServiceKeys.Password;

            req.WebAuthenticationDetail.UserCredential = new WebAuthenticationCredential();
            req.WebAuthenticationDetail.UserCredential.Key = acct.UserKey;
	        req.WebAuthenticationDetail.UserCredential.Password = acct.UserPassword;
        }

        /// <summary>
        /// Fills the Shipper party from s.Sender; SetShipmentDetails calls it only after
        /// RequestedShipment exists.
        /// </summary>
        private void SetOrigin(ref RateRequest req, ref PriraVik.BusinessObjects.Shipping.Shipment s)
        {
            req.RequestedShipment.Shipper = new Party();
            req.RequestedShipment.Shipper.Address = new Address();
            req.RequestedShipment.Shipper.Contact = new Contact();

            req.RequestedShipment.Shipper.Address.City = s.Sender.City;
            // The country is sent only when it is exactly two characters long, so a value such as
            // "USA" leaves CountryCode unset instead of being cut to "US". Inside the branch the
            // Substring returns the whole two-character value.
            if (!string.IsNullOrWhiteSpace(s.Sender.Country) && s.Sender.Country.Length == 2)
            {
                req.RequestedShipment.Shipper.Address.CountryCode = s.Sender.Country.ToString().Substring(0, 2);
            }

            req.RequestedShipment.Shipper.Address.PostalCode = s.Sender.Zip;
            // ResidentialSpecified is set while Residential is never assigned, so the shipper is
            // always sent with Residential at its default value.
            req.RequestedShipment.Shipper.Address.ResidentialSpecified = true;
	        req.RequestedShipment.Shipper.Address.StateOrProvinceCode = s.Sender.State;
            // Only non-blank address lines are kept, so a sender with only Address2 filled sends a
            // one-element StreetLines array.
            List<String> StreetLineList = new List<string>();
            if (s.Sender.Address1.Trim() != ""){StreetLineList.Add(s.Sender.Address1);}
            if (s.Sender.Address2.Trim() != ""){StreetLineList.Add(s.Sender.Address2);}
            req.RequestedShipment.Shipper.Address.StreetLines = StreetLineList.ToArray(); 
           
	        req.RequestedShipment.Shipper.Contact.CompanyName = s.Sender.CompanyName;
            req.RequestedShipment.Shipper.Contact.PersonName = s.Sender.ContactName;
	       
            //** TAXES FOR SENDER **
            //** Taxpayer Identification is a combination of Number and Type. **
            if (s.Sender.TaxID != null && s.Sender.TaxID.Number != null && s.Sender.TaxID.Number.Trim() != "")
            {
                // Exactly one TIN is sent, always typed BUSINESS_NATIONAL whatever kind of ID the
                // sender holds.
                req.RequestedShipment.Shipper.Tins = new TaxpayerIdentification[1];
                req.RequestedShipment.Shipper.Tins[0] = new TaxpayerIdentification();
                req.RequestedShipment.Shipper.Tins[0].Number = s.Sender.TaxID.Number;
                req.RequestedShipment.Shipper.Tins[0].TinType = TinType.BUSINESS_NATIONAL;
            }

            if (s.Sender.Fax.CleanString() != "")
            {
                // Spaces are removed, so "555 123 4567" is sent as "5551234567".
                req.RequestedShipment.Shipper.Contact.FaxNumber = s.Sender.Fax.CleanString().Replace(" ", "");
            }

            if (s.Sender.Phone.CleanString() != "")
            {
                req.RequestedShipment.Shipper.Contact.PhoneNumber = s.Sender.Phone.Number.Replace(" ", "");
            }

            // A blank or whitespace-only extension becomes "0000"; any other extension has its
            // spaces removed, so "12 3" is sent as "123".
            if (s.Sender.Phone.Extension.Trim() == "")
            {
                //NEEDED FOR ONE RATE
                req.RequestedShipment.Shipper.Contact.PhoneExtension = "0000";
            }
            else
            {
                //NEEDED FOR ONE RATE
                req.RequestedShipment.Shipper.Contact.PhoneExtension = s.Sender.Phone.Extension.Replace(" ", "");
            }
          
        }

        /// <summary>
        /// Fills the Recipient party from s.Recipient. Unlike SetOrigin, it sends the recipient's
        /// own Residential flag and adds the email, account number and a fallback person name.
        /// </summary>
        private void SetDestination(ref RateRequest req, ref PriraVik.BusinessObjects.Shipping.Shipment s)
        {
            req.RequestedShipment.Recipient = new Party();
            req.RequestedShipment.Recipient.Address = new Address();

            req.RequestedShipment.Recipient.Address.City = s.Recipient.City;
            // Same two-character rule as for the shipper: a longer country value leaves
            // CountryCode unset.
            if (!string.IsNullOrWhiteSpace(s.Recipient.Country) && s.Recipient.Country.Length == 2)
            {
                req.RequestedShipment.Recipient.Address.CountryCode = s.Recipient.Country.ToString().Substring(0, 2);
            }

            req.RequestedShipment.Recipient.Address.PostalCode = s.Recipient.Zip;
            req.RequestedShipment.Recipient.Address.Residential = s.Recipient.Residential;
            req.RequestedShipment.Recipient.Address.ResidentialSpecified = true;
            req.RequestedShipment.Recipient.Address.StateOrProvinceCode = s.Recipient.State;
            // Blank address lines are dropped, so StreetLines can be an empty array when both
            // lines are blank.
            List<String> StreetLineList = new List<string>();
            if (s.Recipient.Address1.Trim() != "") { StreetLineList.Add(s.Recipient.Address1); }
            if (s.Recipient.Address2.Trim() != "") { StreetLineList.Add(s.Recipient.Address2); }
            req.RequestedShipment.Recipient.Address.StreetLines = StreetLineList.ToArray(); 
	        
            req.RequestedShipment.Recipient.Contact = new Contact();
	        // An empty company name leaves CompanyName null instead of sending an empty string.
	        if(s.Recipient.CompanyName != "")
            {
                req.RequestedShipment.Recipient.Contact.CompanyName = s.Recipient.CompanyName;
            }
            
	        // The recipient's own email wins; the shipment's email alerts are searched only when
	        // it is empty.
	        if(s.Recipient.Email != "")
	        {
	            req.RequestedShipment.Recipient.Contact.EMailAddress = s.Recipient.Email;
	        }
	        else
	        {
                // Every alert addressed to the recipient with a non-blank email overwrites the
                // previous one, so the last matching alert's address is sent. Any exception while
                // walking the alerts is swallowed and leaves EMailAddress unset.
                try
                {
                    foreach (ShipmentAlert alert in s.SpecialService.EmailAlerts.Alerts)
                    {
                        if (alert.PersonType == NotificationRecipientType.Recipient && alert.Email.Trim() != "")
                        {
                            req.RequestedShipment.Recipient.Contact.EMailAddress = alert.Email.Trim();
                        }
                    }
                }
                catch (Exception) { }
	        }
		   
            // An empty fax number leaves the field unset; otherwise spaces are stripped as for the
            // phone number.
            if (s.Recipient.Fax.Number != "")
            {
                req.RequestedShipment.Recipient.Contact.FaxNumber = s.Recipient.Fax.Number.Replace(" ", "");
            }
	       
            if(s.Recipient.ContactName != "")
	        {
                req.RequestedShipment.Recipient.Contact.PersonName = s.Recipient.ContactName;
	        }
	        else
	        {
	            // An empty ContactName is replaced by the literal "Unknown", so a person name is
	            // always present when ContactName is an empty string.
	            req.RequestedShipment.Recipient.Contact.PersonName = "Unknown"; 
	        }

            //NEEDED FOR ONE RATE
            if (s.Recipient.Phone.Extension == "")
            {
                // Unlike the sender, the recipient extension is compared with "" without trimming.
                // An all-space extension therefore takes the else branch and becomes an empty
                // string once its spaces are removed.
                req.RequestedShipment.Recipient.Contact.PhoneExtension = "0000";
            }
            else
            {
                req.RequestedShipment.Recipient.Contact.PhoneExtension = s.Recipient.Phone.Extension.Replace(" ", "");
            }

            //NEEDED TO GET RATES for TIME/SYS
	        if (s.Recipient.Phone.Number != "")
	        {
	            // Spaces are stripped from the recipient phone number; an empty number leaves
	            // PhoneNumber unset.
	            req.RequestedShipment.Recipient.Contact.PhoneNumber = s.Recipient.Phone.Number.Replace(" ", "");
	        }

            if (s.Recipient.AccountNumber != null && s.Recipient.AccountNumber.Trim() != "")
            {
                // The recipient account number is sent only when it is non-null and non-blank.
                req.RequestedShipment.Recipient.AccountNumber = s.Recipient.AccountNumber;
            }

            //TaxpayerIdentification is a combination of Number and Type.
            if (s.Recipient.TaxID != null && s.Recipient.TaxID.Number != null && s.Recipient.TaxID.Number.Trim() != "")
            {
                // One recipient TIN, typed BUSINESS_NATIONAL like the sender's, and only when the
                // number is non-blank.
                req.RequestedShipment.Recipient.Tins = new TaxpayerIdentification[1];
                req.RequestedShipment.Recipient.Tins[0] = new TaxpayerIdentification();
                req.RequestedShipment.Recipient.Tins[0].Number = s.Recipient.TaxID.Number;
                req.RequestedShipment.Recipient.Tins[0].TinType = TinType.BUSINESS_NATIONAL;
            }


        }

        /// <summary>
        /// Creates RequestedShipment and everything on it except the package or freight line items.
        /// Special service type strings collect in SpecialServiceTypes and are written once at the
        /// end, so any new shipment-level service has to be added before that final assignment.
        /// </summary>
        private void SetShipmentDetails(ref RateRequest req, ref PriraVik.BusinessObjects.Shipping.Shipment s)
        {
	        req.RequestedShipment = new RequestedShipment();
	    
            List<string> SpecialServiceTypes = new List<String>();
            req.RequestedShipment.ShipTimestamp = s.ShipDate;
	        // The Specified flags set throughout follow the XmlSerializer convention: a value-type
	        // field is written to the XML only when its matching Specified flag is true.
	        req.RequestedShipment.ShipTimestampSpecified = true;
            // A single LIST rate type is requested. SetFreightShipmentDetail changes this element
            // to NONE for third-party LTL billing.
            req.RequestedShipment.RateRequestTypes = new RateRequestType[1];
            req.RequestedShipment.RateRequestTypes[0] = RateRequestType.LIST;
	        // PreferredCurrency is reused below as the currency of a fixed shipment-level handling
	        // charge.
	        req.RequestedShipment.PreferredCurrency = s.International.TransactionalCustomsCurrency;

            // Origin and destination are built here because the customs and broker blocks below
            // compare sender and recipient countries and copy the recipient address.
            SetOrigin(ref req, ref s);
            SetDestination(ref req, ref s);

            // By default the sender's account pays the shipping charges; for LTL shipments
            // SetFreightShipmentDetail replaces this whole Payment object.
            req.RequestedShipment.ShippingChargesPayment = new Payment();
            req.RequestedShipment.ShippingChargesPayment.Payor = new Payor
                {
                    ResponsibleParty = new Party { AccountNumber = s.Sender.AccountNumber }
                };


            // Translates the business service enum into the rate service's string. On failure a
            // plain Exception is thrown whose message is the method name plus the original
            // message, so the original exception type is not kept.
            try
            {
                req.RequestedShipment.ServiceType = (s.Service).GetWebServiceTranslationValue();
            }
            catch (Exception ex)
            {
                throw new Exception("Invalid Service Type selected for Rating: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message.ToString());
            }

           
            //if destination doesn't equal origin for international shipments 
            if (s.Recipient.Country != s.Sender.Country || (s.Recipient.Country == s.Sender.Country && s.Sender.Country != "US" && s.Sender.Country != "CA"))
            {
                // Customs detail is built when the countries differ, or when both are the same
                // country other than US or CA. For example, US to CA and MX to MX get it, while US
                // to US and CA to CA do not.
                req.RequestedShipment.CustomsClearanceDetail = new CustomsClearanceDetail();
                req.RequestedShipment.CustomsClearanceDetail.CustomsValue = new Money();
                req.RequestedShipment.CustomsClearanceDetail.CustomsValue.Amount = ConvertDataType.GetString(s.International.TotalCustomsValue.Amount);
                req.RequestedShipment.CustomsClearanceDetail.CustomsValue.Currency = s.International.TotalCustomsValue.Currency.ToString();

	            req.RequestedShipment.CustomsClearanceDetail.CommercialInvoice = new CommercialInvoice();
	            // The commercial invoice purpose is always SAMPLE, whatever the shipment contains.
	            req.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.Purpose = PurposeOfShipmentType.SAMPLE;
	            req.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.PurposeSpecified = true;

                //DUTIES PAYEE INFORMATION BLOCK
                req.RequestedShipment.CustomsClearanceDetail.DutiesPayment = new Payment();
                // Duties are always billed to the sender, using the same account number as the
                // shipping charges.
                req.RequestedShipment.CustomsClearanceDetail.DutiesPayment.Payor = new Payor();

	            req.RequestedShipment.CustomsClearanceDetail.DutiesPayment.PaymentType = PaymentType.SENDER;
	            req.RequestedShipment.CustomsClearanceDetail.DutiesPayment.PaymentTypeSpecified = true;
                req.RequestedShipment.CustomsClearanceDetail.DutiesPayment.Payor.ResponsibleParty = new Party();
                req.RequestedShipment.CustomsClearanceDetail.DutiesPayment.Payor.ResponsibleParty.AccountNumber = s.Sender.AccountNumber;

	            // DOCUMENTS_ONLY is only the starting value. The lookup below replaces it, and an
	            // unmapped DocumentOrCommodity raises KeyNotFoundException instead of keeping the
	            // default.
	            req.RequestedShipment.CustomsClearanceDetail.DocumentContent = InternationalDocumentContentType.DOCUMENTS_ONLY;
                try
                {
                    req.RequestedShipment.CustomsClearanceDetail.DocumentContent = Dictionaries.ShippingCommodityTypeToWS[s.International.DocumentOrCommodity];
                }
                catch (KeyNotFoundException ex)
                {
                    throw new KeyNotFoundException("Invalid Commodity Type selected for Rating: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message.ToString());
                }
	            req.RequestedShipment.CustomsClearanceDetail.DocumentContentSpecified = true;

                // Commodity lines are sent only for NON_DOCUMENTS shipments; a documents shipment
                // carries just the total customs value.
                if (req.RequestedShipment.CustomsClearanceDetail.DocumentContent == InternationalDocumentContentType.NON_DOCUMENTS)
	            {
                    // Each business commodity becomes one rate-service commodity, with its
                    // description passed through StripSpecialCharacters.
                    List<WebRate.Commodity> CommodityList = new List<WebRate.Commodity>();
                    foreach (PriraVik.BusinessObjects.Shipping.Commodity commodity in s.International.Commodities.Items)
	                {
                        WebRate.Commodity c = new WebRate.Commodity();
	                    c.CountryOfManufacture = commodity.CountryOfManufacture;
		                c.CustomsValue = new Money();
		                c.CustomsValue.Amount = ConvertDataType.GetString(commodity.CustomsValue.Amount);
		                c.CustomsValue.Currency = commodity.CustomsValue.Currency.ToString();
		                c.Description = StripSpecialCharacters(commodity.Description);
		                // NumberOfPieces is the string form of NumberOfUnits; the numeric Quantity
		                // below is set only when that count is positive.
		                c.NumberOfPieces = commodity.NumberOfUnits.ToString();

		                // A harmonized code is sent only when it is non-empty.
		                if(commodity.HarmonizedCode.Length > 0){ c.HarmonizedCode = commodity.HarmonizedCode; }

		                c.Weight = new Weight();
		                // Any unit other than KGS is sent as LB.
		                if(commodity.ItemWeight.Units == PriraVik.BusinessObjects.Shipping.WeightType.KGS)
		                {
		                    c.Weight.Units = WeightUnits.KG;
		                }
		                else
		                {
		                    c.Weight.Units = WeightUnits.LB;
		                }
		                c.Weight.UnitsSpecified = true;
		                c.Weight.Value = Convert.ToDecimal(commodity.ItemWeight.Weight);
		                c.Weight.ValueSpecified = true;

		                string unitsOfMeasure = ""; 
		                // A unit of measure whose string form is "E" is sent as "EA"; every other
		                // value is passed through as its ToString text.
		                if (commodity.UnitsOfMeasure.ToString() == "E")
		                {
		                    unitsOfMeasure = "EA";
		                }
		                else
		                {
		                    unitsOfMeasure = commodity.UnitsOfMeasure.ToString();
		                }

		                c.QuantityUnits = unitsOfMeasure;
		                if (commodity.NumberOfUnits > 0)
		                {
		                    c.Quantity = Convert.ToDecimal(commodity.NumberOfUnits);
		                    c.QuantitySpecified = true;
		                }

		                c.UnitPrice = new Money();
		                c.UnitPrice.Amount = ConvertDataType.GetString(commodity.UnitValue.Amount);
		                c.UnitPrice.Currency = commodity.UnitValue.Currency.ToString();
		                CommodityList.Add(c);
	                }

		            // With no commodity items, no commodities are sent and electronic trade
		            // documents are not requested. Otherwise all commodities are sent with
		            // EdtRequestType ALL.
		            if(s.International.Commodities.Items.Count > 0)
		            {
		                req.RequestedShipment.CustomsClearanceDetail.Commodities = CommodityList.ToArray();
		                req.RequestedShipment.EdtRequestType = EdtRequestType.ALL;
		                req.RequestedShipment.EdtRequestTypeSpecified = true;
		            }
	            }
            }
	    
            //For Shipping with Smart Post or PriraVik SmartPost OneRate
            if (req.RequestedShipment.ServiceType.Contains("SMART_POST") || (s.Service == ServiceType.AllServices && s.Recipient.Country == "US"))
            {
                // SmartPost detail is added when the translated service name contains
                // "SMART_POST", or for any multi-service request to a US recipient.
                req.RequestedShipment.SmartPostDetail = new SmartPostShipmentDetail();
                req.RequestedShipment.SmartPostDetail.AncillaryEndorsementSpecified = true;
                try 
                {
                    // An endorsement type missing from the dictionary stops the build with a
                    // KeyNotFoundException that names this method.
                    req.RequestedShipment.SmartPostDetail.AncillaryEndorsement = Dictionaries.ShippingSmartPostEndorsementTypeToWS[s.SmartPost.EndorsementType];
                }
                catch (KeyNotFoundException ex) 
                {
                    throw new KeyNotFoundException("Invalid SmartPost Endorsement Type for Rating: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message.ToString());
                }
	            

                req.RequestedShipment.SmartPostDetail.IndiciaSpecified = true;
		        // Parcel Select with a first package weighing under one unit uses the presorted
		        // standard indicia. A first package of 0.5 gives PRESORTED_STANDARD, while 1.0
		        // falls through to the switch and gets PARCEL_SELECT. Reading s.Packages[0]
		        // requires at least one package.
		        if(s.SmartPost.ServiceType == SmartPostServiceTypes.SmartPostParcelSelect && s.Packages[0].Weight < 1)
				{
					req.RequestedShipment.SmartPostDetail.Indicia = SmartPostIndiciaType.PRESORTED_STANDARD;
				}
				else
				{
					// Parcel Select and Parcel Post share the PARCEL_SELECT indicia; Bound Printed
					// Matter, Media and Returns each map to their own type.
					switch (s.SmartPost.ServiceType)
					{
						case SmartPostServiceTypes.SmartPostBoundPrintedMatter:
							req.RequestedShipment.SmartPostDetail.Indicia = SmartPostIndiciaType.PRESORTED_BOUND_PRINTED_MATTER;
							break;
						case SmartPostServiceTypes.SmartPostMedia:
							req.RequestedShipment.SmartPostDetail.Indicia = SmartPostIndiciaType.MEDIA_MAIL;
							break;
						case SmartPostServiceTypes.SmartPostParcelSelect:
						case SmartPostServiceTypes.SmartPostParcelPost:
							req.RequestedShipment.SmartPostDetail.Indicia = SmartPostIndiciaType.PARCEL_SELECT;
							break;
                        case SmartPostServiceTypes.SmartPostReturns:
								req.RequestedShipment.SmartPostDetail.Indicia = SmartPostIndiciaType.PARCEL_RETURN;
								break;
					}
				}

                // Without a mailer ID the literal "nothing" is sent, so CustomerManifestId is
                // never null in a SmartPost request.
                if (s.Sender.USPSMailerID != null && s.Sender.USPSMailerID.Trim() != "")
                {
                    req.RequestedShipment.SmartPostDetail.CustomerManifestId = s.Sender.USPSMailerID;
                }
                else
                {
                    req.RequestedShipment.SmartPostDetail.CustomerManifestId = "nothing";
                }

                req.RequestedShipment.SmartPostDetail.HubId = s.SmartPost.HubID;
            }

            try
            {
                // The package type is translated the same way as the service type, and a failure
                // is rethrown with the method name prefixed.
                req.RequestedShipment.PackagingType = (s.PackageType).GetWebServiceTranslationValue();
            }
            catch (Exception ex)
            {
                throw new Exception("Invalid Package Type selected for Rating: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message.ToString());
            }
	            

            // Only a handling charge applied at the shipment level is built here. Package-level
            // charges are added per package in SetPackageLineItems, which also adds shipment-level
            // amounts onto this detail.
            if (s.SpecialService.HandlingCharges.IsEnabled && s.SpecialService.HandlingCharges.ApplicationPoint == HandlingChargeApplicationPoint.Shipment)
	        {
	            req.RequestedShipment.VariableHandlingChargeDetail = new VariableHandlingChargeDetail();

                switch (s.SpecialService.HandlingCharges.ChargeType)
                {
	                case HandlingChargeTypes.FixedHandlingCharge:
	                    // A fixed charge is sent as an amount in the PreferredCurrency set above.
	                    req.RequestedShipment.VariableHandlingChargeDetail.FixedValue = new Money();
	                    req.RequestedShipment.VariableHandlingChargeDetail.FixedValue.Amount = ConvertDataType.GetString(s.SpecialService.HandlingCharges.Amount);
	                    req.RequestedShipment.VariableHandlingChargeDetail.FixedValue.Currency = req.RequestedShipment.PreferredCurrency;
                        break;
	                case HandlingChargeTypes.VariableHandlingChargeBasedOnPercentageOfNetCharge:
	                case HandlingChargeTypes.VariableHandlingChargeBasedOnPercentageOfGrossTransportationCharge:
	                    // Both percentage types send the amount as a percent. A net-charge
	                    // percentage applies to NET_CHARGE and a gross-transportation percentage
	                    // to BASE_CHARGE, both on ACCOUNT rates; for example, 10 on net charge
	                    // gives PercentValue 10 with basis NET_CHARGE.
	                    req.RequestedShipment.VariableHandlingChargeDetail.PercentValue = s.SpecialService.HandlingCharges.Amount;
	                    req.RequestedShipment.VariableHandlingChargeDetail.PercentValueSpecified = true;
                        if (s.SpecialService.HandlingCharges.ChargeType == HandlingChargeTypes.VariableHandlingChargeBasedOnPercentageOfNetCharge)
                        {
                            req.RequestedShipment.VariableHandlingChargeDetail.RateElementBasis =
                                RateElementBasisType.NET_CHARGE;
                        }
                        else
                        {
                            req.RequestedShipment.VariableHandlingChargeDetail.RateElementBasis =
                                RateElementBasisType.BASE_CHARGE;
                        }
	                    req.RequestedShipment.VariableHandlingChargeDetail.RateElementBasisSpecified = true;
	                    req.RequestedShipment.VariableHandlingChargeDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
	                    req.RequestedShipment.VariableHandlingChargeDetail.RateTypeBasisSpecified = true;
                        break;
	            }
	        }

            // DropOffTypes.None leaves the drop-off type out of the request. Any other value goes
            // through the dictionary lookup, which has no catch here, unlike the lookups above.
            if (s.DropOffType != DropOffTypes.None)
	        {
	            req.RequestedShipment.DropoffTypeSpecified = true;
                req.RequestedShipment.DropoffType = Models.Dictionaries.ShippingDropOffTypeToWS[s.DropOffType];
	        }
           
            // Always created, even when no special service applies, so the SpecialServiceTypes
            // written at the end may be an empty array.
            req.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();

            // Shipment-level COD is skipped for the two freight services. The collection amount is
            // always 1500 USD, not a value taken from the shipment.
            if (s.SpecialService.COD.IsEnabled && (s.Service != ServiceType.PriraVikFreightEconomy) && (s.Service != ServiceType.PriraVikFreightPriority))
            {
                SpecialServiceTypes.Add(WebServiceSpecialServiceType.COD.GetWebServiceTranslationValue());
                req.RequestedShipment.SpecialServicesRequested.CodDetail = new CodDetail();
                req.RequestedShipment.SpecialServicesRequested.CodDetail.CollectionType = CodCollectionType.ANY;
                req.RequestedShipment.SpecialServicesRequested.CodDetail.CollectionTypeSpecified = true;

                req.RequestedShipment.SpecialServicesRequested.CodDetail.CodCollectionAmount = new Money();
                req.RequestedShipment.SpecialServicesRequested.CodDetail.CodCollectionAmount.Amount = ConvertDataType.GetString(1500.0M);
                req.RequestedShipment.SpecialServicesRequested.CodDetail.CodCollectionAmount.Currency = "USD";
            }

            if (s.SpecialService.SaturdayDelivery.IsEnabled)
            {
                SpecialServiceTypes.Add(WebServiceSpecialServiceType.SaturdayDelivery.GetWebServiceTranslationValue());
            }

            if (s.SpecialService.Returns.IsEnabled)
            {
                // Enabling returns adds the return-shipment service type and a
                // ReturnShipmentDetail. The label options below then choose its ReturnType.
                SpecialServiceTypes.Add(WebServiceSpecialServiceType.ReturnShipment.GetWebServiceTranslationValue());  
                req.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail = new ReturnShipmentDetail();

                // Each enabled label option overwrites the previous one, so ReturnTags beats
                // PrintedLabel, which beats EmailLabels. With EmailLabels and ReturnTags both on,
                // ReturnType ends as PRIRAVIK_TAG while the EMAIL PendingShipmentDetail stays set.
                if (s.Returns.EmailLabels.IsEnabled)
	            {
	                req.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnType = ReturnType.PENDING;
	                req.RequestedShipment.SpecialServicesRequested.PendingShipmentDetail = new PendingShipmentDetail();
	                req.RequestedShipment.SpecialServicesRequested.PendingShipmentDetail.Type = PendingShipmentType.EMAIL;

	                req.RequestedShipment.SpecialServicesRequested.PendingShipmentDetail.TypeSpecified = true;

	            }

	            if (s.Returns.PrintedLabel.IsEnabled)
	            {
                    req.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnType = ReturnType.PRINT_RETURN_LABEL;
	            }

                if (s.Returns.ReturnTags.IsEnabled)
                {
                    req.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnType = ReturnType.PRIRAVIK_TAG;
                }

                req.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnTypeSpecified = true;
            }

            if(s.SpecialService.HomeDeliveryOptions.IsEnabled)
            {
                // Each of the three home delivery types maps to the matching premium type.
                SpecialServiceTypes.Add(WebServiceSpecialServiceType.HomeDeliveryPremium.GetWebServiceTranslationValue());
                req.RequestedShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail = new HomeDeliveryPremiumDetail();
                switch (s.SpecialService.HomeDeliveryOptions.DeliveryType)
                {
                    case HomeDeliveryType.Appointment :
                        req.RequestedShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail.HomeDeliveryPremiumType = HomeDeliveryPremiumType.APPOINTMENT;
                        break;
                    case HomeDeliveryType.DateCertain:
                        req.RequestedShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail.HomeDeliveryPremiumType = HomeDeliveryPremiumType.DATE_CERTAIN;
                        break;
                    case HomeDeliveryType.Evening:
                        req.RequestedShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail.HomeDeliveryPremiumType = HomeDeliveryPremiumType.EVENING;
                        break;
                }
                req.RequestedShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail.HomeDeliveryPremiumTypeSpecified = true;
            }

            // OneRate is requested as a special service only for a single named service in carrier
            // packaging. Multi-service requests get it as a variable option in CreateRateRequest,
            // and customer packaging never gets it here.
            if (s.SpecialService.OneRate.IsEnabled && s.Service != ServiceType.AllServices && s.PackageType != PackageTypes.CustomerPackaging)
            {
                SpecialServiceTypes.Add(WebServiceSpecialServiceType.OneRate.GetWebServiceTranslationValue());
            }

            //needed to ship to foreign countries and still get rates (time/transit, rateservice)??
            if (s.Recipient.Country != s.Sender.Country && s.SpecialService.BrokerSelect.IsEnabled)
            {
                // Creating a new CustomsClearanceDetail discards the one built by the
                // international block above, including its commercial invoice, duties payment and
                // commodities. Only what this block sets survives.
                req.RequestedShipment.CustomsClearanceDetail = new CustomsClearanceDetail();
                // A customs value is attached only when the total customs value is positive.
                if (s.International.TotalCustomsValue.Amount > 0)
	            {
	                // why is this needed twice?
                    req.RequestedShipment.CustomsClearanceDetail = new CustomsClearanceDetail();
		            req.RequestedShipment.CustomsClearanceDetail.CustomsValue = new Money();
		            req.RequestedShipment.CustomsClearanceDetail.CustomsValue.Amount = ConvertDataType.GetString(s.International.TotalCustomsValue.Amount);
		            req.RequestedShipment.CustomsClearanceDetail.CustomsValue.Currency = s.International.TotalCustomsValue.Currency.ToString();
	            }
                
                // BrokerID is compared through ToUpper, so "none" in any case skips brokerage.
                // Each of the four recognised IDs sets the matching brokerage type and adds the
                // BrokerSelectOption service type.
                if (s.SpecialService.BrokerSelect.BrokerID.ToUpper() != "NONE")
                {
                    req.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerageSpecified = true;

	                switch (s.SpecialService.BrokerSelect.BrokerID.ToUpper())
	                {
	                    case "BROKER_INCLUSIVE":
	                        req.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage =
	                            ClearanceBrokerageType.BROKER_INCLUSIVE;
	                        SpecialServiceTypes.Add(
	                            WebServiceSpecialServiceType.BrokerSelectOption.GetWebServiceTranslationValue());
	                        break;
	                    case "BROKER_INCLUSIVE_NON_RESIDENT_IMPORTER":
	                        req.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage =
	                            ClearanceBrokerageType.BROKER_INCLUSIVE_NON_RESIDENT_IMPORTER;
	                        SpecialServiceTypes.Add(
	                            WebServiceSpecialServiceType.BrokerSelectOption.GetWebServiceTranslationValue());
	                        break;
	                    case "BROKER_SELECT":
	                        req.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage =
	                            ClearanceBrokerageType.BROKER_SELECT;
	                        SpecialServiceTypes.Add(
	                            WebServiceSpecialServiceType.BrokerSelectOption.GetWebServiceTranslationValue());
	                        break;
	                    case "BROKER_SELECT_NON_RESIDENT_IMPORTER":
	                        req.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage =
	                            ClearanceBrokerageType.BROKER_SELECT_NON_RESIDENT_IMPORTER;
	                        SpecialServiceTypes.Add(
	                            WebServiceSpecialServiceType.BrokerSelectOption.GetWebServiceTranslationValue());
	                        break;
	                }
                }
		        // One broker is always sent when this block runs, and it is given the recipient's
		        // address built in SetDestination.
		        req.RequestedShipment.CustomsClearanceDetail.Brokers = new BrokerDetail[1];
		        req.RequestedShipment.CustomsClearanceDetail.Brokers[0] = new BrokerDetail();
		        req.RequestedShipment.CustomsClearanceDetail.Brokers[0].Broker = new Party();
                req.RequestedShipment.CustomsClearanceDetail.Brokers[0].Broker.Address = new Address();
                req.RequestedShipment.CustomsClearanceDetail.Brokers[0].Broker.Address = req.RequestedShipment.Recipient.Address;  
            }
            
            //freight special services
            if (s.SpecialService.ExpressFreight.InsideDelivery)
	        {
                // These express-freight flags go into the shipment list. For LTL shipments
                // SetFreightSpecialServices later replaces the whole block, so there only the LTL
                // flags count.
                SpecialServiceTypes.Add(WebServiceSpecialServiceType.InsideDelivery.GetWebServiceTranslationValue());
            }
	        if (s.SpecialService.ExpressFreight.InsidePickup)
	        {
                SpecialServiceTypes.Add(WebServiceSpecialServiceType.InsidePickup.GetWebServiceTranslationValue());
            }

            if (s.SpecialService.HoldAtLocation.HALFlag)
            {
                // The hold location takes its postal code from the hold-at-location settings but
                // its city and country from the recipient, and its contact is left empty.
                SpecialServiceTypes.Add(WebServiceSpecialServiceType.HAL.GetWebServiceTranslationValue());

                req.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail = new HoldAtLocationDetail();
                req.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress = new ContactAndAddress();
                req.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Contact = new Contact();
                req.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address = new Address();

                req.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.PostalCode = s.SpecialService.HoldAtLocation.Zip;
                req.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.City = s.Recipient.City;
                req.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress.Address.CountryCode = s.Recipient.Country;
                
                //Setting the HAL Contact information here causes the system to generate an error for NO SIGNATURE REQUIRED Services: PRIRAVIK_2DAY, First_Overnight
            }

          // Written last so that every service type added above is included.
          req.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = SpecialServiceTypes.ToArray();
	    }

        /// <summary>
        /// Removes a fixed set of punctuation characters and trims the ends; letters, digits, inner
        /// spaces and unlisted characters pass through. For example, "Widgets, (blue) #5" becomes
        /// "Widgets blue 5". A null description makes Trim throw, and the catch returns it
        /// unchanged as null.
        /// </summary>
        private string StripSpecialCharacters(string description){
            try
            {
                description = description.Trim();
                description = description.Replace(",", "");
                description = description.Replace("'", "");
                description = description.Replace(";", "");
                description = description.Replace("'", "");
                description = description.Replace("`", "");
                description = description.Replace("~", "");
                description = description.Replace("@", "");
                description = description.Replace("#", "");
                description = description.Replace("$", "");
                description = description.Replace("%", "");
                description = description.Replace("&", "");
                description = description.Replace("*", "");
                description = description.Replace("(", "");
                description = description.Replace(")", "");
                description = description.Replace("-", "");
                description = description.Replace("+", "");
                description = description.Replace("-", "");
                description = description.Replace("/", "");
                description = description.Replace("!", "");
                description = description.Replace("\"", "");
                return description.Trim();
            }
            catch (Exception)
            {
                return description;
            }
        }

        /// <summary>
        /// Builds one RequestedPackageLineItem per Package and accumulates PackageCount,
        /// TotalWeight and TotalInsuredValue on the shipment. Each package gets its own
        /// special-service list.
        /// </summary>
        private void SetPackageLineItems(ref RateRequest req, ref PriraVik.BusinessObjects.Shipping.Shipment s)
        {
            // The sequence number starts at 1 and rises by one per Package, whatever that
            // package's NumberOfPackages is.
            int SequenceNumber = 1;
            req.RequestedShipment.TotalInsuredValue = new Money();
	        req.RequestedShipment.TotalWeight = new Weight();

            List<RequestedPackageLineItem> requestedPackageLI = new List<RequestedPackageLineItem>();
            foreach (PriraVik.BusinessObjects.Shipping.Package package in s.Packages)
            {
                List<string> SpecialServiceTypes = new List<String>();
                RequestedPackageLineItem rp = new RequestedPackageLineItem();
                rp.ItemDescription = package.PackageID;
		        // An empty or null PackageID is sent as "none".
		        if(rp.ItemDescription == null || rp.ItemDescription.Trim() == ""){ rp.ItemDescription = "none"; }
		        rp.GroupPackageCount = package.NumberOfPackages.ToString();
                // PackageCount is kept as a string and summed by parsing it back. It starts null,
                // which Convert.ToInt32 reads as 0, so packages with 2 and 3 pieces give "2" and
                // then "5".
                req.RequestedShipment.PackageCount = (Convert.ToInt32(rp.GroupPackageCount) + Convert.ToInt32(req.RequestedShipment.PackageCount)).ToString();
                rp.SequenceNumber = SequenceNumber.ToString();

                rp.Weight = new Weight();
                rp.Weight.UnitsSpecified = true;
                rp.Weight.ValueSpecified = true;

	            try
	            {
                    // The weight unit comes from the dictionary; an unmapped WeightType is
                    // rethrown with the method name prefixed.
                    rp.Weight.Units = Dictionaries.ShippingWeightTypeToWS[package.WeightType];
                    rp.Weight.Value = Convert.ToDecimal(package.Weight);
	            }
	            catch (KeyNotFoundException ex)
	            {
	                throw new KeyNotFoundException("Invalid Weight Type selected for Rating: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message.ToString());
	            }

                // The total weight adds each package weight times its group count, so 10 lb ×2 and
                // 5 lb ×3 give 35. The units are overwritten for every package, so the total
                // carries the last package's unit.
                req.RequestedShipment.TotalWeight.Value += rp.Weight.Value * Convert.ToInt32(rp.GroupPackageCount);
		        req.RequestedShipment.TotalWeight.ValueSpecified = true;
                req.RequestedShipment.TotalWeight.Units = rp.Weight.Units;
		        req.RequestedShipment.TotalWeight.UnitsSpecified = true;

                rp.InsuredValue = new Money();
		        rp.InsuredValue.Currency = package.SpecialServices.DeclaredValue.Currency.ToString();
		        // The insured value starts at zero in the declared-value currency, and only a
		        // positive declared value replaces it.
		        rp.InsuredValue.Amount = ConvertDataType.GetString(0);

		        if(package.SpecialServices != null && package.SpecialServices.DeclaredValue != null && package.SpecialServices.DeclaredValue.Amount > 0)
		        {
                    rp.InsuredValue.Amount = ConvertDataType.GetString(package.SpecialServices.DeclaredValue.Amount);
                    rp.InsuredValue.Currency = package.SpecialServices.DeclaredValue.Currency.ToString();
                    req.RequestedShipment.TotalInsuredValue.Amount = (package.SpecialServices.DeclaredValue.Amount * Convert.ToInt32(rp.GroupPackageCount)).ToString();
                    req.RequestedShipment.TotalInsuredValue.Currency = package.SpecialServices.DeclaredValue.Currency.ToString();
		        }
		        
                rp.SpecialServicesRequested = new PackageSpecialServicesRequested();
		        
                // Hazmat details are taken from the package's first hazmat item only, however many
                // items it has.
                if (s.SpecialService.HazardousMaterials.IsEnabled && package.SpecialServices.HazardousMaterials.HazmatItems.Count > 0)
		        {
                    rp.SpecialServicesRequested.DangerousGoodsDetail = new DangerousGoodsDetail();
                    SpecialServiceTypes.Add(WebServicePackageSpecialServiceType.DangerousGoods.GetWebServiceTranslationValue());
		            rp.SpecialServicesRequested.DangerousGoodsDetail.Options = new HazardousCommodityOptionType[1];
		            rp.SpecialServicesRequested.DangerousGoodsDetail.Options[0] = HazardousCommodityOptionType.HAZARDOUS_MATERIALS;

		            rp.SpecialServicesRequested.DangerousGoodsDetail.Containers = new DangerousGoodsContainer[1];
		            rp.SpecialServicesRequested.DangerousGoodsDetail.Containers[0] = new DangerousGoodsContainer();
		            rp.SpecialServicesRequested.DangerousGoodsDetail.Containers[0].HazardousCommodities =
		                new HazardousCommodityContent[1];
		            rp.SpecialServicesRequested.DangerousGoodsDetail.Containers[0].HazardousCommodities[0] =
		                new HazardousCommodityContent();
		            rp.SpecialServicesRequested.DangerousGoodsDetail.Containers[0].HazardousCommodities[0].Description =
		                new HazardousCommodityDescription();
		            rp.SpecialServicesRequested.DangerousGoodsDetail.Containers[0].HazardousCommodities[0].Description.Id = 
                        package.SpecialServices.HazardousMaterials.HazmatItems[0].ID;
		            rp.SpecialServicesRequested.DangerousGoodsDetail.Containers[0].HazardousCommodities[0].Description.
		                HazardClass = package.SpecialServices.HazardousMaterials.HazmatItems[0].HazardousClass;
		            rp.SpecialServicesRequested.DangerousGoodsDetail.Containers[0].HazardousCommodities[0].Description.LabelText = 
                        "Test";
		            rp.SpecialServicesRequested.DangerousGoodsDetail.Containers[0].HazardousCommodities[0].Options =
		                new HazardousCommodityOptionDetail();
		            rp.SpecialServicesRequested.DangerousGoodsDetail.Containers[0].HazardousCommodities[0].Options.
		                LabelTextOption = HazardousCommodityLabelTextOptionType.STANDARD;
		            rp.SpecialServicesRequested.DangerousGoodsDetail.Containers[0].HazardousCommodities[0].Options.
		                LabelTextOptionSpecified = true;
		            rp.SpecialServicesRequested.DangerousGoodsDetail.Containers[0].HazardousCommodities[0].Options.
		                CustomerSuppliedLabelText = "Test";
		        }
		      
                // DangerousGoods accessibility: Accessible maps to ACCESSIBLE and any other type
                // to INACCESSIBLE.
                if(s.SpecialService.DangerousGoods.IsEnabled)
		        {
		            rp.SpecialServicesRequested.DangerousGoodsDetail = new DangerousGoodsDetail();
		            SpecialServiceTypes.Add(WebServicePackageSpecialServiceType.DangerousGoods.GetWebServiceTranslationValue());
		            if(s.SpecialService.DangerousGoods.DGType == DangerousGoodsType.Accessible)
		            {
		                rp.SpecialServicesRequested.DangerousGoodsDetail.Accessibility =  DangerousGoodsAccessibilityType.ACCESSIBLE;
		            }
		            else
		            {
		                rp.SpecialServicesRequested.DangerousGoodsDetail.Accessibility = DangerousGoodsAccessibilityType.INACCESSIBLE;
		            }
		     
		            rp.SpecialServicesRequested.DangerousGoodsDetail.AccessibilitySpecified = true;
                }

                // PriorityAlertDetail is created whenever the option is enabled. The service type
                // is added only when either flag is set, and the Plus flag adds the
                // PRIORITY_ALERT_PLUS enhancement.
                if (package.SpecialServices.PriorityAlert != null && package.SpecialServices.PriorityAlert.IsEnabled)
		        {
		            rp.SpecialServicesRequested.PriorityAlertDetail = new PriorityAlertDetail();
                    if (package.SpecialServices.PriorityAlert.PriorityAlertFlag || package.SpecialServices.PriorityAlert.PriorityAlertPlusFlag)
                    {
                        SpecialServiceTypes.Add(WebServicePackageSpecialServiceType.PriorityAlert.GetWebServiceTranslationValue());
                    }
                    if (package.SpecialServices.PriorityAlert.PriorityAlertPlusFlag)
		            {
                        rp.SpecialServicesRequested.PriorityAlertDetail.EnhancementTypes = new PriorityAlertEnhancementType[1];
                        rp.SpecialServicesRequested.PriorityAlertDetail.EnhancementTypes[0] = PriorityAlertEnhancementType.PRIORITY_ALERT_PLUS;
		            }
                }

                // A signature option is sent only when it is enabled and not NONE; Adult,
                // DelWithOut, Direct and Indirect each map to their option type.
                if (package.SpecialServices.SignatureOptions != null && package.SpecialServices.SignatureOptions.IsEnabled && package.SpecialServices.SignatureOptions.SignatureType != SignatureTypes.NONE)
		        {
		            rp.SpecialServicesRequested.SignatureOptionDetail = new SignatureOptionDetail();
                    SpecialServiceTypes.Add(WebServicePackageSpecialServiceType.SignatureOption.GetWebServiceTranslationValue());
                    switch (package.SpecialServices.SignatureOptions.SignatureType)
                    {
		                case SignatureTypes.Adult:
                            rp.SpecialServicesRequested.SignatureOptionDetail.OptionType = SignatureOptionType.ADULT;
                            break;
                        case SignatureTypes.DelWithOut:
                                rp.SpecialServicesRequested.SignatureOptionDetail.OptionType = SignatureOptionType.NO_SIGNATURE_REQUIRED;
                            break;
                        case SignatureTypes.Direct:
                            rp.SpecialServicesRequested.SignatureOptionDetail.OptionType = SignatureOptionType.DIRECT;
                            break;
                        case SignatureTypes.Indirect:
                            rp.SpecialServicesRequested.SignatureOptionDetail.OptionType = SignatureOptionType.INDIRECT;
                            break;
                        case SignatureTypes.NONE:
			                break;
		            }
		            
		            rp.SpecialServicesRequested.SignatureOptionDetail.OptionTypeSpecified = true;
		        }
		      	        
		        // Dry ice is always sent in KG. When the package weight type is LBS, the dry ice
		        // weight is treated as pounds and converted; otherwise it is passed unchanged.
		        if(package.SpecialServices.DryIce != null && package.SpecialServices.DryIce.IsEnabled && package.SpecialServices.DryIce.Weight > 0)
		        {
		            SpecialServiceTypes.Add(WebServicePackageSpecialServiceType.DryIce.GetWebServiceTranslationValue());
		            rp.SpecialServicesRequested.DryIceWeight = new Weight();
		            rp.SpecialServicesRequested.DryIceWeight.Units = WeightUnits.KG;
		            if(package.WeightType == PriraVik.BusinessObjects.Shipping.WeightType.LBS)
		            {
		                rp.SpecialServicesRequested.DryIceWeight.Value = Rating.BusinessObjects.Utilities.Conversions.PoundsToKilograms(Convert.ToDecimal(package.SpecialServices.DryIce.Weight));
		            }
		            else
		            {
		                rp.SpecialServicesRequested.DryIceWeight.Value = Convert.ToDecimal(package.SpecialServices.DryIce.Weight);
		            }
		        }

                // Every package gets a handling detail whose fixed amount starts at zero in the
                // package's transactional declared-value currency. Package-level charges below add
                // onto that zero.
                rp.VariableHandlingChargeDetail = new VariableHandlingChargeDetail();
                rp.VariableHandlingChargeDetail.FixedValue = new Money
                    {
                        Currency = package.SpecialServices.TransactionalDeclaredValueCurrency,
                        Amount = ConvertDataType.GetString(0)
                    };

		        if(package.SpecialServices.HandlingCharges != null && package.SpecialServices.HandlingCharges.IsEnabled)
		        {
                    if (package.SpecialServices.HandlingCharges.ApplicationPoint == HandlingChargeApplicationPoint.Package)
                    {
                        if (package.SpecialServices.HandlingCharges.ChargeType == HandlingChargeTypes.FixedHandlingCharge)
                        {
                            // The amount is stored as a string, so it is parsed back with
                            // InvariantCulture before the charge is added. Starting from "0", a
                            // charge of 5 gives 5.
                            rp.VariableHandlingChargeDetail.FixedValue.Amount = ConvertDataType.GetString(package.SpecialServices.HandlingCharges.Amount +
                                                                               Convert.ToDecimal(rp.VariableHandlingChargeDetail.FixedValue.Amount, System.Globalization.CultureInfo.InvariantCulture));
                            rp.VariableHandlingChargeDetail.RateElementBasis = RateElementBasisType.NET_FREIGHT;
                            rp.VariableHandlingChargeDetail.RateElementBasisSpecified = true;
                            rp.VariableHandlingChargeDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                            rp.VariableHandlingChargeDetail.RateTypeBasisSpecified = true;
                        }
                        if (package.SpecialServices.HandlingCharges.ChargeType == HandlingChargeTypes.VariableHandlingChargeBasedOnPercentageOfNetCharge)
                        {
                            // Percentages add onto PercentValue. Net-charge percentages use
                            // NET_FREIGHT on ACCOUNT rates, while gross-transportation percentages
                            // use BASE_CHARGE on LIST rates.
                            rp.VariableHandlingChargeDetail.PercentValue = package.SpecialServices.HandlingCharges.Amount +
                                                                          rp.VariableHandlingChargeDetail.PercentValue;
                            rp.VariableHandlingChargeDetail.RateElementBasis = RateElementBasisType.NET_FREIGHT;
                            rp.VariableHandlingChargeDetail.PercentValueSpecified = true;
                            rp.VariableHandlingChargeDetail.RateElementBasisSpecified = true;
                            rp.VariableHandlingChargeDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                            rp.VariableHandlingChargeDetail.RateTypeBasisSpecified = true;
                        }

                        if (package.SpecialServices.HandlingCharges.ChargeType == HandlingChargeTypes.VariableHandlingChargeBasedOnPercentageOfGrossTransportationCharge)
                        {
                            rp.VariableHandlingChargeDetail.PercentValue = package.SpecialServices.HandlingCharges.Amount +
                                                                          rp.VariableHandlingChargeDetail.PercentValue;
                            rp.VariableHandlingChargeDetail.RateElementBasis = RateElementBasisType.BASE_CHARGE;
                            rp.VariableHandlingChargeDetail.PercentValueSpecified = true;
                            rp.VariableHandlingChargeDetail.RateElementBasisSpecified = true;
                            rp.VariableHandlingChargeDetail.RateTypeBasis = RateTypeBasisType.LIST;
                            rp.VariableHandlingChargeDetail.RateTypeBasisSpecified = true;
                        }

                    }
                    else //Defaults to application at SHIPMENT level
                    {
                        // Charges from a package applied at the shipment level add onto the
                        // shipment's VariableHandlingChargeDetail. SetShipmentDetails creates that
                        // object only when the shipment's own shipment-level handling charge is
                        // enabled, so this branch relies on it being there. Two packages of 2.50
                        // each added to a shipment amount of 5 give 10.
                        if (package.SpecialServices.HandlingCharges.ChargeType == HandlingChargeTypes.FixedHandlingCharge)
                        {
                            req.RequestedShipment.VariableHandlingChargeDetail.FixedValue.Amount = ConvertDataType.GetString(
                                Convert.ToDecimal(req.RequestedShipment.VariableHandlingChargeDetail.FixedValue.Amount, System.Globalization.CultureInfo.InvariantCulture) +
                                package.SpecialServices.HandlingCharges.Amount);
                        }
                        if (package.SpecialServices.HandlingCharges.ChargeType == HandlingChargeTypes.VariableHandlingChargeBasedOnPercentageOfNetCharge)
                        {
                            req.RequestedShipment.VariableHandlingChargeDetail.PercentValue += package.SpecialServices.HandlingCharges.Amount;
                            req.RequestedShipment.VariableHandlingChargeDetail.PercentValueSpecified = true;
                            req.RequestedShipment.VariableHandlingChargeDetail.RateElementBasis = RateElementBasisType.NET_CHARGE;
                            req.RequestedShipment.VariableHandlingChargeDetail.RateElementBasisSpecified = true;
                            req.RequestedShipment.VariableHandlingChargeDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                            req.RequestedShipment.VariableHandlingChargeDetail.RateTypeBasisSpecified = true;
                        }
                        if (package.SpecialServices.HandlingCharges.ChargeType == HandlingChargeTypes.VariableHandlingChargeBasedOnPercentageOfGrossTransportationCharge)
                        {
                            req.RequestedShipment.VariableHandlingChargeDetail.PercentValue += package.SpecialServices.HandlingCharges.Amount;
                            req.RequestedShipment.VariableHandlingChargeDetail.PercentValueSpecified = true;
                            req.RequestedShipment.VariableHandlingChargeDetail.RateElementBasis = RateElementBasisType.BASE_CHARGE;
                            req.RequestedShipment.VariableHandlingChargeDetail.RateElementBasisSpecified = true;
                            req.RequestedShipment.VariableHandlingChargeDetail.RateTypeBasis = RateTypeBasisType.LIST;
                            req.RequestedShipment.VariableHandlingChargeDetail.RateTypeBasisSpecified = true;
                        }
                    }
		        }

                // ORMD or SQE enabled on any package stops building the request with an exception.
                if (package.SpecialServices.ORMD != null && package.SpecialServices.ORMD.IsEnabled)
		        {
                    throw new Exception("Email ORMD not enabled in shipping engine");
		        }

                if (package.SpecialServices.SQE != null && package.SpecialServices.SQE.IsEnabled)
		        {
                    throw new Exception("Email SQE not enabled in shipping engine");
		        }

                if (package.SpecialServices.NonStandardPackage != null && package.SpecialServices.NonStandardPackage.IsEnabled)
		        {
                    SpecialServiceTypes.Add(WebServicePackageSpecialServiceType.NonStandardContainer.GetWebServiceTranslationValue());                    
		        }

                if (package.SpecialServices.NonMachineable != null && package.SpecialServices.NonMachineable.IsEnabled)
		        {
                    SpecialServiceTypes.Add(WebServicePackageSpecialServiceType.NonStandardContainer.GetWebServiceTranslationValue());                    
		        }

                // Package-level COD has no freight-service exclusion, unlike the shipment-level
                // COD, and uses the same fixed 1500 USD.
                if (s.SpecialService.COD.IsEnabled)
		        {
                    SpecialServiceTypes.Add(WebServicePackageSpecialServiceType.COD.GetWebServiceTranslationValue());
		            rp.SpecialServicesRequested.CodDetail = new CodDetail();
		            rp.SpecialServicesRequested.CodDetail.CollectionType = CodCollectionType.ANY;
		            rp.SpecialServicesRequested.CodDetail.CollectionTypeSpecified = true;
		            rp.SpecialServicesRequested.CodDetail.CodCollectionAmount = new Money();
		            rp.SpecialServicesRequested.CodDetail.CodCollectionAmount.Amount = ConvertDataType.GetString(1500.0M);
		            rp.SpecialServicesRequested.CodDetail.CodCollectionAmount.Currency = "USD";
		        }

                if (s.SpecialService.Alcohol != null && s.SpecialService.Alcohol.IsEnabled)
		        {
                     SpecialServiceTypes.Add(WebServicePackageSpecialServiceType.Alcohol.GetWebServiceTranslationValue());
		        }
		    
		        // Up to three references are sent in the order customer reference, PO number,
		        // invoice number. Blank ones are skipped, so the array may be empty.
		        List<CustomerReference> customerReferences = new List<CustomerReference>();
                if (package.References.CustomerReference != null && package.References.CustomerReference.Trim() != "")
		        {
		            customerReferences.Add(new CustomerReference
		                {
		                    CustomerReferenceType = CustomerReferenceType.CUSTOMER_REFERENCE,
		                    Value = package.References.CustomerReference
		                });
		        }
		        
                if (package.References.PONumber != null && package.References.PONumber.Trim() != "")
		        {
		            customerReferences.Add(new CustomerReference
		                    {
		                        CustomerReferenceType = CustomerReferenceType.P_O_NUMBER,
                                Value = package.References.PONumber
		                    });
		        }
		        
                if (package.References.InvoiceNumber != null && package.References.InvoiceNumber.Trim() != "")
		        {
		            customerReferences.Add(new CustomerReference
		                    {
		                        CustomerReferenceType = CustomerReferenceType.INVOICE_NUMBER,
                                Value = package.References.InvoiceNumber
		                    });
		        }
		
		        rp.CustomerReferences = customerReferences.ToArray();
	        
                //dimensions
                if (s.PackageType == PackageTypes.CustomerPackaging &&  (package.Dimensions.Height + package.Dimensions.Width + package.Dimensions.Length > 0))
                {
                    // Dimensions are sent only for customer packaging and when at least one
                    // dimension is non-zero; for example, 0, 0 and 12 is enough.
                    rp.Dimensions = new Dimensions();
                    rp.Dimensions.Height = package.Dimensions.Height.ToString();
                    rp.Dimensions.Length = package.Dimensions.Length.ToString();
                    rp.Dimensions.Width = package.Dimensions.Width.ToString();
                    switch (package.Dimensions.MeasurementType)
                    {
                        case PriraVik.BusinessObjects.Shipping.DimensionMeasurementType.IN:
                            rp.Dimensions.Units = LinearUnits.IN;
                            break;
                        case PriraVik.BusinessObjects.Shipping.DimensionMeasurementType.CM:
                            rp.Dimensions.Units = LinearUnits.CM;
                            break;
                    }
                    rp.Dimensions.UnitsSpecified = true;
		        }
		        // The per-package service list is written only after all additions for this
		        // package.
		        rp.SpecialServicesRequested.SpecialServiceTypes = SpecialServiceTypes.ToArray();
		        requestedPackageLI.Add(rp);
		        SequenceNumber ++;
            }
	       
            // For a grouped shipment, the totals are replaced by the first package's weight and
            // declared value. WEIGHT, and INSURED_VALUE when the value is positive, are marked as
            // shipment-only fields; a first package of 20 with 100 declared gives TotalWeight 20
            // and TotalInsuredValue 100.
            if (s.GroupID != null && s.GroupID > 0)
	        {
                List<ShipmentOnlyFieldsType> ShipmentOnlyFields = new List<ShipmentOnlyFieldsType>();
                req.RequestedShipment.TotalWeight.Value = Convert.ToDecimal(s.Packages[0].Weight);
                ShipmentOnlyFields.Add(ShipmentOnlyFieldsType.WEIGHT);
		        if (s.Packages[0].SpecialServices.DeclaredValue.Amount > 0)
		        {
                    req.RequestedShipment.TotalInsuredValue.Amount = ConvertDataType.GetString(s.Packages[0].SpecialServices.DeclaredValue.Amount);
                    ShipmentOnlyFields.Add(ShipmentOnlyFieldsType.INSURED_VALUE);
		        }		
                req.RequestedShipment.ShipmentOnlyFields = ShipmentOnlyFields.ToArray();
	        }
	        
            // Assigned after the loop and the group override, so the line items sit alongside the
            // final totals.
            req.RequestedShipment.RequestedPackageLineItems = requestedPackageLI.ToArray();

        }
        

        /// <summary>
        /// Builds FreightShipmentDetail, replaces the shipment payment and sets
        /// RequestedPackageLineItems from the freight lines. It relies on SetShipmentDetails having
        /// created RequestedShipment and its RateRequestTypes array.
        /// </summary>
        private void SetFreightShipmentDetail(ref RateRequest req, ref PriraVik.BusinessObjects.Shipping.Shipment s)
        {
            req.RequestedShipment.FreightShipmentDetail = new FreightShipmentDetail();
            
            // The freight account number is set only for shipper or consignee payors; a
            // third-party payor is sent through AlternateBilling below.
            if (s.LTL.PayorRoleType == FreightPayorRoleType.Shipper || s.LTL.PayorRoleType == FreightPayorRoleType.Consignee)
            {
                req.RequestedShipment.FreightShipmentDetail.PriraVikFreightAccountNumber = s.LTL.BillingAddress.AccountNumber;
            }

	        Payment payment =  new Payment();
            try
            {
                // An unmapped payment type is rethrown as KeyNotFoundException naming this method.
                payment.PaymentType = Dictionaries.ShippingPaymentTypetoWS[s.Payment.PaymentType];
            }
            catch (KeyNotFoundException ex)
            {
                throw new KeyNotFoundException("Invalid ShippingChargesPayment.PaymentType selected for LTL Rating: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message.ToString());
            }
            
	        payment.PaymentTypeSpecified = true;
		    // The payor is the LTL billing account, with the sender's country as its address.
		    payment.Payor = new Payor
		        {
		            ResponsibleParty = new Party
		                {
		                    AccountNumber = s.LTL.BillingAddress.AccountNumber,
		                    Address = new Address {CountryCode = s.Sender.Country}
		                }
		        };
	    
	        req.RequestedShipment.ShippingChargesPayment = payment;
            
	        // The billing address and contact come from the LTL billing address and are shared
	        // with AlternateBilling when a third party pays.
	        Address addr = new Address();
            addr.StreetLines = s.LTL.BillingAddress.AddressLines.ToArray();
	        addr.City = s.LTL.BillingAddress.City;
	        addr.StateOrProvinceCode = s.LTL.BillingAddress.State;
	        addr.PostalCode = s.LTL.BillingAddress.Zip;
	        addr.CountryCode = s.LTL.BillingAddress.Country;
            Contact cont = new Contact();
	        cont.CompanyName = s.LTL.BillingAddress.CompanyName;

            ContactAndAddress caa = new ContactAndAddress
            {
                Address = addr, 
                Contact = cont
            };
            req.RequestedShipment.FreightShipmentDetail.PriraVikFreightBillingContactAndAddress = caa;

            if (s.LTL.PayorRoleType == FreightPayorRoleType.ThirdParty)
            {
                req.RequestedShipment.FreightShipmentDetail.AlternateBilling = new Party();
                req.RequestedShipment.FreightShipmentDetail.AlternateBilling.AccountNumber = s.LTL.BillingAddress.AccountNumber;
                req.RequestedShipment.FreightShipmentDetail.AlternateBilling.Address = addr;
                req.RequestedShipment.FreightShipmentDetail.AlternateBilling.Contact = cont;
                // Third-party billing replaces the LIST rate type set in SetShipmentDetails with
                // NONE.
                req.RequestedShipment.RateRequestTypes[0] = RateRequestType.NONE;
            }

            // A Consignee payor gets the CONSIGNEE role; every other non-third-party payor gets
            // SHIPPER.
            if (s.LTL.PayorRoleType != FreightPayorRoleType.ThirdParty)
	        {
	            FreightShipmentRoleType role = FreightShipmentRoleType.CONSIGNEE;
	            if(s.LTL.PayorRoleType == FreightPayorRoleType.Consignee )
	            {
	                role = FreightShipmentRoleType.CONSIGNEE;
	            }
	            else
	            {
	                role = FreightShipmentRoleType.SHIPPER;
	            }
	            req.RequestedShipment.FreightShipmentDetail.Role = role;
	            req.RequestedShipment.FreightShipmentDetail.RoleSpecified = true;
	        }
	        
            // Prepaid terms map to STANDARD and Collect terms to NON_RECOURSE_SHIPPER_SIGNED; any
            // other terms leave the collect terms unset.
            if (s.LTL.ShipmentTerms == PaymentTypesLTL.Prepaid)
	        {
	            req.RequestedShipment.FreightShipmentDetail.CollectTermsType = FreightCollectTermsType.STANDARD;
	            req.RequestedShipment.FreightShipmentDetail.CollectTermsTypeSpecified = true;
	        }
            if (s.LTL.ShipmentTerms == PaymentTypesLTL.Collect)
            {
                req.RequestedShipment.FreightShipmentDetail.CollectTermsType = FreightCollectTermsType.NON_RECOURSE_SHIPPER_SIGNED;
                req.RequestedShipment.FreightShipmentDetail.CollectTermsTypeSpecified = true;
            }

	        // Positive declared values are summed over all packages; for example, 100, 0 and 250
	        // give 350. The coverage is sent only when that sum is positive, in the first
	        // package's currency.
	        decimal declaredValue = 0;
	        int numberOfPackages = 0;
	        foreach(PriraVik.BusinessObjects.Shipping.Package package in s.Packages)
	        {
                if (package.SpecialServices.DeclaredValue.Amount > 0)
                {
                    declaredValue += package.SpecialServices.DeclaredValue.Amount;
	            }
                numberOfPackages += package.NumberOfPackages;
	        }
	        if(declaredValue > 0)
	        {
	            req.RequestedShipment.FreightShipmentDetail.LiabilityCoverageDetail = new LiabilityCoverageDetail();
	            req.RequestedShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageAmount = new Money();
	            req.RequestedShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageAmount.Amount = ConvertDataType.GetString(declaredValue);
	            req.RequestedShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageAmount.Currency = s.Packages[0].SpecialServices.DeclaredValue.Currency.ToString();
	            req.RequestedShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageType = LiabilityCoverageType.NEW;
	            req.RequestedShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageTypeSpecified = true;
	       }

            // Freight lines are built first, because the package line items are derived from them.
            req.RequestedShipment.FreightShipmentDetail.LineItems = GetFreightShipmentLineItem(s).ToArray();

	        req.RequestedShipment.RequestedPackageLineItems = GetFreightShipmentPackageLineItem(req.RequestedShipment.FreightShipmentDetail.LineItems).ToArray();

        }

        /// <summary>
        /// Produces one package line item per freight line, numbered from 1. Each takes the line's
        /// Weight object and its packaging type.
        /// </summary>
        private List<RequestedPackageLineItem> GetFreightShipmentPackageLineItem(FreightShipmentLineItem[] lineItems)
        {
            List<RequestedPackageLineItem> requestedPackageLineItems = new List<RequestedPackageLineItem>();
            int numberOfPackages = 0;
            foreach(FreightShipmentLineItem lt in lineItems)
            {
                RequestedPackageLineItem requestedPackageLineItem = new RequestedPackageLineItem();
                requestedPackageLineItem.Weight = lt.Weight;
                requestedPackageLineItem.Weight.UnitsSpecified = true;
                requestedPackageLineItem.Weight.ValueSpecified = true;
                requestedPackageLineItem.PhysicalPackaging = lt.Packaging;
                requestedPackageLineItem.PhysicalPackagingSpecified = true;
                for(int i = 0; i < lineItems.Length; i++)
                {
                    requestedPackageLineItem.AssociatedFreightLineItems = new AssociatedFreightLineItemDetail[lineItems.Length];
                    requestedPackageLineItem.AssociatedFreightLineItems[i] = new AssociatedFreightLineItemDetail();
                    requestedPackageLineItem.AssociatedFreightLineItems[i].Id = lt.Id;
                }

                numberOfPackages ++;
                requestedPackageLineItem.SequenceNumber = Convert.ToString(numberOfPackages);
                requestedPackageLineItems.Add(requestedPackageLineItem);
            }

            return requestedPackageLineItems;
        }

        /// <summary>
        /// Produces one FreightShipmentLineItem per LTL line, with an ID taken from Random.Next, so
        /// the IDs differ between calls for the same shipment. Pieces and HandlingUnits both take
        /// NumberOfHandlingUnits.
        /// </summary>
        private List<FreightShipmentLineItem> GetFreightShipmentLineItem(PriraVik.BusinessObjects.Shipping.Shipment s)
        {
            List<FreightShipmentLineItem> lineItems = new List<FreightShipmentLineItem>();
            Random random = new Random();
                
            foreach (PriraVik.BusinessObjects.Shipping.LTLLineItem lines in s.LTL.LineItems)
            {
                FreightShipmentLineItem li = new FreightShipmentLineItem();
                li.Id = random.Next().ToString();
                li.Pieces = lines.NumberOfHandlingUnits.ToString();
                li.HandlingUnits = lines.NumberOfHandlingUnits.ToString();
                try
                {
                    // Freight class and packaging lookups throw KeyNotFoundException naming this
                    // method when the value has no mapping.
                    li.FreightClass = Dictionaries.ShippingLTLFreightClassTypeToWS[lines.NMFCClass];
                    li.FreightClassSpecified = true;
                }
                catch (KeyNotFoundException ex)
                {
                    throw new KeyNotFoundException("Invalid LTL Freight Class selected for Rating: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message.ToString());
                }

                try
                {
                    li.Packaging = Dictionaries.ShippingLTLPackagingTypeToWS[lines.Packaging];
                    li.PackagingSpecified = true;
                }
                catch (KeyNotFoundException ex)
                {
                    throw new KeyNotFoundException("Invalid LTL Packaging Type selected for Rating: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message.ToString());
                }


                try
                {
                    // Line dimensions are sent only when at least one dimension is non-zero; the
                    // measurement unit must be in the dictionary.
                    if ((lines.Dimensions.Height + lines.Dimensions.Width + lines.Dimensions.Length) > 0)
                    {
                        Dimensions lineDimensions = new Dimensions
                        {
                            Length = Convert.ToString(lines.Dimensions.Length),
                            Width = Convert.ToString(lines.Dimensions.Width),
                            Height = Convert.ToString(lines.Dimensions.Height),
                            Units = Dictionaries.ShippingDimensionMeasurementTypeToWS[lines.Dimensions.MeasurementType],
                            UnitsSpecified = true
                        };

                        li.Dimensions = lineDimensions;
                    }
                }
                catch (KeyNotFoundException ex)
                {
                    throw new KeyNotFoundException("Invalid Dimension Measurement Type selected for Rating: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message.ToString());
                }


                try
                {
                    Weight lineWeight = new Weight
                    {
                        Units = Dictionaries.ShippingWeightTypeToWS[lines.WeightType],
                        UnitsSpecified = true,
                        Value = Convert.ToDecimal(lines.Weight),
                        ValueSpecified = true
                    };
                
                    li.Weight = lineWeight;
                    // A line is added only after its weight unit resolves, so a failed lookup adds
                    // nothing before the exception propagates.
                    lineItems.Add(li);
                }
                catch (KeyNotFoundException ex)
                {
                    throw new KeyNotFoundException("Invalid Weight Type selected for Rating: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message.ToString());
                }
            }
            return lineItems;
        }

        /// <summary>
        /// Replaces the special-services object built by SetShipmentDetails. An LTL request
        /// therefore carries only these LTL flags, the shipment's hazmat flag and LTL COD.
        /// </summary>
        private void SetFreightSpecialServices(ref RateRequest req, ref PriraVik.BusinessObjects.Shipping.Shipment s)
        {
            req.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();

            List<string> specialService = new List<string>();
            if (s.LTL.SpecialServices.CallBeforeDelivery)
	        {
                specialService.Add(WebServiceSpecialServiceType.CallBeforeDelivery.GetWebServiceTranslationValue());
            }
	        if (s.LTL.SpecialServices.FreezableProtection)
            {
                specialService.Add(WebServiceSpecialServiceType.FreezableProtection.GetWebServiceTranslationValue());
            }
	        if (s.LTL.SpecialServices.GuaranteedPlus)
	        {
                specialService.Add(WebServiceSpecialServiceType.FreightGuarantee.GetWebServiceTranslationValue());
                // The guarantee detail is sent only for a single service; AllServices gets
                // FREIGHT_GUARANTEE as a variable option in CreateRateRequest.
                if(s.Service != ServiceType.AllServices)
                {
                    req.RequestedShipment.SpecialServicesRequested.FreightGuaranteeDetail = new FreightGuaranteeDetail();
                    req.RequestedShipment.SpecialServicesRequested.FreightGuaranteeDetail.Type = FreightGuaranteeType.GUARANTEED_DATE;
                    req.RequestedShipment.SpecialServicesRequested.FreightGuaranteeDetail.Type = FreightGuaranteeType.GUARANTEED_MORNING;
                    req.RequestedShipment.SpecialServicesRequested.FreightGuaranteeDetail.TypeSpecified = true;
                }
	        }
            if (s.LTL.SpecialServices.InsideDelivery)
            {
                specialService.Add(WebServiceSpecialServiceType.InsideDelivery.GetWebServiceTranslationValue());
            }
            if (s.LTL.SpecialServices.InsidePickup)
            {
                specialService.Add(WebServiceSpecialServiceType.InsidePickup.GetWebServiceTranslationValue());
            }
            if (s.LTL.SpecialServices.LiftgateAtPickup)
            {
                specialService.Add(WebServiceSpecialServiceType.LiftgateAtPickup.GetWebServiceTranslationValue());
            }
            if (s.LTL.SpecialServices.LiftgateAtDelivery)
            {
                specialService.Add(WebServiceSpecialServiceType.LiftgateAtDelivery.GetWebServiceTranslationValue());
            }
            if (s.LTL.SpecialServices.LimitedAccessPickup)
            {
                specialService.Add(WebServiceSpecialServiceType.LimitedAccessPickup.GetWebServiceTranslationValue());
            }
            if (s.LTL.SpecialServices.LimitedAccessDelivery)
            {
                specialService.Add(WebServiceSpecialServiceType.LimitedAccessDelivery.GetWebServiceTranslationValue());
            }
            if (s.LTL.SpecialServices.OversizeExtremeLength)
            {
                specialService.Add(WebServiceSpecialServiceType.ExtremeLength.GetWebServiceTranslationValue());
            }
            if (s.LTL.SpecialServices.OverLength)
            {
                specialService.Add(WebServiceSpecialServiceType.OverLength.GetWebServiceTranslationValue());
            }
            // Dangerous goods on a freight request follow the shipment's hazardous-materials flag,
            // not an LTL flag.
            if (s.SpecialService.HazardousMaterials.IsEnabled)
	        {
                specialService.Add(WebServiceSpecialServiceType.DangerousGoods.GetWebServiceTranslationValue());
            }
            // LTL COD uses the amount configured on the LTL settings and is always sent in USD.
            if (s.LTL.SpecialServices.COD.IsEnabled)
            {
                specialService.Add(WebServiceSpecialServiceType.COD.GetWebServiceTranslationValue());
                req.RequestedShipment.SpecialServicesRequested.CodDetail = new CodDetail();
                req.RequestedShipment.SpecialServicesRequested.CodDetail.CollectionType = CodCollectionType.ANY;
                req.RequestedShipment.SpecialServicesRequested.CodDetail.CollectionTypeSpecified = true;
                req.RequestedShipment.SpecialServicesRequested.CodDetail.CodCollectionAmount = new Money();
	            req.RequestedShipment.SpecialServicesRequested.CodDetail.CodCollectionAmount.Amount =
	                ConvertDataType.GetString(s.LTL.SpecialServices.COD.Amount);
                req.RequestedShipment.SpecialServicesRequested.CodDetail.CodCollectionAmount.Currency = "USD";
            }
            if (s.LTL.SpecialServices.DoNotStackPallets)
            {
                specialService.Add(WebServiceSpecialServiceType.DoNotStackPallets.GetWebServiceTranslationValue());
	        }

            // Written last so every LTL service type added above is included; with no flags set it
            // is an empty array.
            req.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = specialService.ToArray();
        }

    }
}
