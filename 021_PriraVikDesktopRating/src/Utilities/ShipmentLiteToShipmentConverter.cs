/*
 * Builds a full Shipment for rating from a ShipmentLite, copying and reshaping fields section by
 * section. The public entry point creates one Shipment and passes it to each private converter in
 * a fixed order: shipment-level fields, recipient, sender, each package with its package-level
 * services, shipment-level services, and then LTL freight only when LTL line items exist. Later
 * steps can overwrite what earlier ones wrote, so the call order decides some final values.
 * Several converters also write flags back into the input object.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Rating.BusinessObjects.Models;
using System;
using System.Linq;
using DangerousGoodsType = PriraVik.Rating.BusinessObjects.Enums.DangerousGoodsType;


namespace PriraVik.Desktop.Rating.Utilities
{
	public class ShipmentLiteToShipmentConverter
	{
		/// <summary>
		/// Builds one Shipment and fills it through the private converters in this order. The
		/// result holds one Package per input package, in input order. Lite, its Packages,
		/// LTLFreight and LTLLineItems are read without null checks.
		/// </summary>
		public Shipment ConvertShipmentLiteToShipment(ShipmentLite lite, bool isFSMSRate)
		{
			Shipment newShipment = new Shipment();

			// ConvertShipment runs before ConvertLTL, so a third-party LTL payor later replaces
			// the payment type copied here.
			ConvertShipment(ref newShipment, lite, isFSMSRate);
			ConvertRecipient(ref newShipment, lite.Recipient);
			ConvertSender(ref newShipment, lite.Sender);

			for (int i = 0; i < lite.Packages.Count; i++)
			{
				ConvertPackage(ref newShipment, lite, i);
			}

			ConvertShipmentSpecialServices(ref newShipment, lite.ShipmentSpecialServices);

			// LTL data is copied only when at least one LTL line item exists. Billing addresses
			// and LTL services are otherwise left as the new Shipment has them.
			if (lite.LTLFreight.LTLLineItems.Count > 0) { ConvertLTL(ref newShipment, lite); }



			return newShipment;
		}

		/// <summary>
		/// Copies LTL billing data, payor role, terms, LTL services and line items. The line items
		/// are added as the same objects found in the input list.
		/// </summary>
		private void ConvertLTL(ref Shipment s, ShipmentLite lite)
		{
			ConvertLTLBillingAddress(ref s, lite.LTLFreight.BillingAddress);
			ConvertLTLAlternateBillingAddress(ref s, lite.LTLFreight.AlternateBillingAddress);

			s.LTL.PayorRoleType = lite.LTLFreight.LTLFreightPayorRoleType;
			// A third-party payor forces the REG_LTL payment type, overriding the value
			// ConvertShipment copied from lite.PaymentType.
			if (s.LTL.PayorRoleType == FreightPayorRoleType.ThirdParty)
			{
				s.Payment.PaymentType = PaymentTypes.REG_LTL;
			}
			s.LTL.ShipmentTerms = lite.LTLFreight.LTLPaymentType;

			ConvertLTLSpecialServices(ref s, lite.LTLFreight.SpecialServices);

			foreach (var item in lite.LTLFreight.LTLLineItems)
			{
				s.LTL.LineItems.Add(item);
			}

		}

		/// <summary>
		/// The main billing address is read without a null check, unlike the alternate address
		/// below.
		/// </summary>
		private void ConvertLTLBillingAddress(ref Shipment s, LTLBillingAddressLite address)
		{
			s.LTL.BillingAddress.AccountNumber = address.AccountNumber;
			s.LTL.BillingAddress.CompanyName = address.CompanyName;
			s.LTL.BillingAddress.Address1 = address.Address1;
			s.LTL.BillingAddress.City = address.City;
			s.LTL.BillingAddress.State = address.State;
			s.LTL.BillingAddress.Zip = address.Zip;
			s.LTL.BillingAddress.Country = address.Country;
		}

		/// <summary>
		/// A null alternate address leaves the Shipment's alternate billing address untouched.
		/// </summary>
		private void ConvertLTLAlternateBillingAddress(ref Shipment s, LTLAlternateBillingAddressLite address)
		{
			if (address != null)
			{
				s.LTL.AlternateBillingAddress.AccountNumber = address.AccountNumber;
				s.LTL.AlternateBillingAddress.CompanyName = address.CompanyName;
				s.LTL.AlternateBillingAddress.Address1 = address.Address1;
				s.LTL.AlternateBillingAddress.City = address.City;
				s.LTL.AlternateBillingAddress.State = address.State;
				s.LTL.AlternateBillingAddress.Zip = address.Zip;
				s.LTL.AlternateBillingAddress.Country = address.Country;
			}
		}

		/// <summary>
		/// Each LTL service can only be switched on here, never off. COD is enabled only for a
		/// positive amount, so an amount of 0 or less leaves COD as it was.
		/// </summary>
		private void ConvertLTLSpecialServices(ref Shipment s, LTLSpecialServicesLite special)
		{
			if (special.CODAmount > 0)
			{
				s.LTL.SpecialServices.COD.IsEnabled = true;
				s.LTL.SpecialServices.COD.Amount = special.CODAmount;
			}
			if (special.CallBeforeDelivery) { s.LTL.SpecialServices.CallBeforeDelivery = true; }
			if (special.EmailAlerts) { s.LTL.SpecialServices.EmailAlerts.IsEnabled = true; }
			if (special.FreezableProtection) { s.LTL.SpecialServices.FreezableProtection = true; }
			if (special.GuaranteedPlus) { s.LTL.SpecialServices.GuaranteedPlus = true; }
			if (special.InsideDelivery) { s.LTL.SpecialServices.InsideDelivery = true; }
			if (special.InsidePickup) { s.LTL.SpecialServices.InsidePickup = true; }
			if (special.LiftgateAtDelivery) { s.LTL.SpecialServices.LiftgateAtDelivery = true; }
			if (special.LiftgateAtPickup) { s.LTL.SpecialServices.LiftgateAtPickup = true; }
			if (special.LiftGateRequired) { s.LTL.SpecialServices.LiftGateRequired = true; }
			if (special.LimitedAccessDelivery) { s.LTL.SpecialServices.LimitedAccessDelivery = true; }
			if (special.LimitedAccessPickup) { s.LTL.SpecialServices.LimitedAccessPickup = true; }
			if (special.OversizeExtremeLength) { s.LTL.SpecialServices.OversizeExtremeLength = true; }
			if (special.OverLength) { s.LTL.SpecialServices.OverLength = true; }
		}


		/// <summary>
		/// Copies service, packaging, payment, drop-off, ship date, customs value and commodities.
		/// SmartPost fields are filled only when a hub ID is present and the service is
		/// SmartPost-like.
		/// </summary>
		private void ConvertShipment(ref Shipment s, ShipmentLite lite, bool isFSMSRate)
		{
			//Service
			s.Service = lite.ServiceType;

			s.PackageType = lite.PackageType;
			s.AdmissibilityPackageType = lite.AdmissibilityPackageType;
			s.GroupID = lite.GroupID;

			// OneRate is set only when both sender and recipient country are US. Any other pair
			// leaves it at the Shipment's default.
			if (lite.Sender.Country == "US" && lite.Recipient.Country == "US")
				s.SpecialService.OneRate.IsEnabled = lite.IsOneRateEnabled;

			//Sender
			s.Sender.AccountNumber = lite.Sender.AccountNumber;

			//SmartPost
			s.Sender.USPSMailerID = lite.Sender.USPSMailerID;
			// A blank or whitespace hub ID skips all SmartPost handling.
			if (!string.IsNullOrWhiteSpace(lite.SmartPost.HubID))
			{
				// Either the raw service value is 999 or the enum name contains SmartPost.
				if ((Int32)lite.ServiceType == 999 || lite.ServiceType.ToString().Contains("SmartPost"))
				{

					//For FSMS Smart Post, need to convert back to FSMS compatible service type
					if (isFSMSRate)
					{
						SmartPostServiceTypes servType = default(SmartPostServiceTypes);
						if (lite.Packages != null && lite.Packages.Count > 0)
						{
							// The service type is derived from the weight of the first input
							// package. If the input has no packages, servType stays at the enum
							// default.
							servType = ConvertSmartPostServiceToFSMS(lite.ServiceType, lite.Packages[0].Weight);
						}


						s.SmartPost.IsEnabled = true;
						s.SmartPost.ServiceType = servType;

						// For FSMS SmartPost rating, the recipient company name and first address
						// line are given fixed text.
						s.Recipient.CompanyName = "Company";
						s.Recipient.Address1 = "Address Line 1";
					}

					s.SmartPost.SmartPostCustomerID = lite.Sender.USPSMailerID;
					s.SmartPost.EndorsementType = lite.SmartPost.EndorsementType;
					// Only the text before the first dash is kept, trimmed. For example "ABC -
					// North" becomes "ABC".
					if (lite.SmartPost.HubID.Contains("-"))
					{
						s.SmartPost.HubID = lite.SmartPost.HubID.Split(Convert.ToChar("-"))[0].Trim();
					}
					else
					{
						s.SmartPost.HubID = lite.SmartPost.HubID;
					}

					//Hardcode to Parcel Select Lightweight for quote purpose 
					if ((Int32)lite.ServiceType == 999)
					{
						s.SmartPost.ServiceType = SmartPostServiceTypes.PARCEL_SELECT_LIGHTWEIGHT;
					}
					else
					{
						// Enum.Parse throws ArgumentException when the service type's name has no
						// matching SmartPostServiceTypes member.
						s.SmartPost.ServiceType = (SmartPostServiceTypes)Enum.Parse(typeof(SmartPostServiceTypes), lite.ServiceType.ToString());
					}
				}
			}

			//Payment
			s.Payment.PaymentType = lite.PaymentType;

			//drop off type
			s.DropOffType = lite.DropOffType;

			//Shipment ship
			s.ShipDate = lite.ShipDate;


			// The currency is always copied, but the amount only when the condition below holds.
			s.International.TotalCustomsValue.Currency = lite.CustomsValueCurrency;
			// The amount is copied for cross-border shipments with a positive value, or for
			// same-country shipments outside US and CA at any value. For example US to CA with
			// value 0 skips it, while DE to DE copies it even at 0.
			if ((lite.Sender.Country != lite.Recipient.Country && lite.CustomsValue > 0) || (lite.Sender.Country == lite.Recipient.Country && lite.Sender.Country != "US" && lite.Sender.Country != "CA"))
			{
				s.International.TotalCustomsValue.Amount = lite.CustomsValue;
				s.International.TotalCustomsValue.Currency = lite.CustomsValueCurrency;
			}

			//Unique batch id to denote this is a bulk export shipment
			s.BatchGUID = lite.UniqueBatchID;

			//International Contents
			foreach (Commodity item in lite.CommodityList)
			{
				// Each commodity is added as a clone, so later edits to the input list do not
				// reach the Shipment.
				s.International.Commodities.Add(item.CloneObject());
			}

			//Documents
			if ((Int32)lite.CommodityType == 0) { s.International.Commodities = new Commodities(); }
			s.International.DocumentOrCommodity = lite.CommodityType;
		}



		/// <summary>
		/// Maps a service type to a SmartPost type, then adjusts it by weight around the 1.0
		/// threshold. Lightweight becomes Parcel Select at 1.0 or more, and Parcel Select becomes
		/// Lightweight below 1.0. For example OneDayFreight at 2.5 gives SmartPostParcelSelect, and
		/// an unlisted service at 0.4 gives PARCEL_SELECT_LIGHTWEIGHT. Ground always gives
		/// FIRST_CLASS, whatever the weight.
		/// </summary>
		private SmartPostServiceTypes ConvertSmartPostServiceToFSMS(BusinessObjects.Shipping.ServiceType serviceType, double wgt)
		{
			SmartPostServiceTypes servType = SmartPostServiceTypes.SmartPostBoundPrintedMatter;


			switch (serviceType)
			{
				case ServiceType.OneDayFreight:
					servType = SmartPostServiceTypes.PARCEL_SELECT_LIGHTWEIGHT;
					break;
				case ServiceType.TwoDayFreight:
					servType = SmartPostServiceTypes.SmartPostMedia;
					break;
				case ServiceType.ThreeDayFreight:
					servType = SmartPostServiceTypes.SmartPostBoundPrintedMatter;
					break;
				case ServiceType.ExpressSaver:
					servType = SmartPostServiceTypes.SmartPostParcelSelect;
					break;
				case ServiceType.Ground:
					servType = SmartPostServiceTypes.FIRST_CLASS;
					break;
				case (ServiceType)999:
					servType = SmartPostServiceTypes.SmartPostParcelSelect;
					break;
				default:
					servType = SmartPostServiceTypes.SmartPostParcelSelect;
					break;
			}

			// Only the two Parcel Select types are weight-adjusted. Media, Bound Printed Matter
			// and First Class pass through unchanged.
			if (servType == SmartPostServiceTypes.PARCEL_SELECT_LIGHTWEIGHT && wgt >= 1.0)
			{
				servType = SmartPostServiceTypes.SmartPostParcelSelect;
			}
			else if (servType == SmartPostServiceTypes.SmartPostParcelSelect && wgt < 1.0)
			{
				servType = SmartPostServiceTypes.PARCEL_SELECT_LIGHTWEIGHT;
			}

			return servType;
		}

		/// <summary>
		/// Turns on each shipment-level service whose flag is set in the input. No service is
		/// turned off here.
		/// </summary>
		private void ConvertShipmentSpecialServices(ref Shipment s, ShipmentLevelSpecialServicesLite special)
		{
			//Alcohol
			if (special.Alcohol)
			{
				s.SpecialService.Alcohol.IsEnabled = true;
			}

			//COD
			if (special.COD)
			{
				s.SpecialService.COD.IsEnabled = true;
				// A COD amount of exactly zero is replaced by 1500. That value is also written
				// back into the input's CODAmount.
				if (special.CODAmount == 0.0m)
				{
					special.CODAmount = 1500m;
					s.SpecialService.COD.Amount = special.CODAmount;
				}
				else
				{
					s.SpecialService.COD.Amount = special.CODAmount;
				}
			}

			//Home Delivery
			if (special.HomeDeliveryOptions != HomeDeliveryType.None)
			{
				s.SpecialService.HomeDeliveryOptions.IsEnabled = true;

				// A HomeDeliveryType not listed here enables home delivery but leaves DeliveryType
				// unchanged.
				switch (special.HomeDeliveryOptions)
				{
					case HomeDeliveryType.Appointment: s.SpecialService.HomeDeliveryOptions.DeliveryType = HomeDeliveryType.Appointment; break;
					case HomeDeliveryType.Evening: s.SpecialService.HomeDeliveryOptions.DeliveryType = HomeDeliveryType.Evening; break;
					case HomeDeliveryType.DateCertain: s.SpecialService.HomeDeliveryOptions.DeliveryType = HomeDeliveryType.DateCertain; break;
				}
			}

			//Returns
			if (special.Returns != ReturnType.None)
			{
				s.SpecialService.Returns.IsEnabled = true;

				// The return label kind is set on s.Returns, while the enabled flag is on
				// s.SpecialService.Returns.
				switch (special.Returns)
				{
					case ReturnType.EmailLabel: s.Returns.EmailLabels.IsEnabled = true; break;
					case ReturnType.Print: s.Returns.PrintedLabel.IsEnabled = true; break;
					case ReturnType.ReturnTag: s.Returns.ReturnTags.IsEnabled = true; break;
				}
			}

			//Saturday Delivery
			if (special.SaturdayDelivery)
			{
				s.SpecialService.SaturdayDelivery.IsEnabled = true;
			}

			// Broker Select.
			if (special.BrokerSelect)
			{
				s.SpecialService.BrokerSelect.IsEnabled = true;
				// The broker ID is the enum member name of the brokerage type, as a string.
				s.SpecialService.BrokerSelect.BrokerID = special.BrokerClearanceBrokerageType.ToString();
			}

			// Express Freight.
			if (special.InsideDelivery)
				s.SpecialService.ExpressFreight.InsideDelivery = true;
			if (special.InsidePickup)
				s.SpecialService.ExpressFreight.InsidePickup = true;

			// Hold At Location.
			if (special.HoldAtLocation.HALFlag)
			{
				s.SpecialService.HoldAtLocation.Zip = special.HoldAtLocation.Zip;
				s.SpecialService.HoldAtLocation.IsEnabled = special.HoldAtLocation.IsEnabled;
			}
		}

		/// <summary>
		/// City, state, zip and country are copied as given, with a country-dependent city
		/// override.
		/// </summary>
		private void ConvertSender(ref Shipment s, SenderLite sender)
		{
			s.Sender.City = sender.City;
			s.Sender.State = sender.State;
			s.Sender.Zip = sender.Zip;
			s.Sender.Country = sender.Country;

			// Outside US, CA, MX and BR, a non-blank CityName replaces City.
			if (sender.Country != "US" && sender.Country != "CA" && sender.Country != "MX" && sender.Country != "BR" && !string.IsNullOrWhiteSpace(sender.CityName))
			{
				s.Sender.City = sender.CityName;
			}
		}

		/// <summary>
		/// Mirrors ConvertSender and also copies the residential flag.
		/// </summary>
		private void ConvertRecipient(ref Shipment s, RecipientLite recipient)
		{
			s.Recipient.City = recipient.City;
			s.Recipient.State = recipient.State;
			s.Recipient.Zip = recipient.Zip;
			s.Recipient.Country = recipient.Country;
			s.Recipient.Residential = recipient.IsResidential;

			if (recipient.Country != "US" && recipient.Country != "CA" && recipient.Country != "MX" && recipient.Country != "BR" && !string.IsNullOrWhiteSpace(recipient.CityName))
			{
				s.Recipient.City = recipient.CityName;
			}
		}

		/// <summary>
		/// Index i picks the input package. The new package gets its services before it is
		/// appended, so Packages keeps input order.
		/// </summary>
		private void ConvertPackage(ref Shipment s, ShipmentLite shipment, int i)
		{
			Package newPackage = new Package();

			newPackage.NumberOfPackages = shipment.Packages[i].NumberOfPackages;
			newPackage.Weight = shipment.Packages[i].Weight;
			newPackage.WeightType = shipment.Packages[i].WeightType;
			newPackage.Dimensions = shipment.Packages[i].Dimensions;

			ConvertPackageSpecialServices(ref s, ref newPackage, shipment, i);

			s.Packages.Add(newPackage);

		}

		/// <summary>
		/// Shipment-level priority alert and signature settings are applied to every package.
		/// Declared value, dry ice, packaging and dangerous goods come from package i.
		/// </summary>
		private void ConvertPackageSpecialServices(ref Shipment s, ref Package p, ShipmentLite shipment, int i)
		{
			// Priority Alert
			if (shipment.ShipmentSpecialServices.PriorityAlert = (shipment.ShipmentSpecialServices.PAType != PriorityAlertType.None))
			{
				p.SpecialServices.PriorityAlert.IsEnabled = true;

				switch (shipment.ShipmentSpecialServices.PAType)
				{
					case PriorityAlertType.PriorityAlert:
						p.SpecialServices.PriorityAlert.PriorityAlertFlag = true;
						p.SpecialServices.PriorityAlert.PriorityAlertPlusFlag = false;
						break;
					case PriorityAlertType.PriorityAlertPlus:
						p.SpecialServices.PriorityAlert.PriorityAlertPlusFlag = true;
						p.SpecialServices.PriorityAlert.PriorityAlertFlag = false;
						break;
					default:
						p.SpecialServices.PriorityAlert.PriorityAlertFlag = false;
						p.SpecialServices.PriorityAlert.PriorityAlertPlusFlag = false;
						break;
				}
			}

			// Signature Options
			if (shipment.ShipmentSpecialServices.SignatureOptions != SignatureTypes.NONE)
			{
				p.SpecialServices.SignatureOptions.IsEnabled = true;
				p.SpecialServices.SignatureOptions.SignatureType = shipment.ShipmentSpecialServices.SignatureOptions;
			}


			// Declared Value
			if (shipment.Packages[i].SpecialServices.DeclaredValueAmount >= 0)
			{
				p.SpecialServices.DeclaredValue.Amount = shipment.Packages[i].SpecialServices.DeclaredValueAmount;
				p.SpecialServices.DeclaredValue.Currency = shipment.DeclaredValueCurrency;
			}

			// Dry Ice
			if (shipment.Packages[i].SpecialServices.IsDryIce)
			{
				p.SpecialServices.DryIce.IsEnabled = true;
				// Dry ice is recorded with a fixed weight of 1.0, regardless of package weight.
				p.SpecialServices.DryIce.Weight = 1.0D;
			}

			// Package Level Non-Standard Packaging
			if (shipment.Packages[i].SpecialServices.IsNonStandardPackaging)
			{
				p.SpecialServices.NonStandardPackage.IsEnabled = true;
			}

			// Battery types set shipment-level dangerous goods, so the last package with a battery
			// type decides DGType. The general type enables shipment hazmat and adds one item to
			// this package only.
			if (shipment.Packages[i].SpecialServices.DangerousGoodsType != DangerousGoodsType.None)
			{
				switch (shipment.Packages[i].SpecialServices.DangerousGoodsType)
				{
					case DangerousGoodsType.BATTERIES_ACCESSIBLE:
						s.SpecialService.DangerousGoods.DGType = BusinessObjects.Shipping.DangerousGoodsType.Accessible;
						s.SpecialService.DangerousGoods.IsEnabled = true;
						break;
					case DangerousGoodsType.BATTERIES_CONTAINED:
						s.SpecialService.DangerousGoods.DGType = BusinessObjects.Shipping.DangerousGoodsType.Inaccessible;
						s.SpecialService.DangerousGoods.IsEnabled = true;
						break;
					case DangerousGoodsType.DANGEROUSGOODSTYPE:
						s.SpecialService.HazardousMaterials.IsEnabled = true;
						BusinessObjects.HazardousItem item = new BusinessObjects.HazardousItem();
						item.HazardousClass = "Test";
						item.ID = "Test";
						p.SpecialServices.HazardousMaterials.HazmatItems.Add(item);
						break;
					default:
						break;
				}
			}



		}
	}
}
