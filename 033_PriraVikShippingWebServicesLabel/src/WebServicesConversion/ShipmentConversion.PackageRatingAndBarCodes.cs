/*
 * Converts the rating, barcode and package-document parts of a ship service reply into the
 * business-object package and shipment replies. PopulatePackageRating copies each package
 * surcharge amount into a matching field of the package reply's net charge. PopulateShipmentRating
 * builds a new Charges object from the shipment rate details, using the two Parse helpers for
 * surcharge and discount lists, and files each built charge as net, one-rate, multi-weight or list
 * according to its rate type. The barcode methods copy string barcodes into the reply's barcode
 * fields by type. PopulatePackageDocuments saves, returns, may print and may copy any OP_900
 * document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Shipping.WebServices.Labels.WebShip;
using Surcharge = PriraVik.Shipping.WebServices.Labels.WebShip.Surcharge;
// The business objects' reply, not the ship service's reply of the same name.
using ShipmentReply = PriraVik.BusinessObjects.Shipping.ShipmentReply;



namespace PriraVik.Shipping.WebServices.Labels.WebServicesConversion
{
	public partial class ShipmentConversion
	{


		#region Package Rating

		/// <summary>
		/// Fills the surcharge fields of packageReply.Charges.NetCharge in place from the package
		/// rating. Each surcharge is assigned, not added, so the value left in a field is the last
		/// one seen for that type across all rate details.
		/// </summary>
		private static void PopulatePackageRating(CompletedPackageDetail packageDetail,
													ref PackageReply packageReply)
		{
			// With no package rating the reply keeps whatever charge values it already had.
			if (packageDetail.PackageRating != null)
			{

                // Every rate detail writes into the same reply fields, so a later detail
                // overwrites an earlier one. For example, two details that both carry a FUEL
                // surcharge leave only the second amount in Surcharge_Fuel.
                foreach (PackageRateDetail rateDetail in packageDetail.PackageRating.PackageRateDetails)
				{
                    //Get all of the surcharges in the shipping document
                    if (rateDetail.Surcharges != null)
                    {
                        foreach (Surcharge surcharge in rateDetail.Surcharges)
                        {
                            // SurchargeTypeSpecified is the serializer flag that says whether
                            // SurchargeType was present in the reply. Without it, SurchargeType
                            // holds only its default enum value and cannot be trusted for the
                            // switch.
                            if (surcharge.SurchargeTypeSpecified)
                            {
                                // Several surcharge types share one reply field.
                                // APPOINTMENT_DELIVERY and HOME_DELIVERY_APPOINTMENT both write
                                // Surcharge_AppointmentDelivery, so whichever comes later wins.
                                switch (surcharge.SurchargeType)
                                {
                                    case SurchargeType.ADDITIONAL_HANDLING:
                                        packageReply.Charges.NetCharge.CustomerHandlingCharge = surcharge.Amount.Amount;
                                        break;

									case SurchargeType.ANCILLARY_FEE:
										packageReply.Charges.NetCharge.Surcharge_ANCILLARY_FEE = surcharge.Amount.Amount;
										break;

									case SurchargeType.APPOINTMENT_DELIVERY:
										packageReply.Charges.NetCharge.Surcharge_AppointmentDelivery = surcharge.Amount.Amount;
										break;

									case SurchargeType.BROKER_SELECT_OPTION:
										packageReply.Charges.NetCharge.Surcharge_BROKER_SELECT_OPTION = surcharge.Amount.Amount;
										break;

									case SurchargeType.CANADIAN_DESTINATION:
										packageReply.Charges.NetCharge.Surcharge_CANADIAN_DESTINATION = surcharge.Amount.Amount;
										break;

                                    case SurchargeType.COD:
                                        packageReply.Charges.NetCharge.Surcharge_COD = surcharge.Amount.Amount;
                                        break;

									case SurchargeType.CUT_FLOWERS:
										packageReply.Charges.NetCharge.Surcharge_CUT_FLOWERS = surcharge.Amount.Amount;
										break;

                                    case SurchargeType.DANGEROUS_GOODS:
                                        packageReply.Charges.NetCharge.Surcharge_DangerousGoods = surcharge.Amount.Amount;
                                        break;

									case SurchargeType.DELIVERY_AREA:
										packageReply.Charges.NetCharge.Surcharge_DeliveryArea = surcharge.Amount.Amount;
										break;

									case SurchargeType.DELIVERY_CONFIRMATION:
										packageReply.Charges.NetCharge.Surcharge_DeliveryConfirmation = surcharge.Amount.Amount;
										break;
									
									// Types with an empty case have no field in the reply, and
									// their amounts are dropped.
									case SurchargeType.DELIVERY_ON_INVOICE_ACCEPTANCE:
										//Nothing
										break;

									case SurchargeType.DOCUMENTATION_FEE:
										packageReply.Charges.NetCharge.Surcharge_DOCUMENTATION_FEE = surcharge.Amount.Amount;
										break;

                                    case SurchargeType.DRY_ICE:
                                        packageReply.Charges.NetCharge.Surcharge_DryIce = surcharge.Amount.Amount;
                                        break;

									case SurchargeType.EMAIL_LABEL:
										packageReply.Charges.NetCharge.Surcharge_EMAIL_LABEL = surcharge.Amount.Amount;
										break;

									case SurchargeType.EUROPE_FIRST:
										packageReply.Charges.NetCharge.Surcharge_EUROPE_FIRST = surcharge.Amount.Amount;
										break;

                                    case SurchargeType.EXCESS_VALUE:
                                        packageReply.Charges.NetCharge.Surcharge_ExcessValue = surcharge.Amount.Amount;
                                        break;

									case SurchargeType.EXHIBITION:
										packageReply.Charges.NetCharge.Surcharge_EXHIBITION = surcharge.Amount.Amount;
										break;

                                    case SurchargeType.EXPORT:
                                        packageReply.Charges.NetCharge.Surcharge_EXPORT = surcharge.Amount.Amount;
                                        break;

									case SurchargeType.EXTRA_SURFACE_HANDLING_CHARGE:
										//Nothing
										break;

                                    case SurchargeType.EXTREME_LENGTH:
                                        //Nothing
                                        break;

                                    case SurchargeType.PRIRAVIK_INTRACOUNTRY_FEES:
                                        //Nothing
                                        break;

                                    case SurchargeType.PRIRAVIK_TAG:
                                        packageReply.Charges.NetCharge.Surcharge_PRIRAVIK_TAG = surcharge.Amount.Amount;
                                        break;

									case SurchargeType.FICE:
										packageReply.Charges.NetCharge.Surcharge_FICE = surcharge.Amount.Amount;
										break; 
									
									case SurchargeType.FLATBED:
										packageReply.Charges.NetCharge.Surcharge_FLATBED = surcharge.Amount.Amount;
										break;

									case SurchargeType.FREIGHT_GUARANTEE:
										packageReply.Charges.NetCharge.Surcharge_FREIGHT_GUARANTEE = surcharge.Amount.Amount;
										break;

									case SurchargeType.FREIGHT_ON_VALUE:
										packageReply.Charges.NetCharge.Surcharge_FREIGHT_ON_VALUE = surcharge.Amount.Amount;
										break;

                                    case SurchargeType.FREIGHT_TO_COLLECT:
                                        //Nothing
                                        break;

                                    case SurchargeType.FUEL:
                                        packageReply.Charges.NetCharge.Surcharge_Fuel = surcharge.Amount.Amount;
                                        break;

									case SurchargeType.HOLD_AT_LOCATION:
										packageReply.Charges.NetCharge.Surcharge_HOLD_AT_LOCATION = surcharge.Amount.Amount;
										break;

                                    case SurchargeType.HOME_DELIVERY_APPOINTMENT:
                                        packageReply.Charges.NetCharge.Surcharge_AppointmentDelivery = surcharge.Amount.Amount;
                                        break;

                                    case SurchargeType.HOME_DELIVERY_DATE_CERTAIN:
                                        packageReply.Charges.NetCharge.Surcharge_DateCertainDelivery = surcharge.Amount.Amount;
                                        break;

                                    case SurchargeType.HOME_DELIVERY_EVENING:
                                        packageReply.Charges.NetCharge.Surcharge_EveningDelivery = surcharge.Amount.Amount;
                                        break;


                                    case SurchargeType.INSIDE_DELIVERY:
                                        packageReply.Charges.NetCharge.Surcharge_InsideDelivery = surcharge.Amount.Amount;
                                        break;

                                    case SurchargeType.INSIDE_PICKUP:
                                        packageReply.Charges.NetCharge.Surcharge_InsidePickup = surcharge.Amount.Amount;
                                        break;

									case SurchargeType.INSURED_VALUE:
										packageReply.Charges.NetCharge.Surcharge_INSURED_VALUE = surcharge.Amount.Amount;
										break;


                                    case SurchargeType.INTERHAWAII:
                                        //Nothing
                                        break;

									case SurchargeType.LIFTGATE_DELIVERY:
										packageReply.Charges.NetCharge.Surcharge_LIFTGATE_DELIVERY = surcharge.Amount.Amount;
										break;

									case SurchargeType.LIFTGATE_PICKUP:
										packageReply.Charges.NetCharge.Surcharge_LIFTGATE_PICKUP = surcharge.Amount.Amount;
										break;

									case SurchargeType.LIMITED_ACCESS_DELIVERY:
										packageReply.Charges.NetCharge.Surcharge_LIMITED_ACCESS_DELIVERY = surcharge.Amount.Amount;
										break;

									case SurchargeType.LIMITED_ACCESS_PICKUP:
										packageReply.Charges.NetCharge.Surcharge_LIMITED_ACCESS_PICKUP = surcharge.Amount.Amount;
										break;

									case SurchargeType.METRO_DELIVERY:
										packageReply.Charges.NetCharge.Surcharge_METRO_DELIVERY = surcharge.Amount.Amount;
										break;

									case SurchargeType.METRO_PICKUP:
										packageReply.Charges.NetCharge.Surcharge_METRO_PICKUP = surcharge.Amount.Amount;
										break;

									case SurchargeType.NON_MACHINABLE:
										packageReply.Charges.NetCharge.Surcharge_NON_MACHINABLE = surcharge.Amount.Amount;
										break;

                                    case SurchargeType.OFFSHORE:
                                        packageReply.Charges.NetCharge.Surcharge_Offshore = surcharge.Amount.Amount;
                                        break;

                                    case SurchargeType.ON_CALL_PICKUP:
                                        packageReply.Charges.NetCharge.Surcharge_ON_CALL_PICKUP = surcharge.Amount.Amount;
                                        break;

                                    case SurchargeType.OUT_OF_DELIVERY_AREA:
                                        packageReply.Charges.NetCharge.Surcharge_OutsideDeliveryArea = surcharge.Amount.Amount;
                                        break;

                                    case SurchargeType.OUT_OF_PICKUP_AREA:
                                        packageReply.Charges.NetCharge.Surcharge_OutsidePickupArea = surcharge.Amount.Amount;
                                        break;

                                    case SurchargeType.OVER_DIMENSION:
                                        //Nothing
                                        break;

                                    case SurchargeType.OVERSIZE:
                                        packageReply.Charges.NetCharge.Surcharge_Oversize = surcharge.Amount.Amount;
                                        break;

									case SurchargeType.PIECE_COUNT_VERIFICATION:
										packageReply.Charges.NetCharge.Surcharge_PIECE_COUNT_VERIFICATION = surcharge.Amount.Amount;
										break;

									case SurchargeType.PRE_DELIVERY_NOTIFICATION:
										packageReply.Charges.NetCharge.Surcharge_PRE_DELIVERY_NOTIFICATION = surcharge.Amount.Amount;
										break;

                                    case SurchargeType.PRIORITY_ALERT:
                                        packageReply.Charges.NetCharge.Surcharge_PriraVikPriorityAlert = surcharge.Amount.Amount;
                                        break;

									case SurchargeType.PROTECTION_FROM_FREEZING:
										packageReply.Charges.NetCharge.Surcharge_PROTECTION_FROM_FREEZING = surcharge.Amount.Amount;
										break;

									case SurchargeType.REGIONAL_MALL_DELIVERY:
										packageReply.Charges.NetCharge.Surcharge_REGIONAL_MALL_DELIVERY = surcharge.Amount.Amount;
										break;

									case SurchargeType.REGIONAL_MALL_PICKUP:
										packageReply.Charges.NetCharge.Surcharge_REGIONAL_MALL_PICKUP = surcharge.Amount.Amount;
										break;

                                    case SurchargeType.REROUTE:
                                        //Nothing
                                        break;

                                    case SurchargeType.RESCHEDULE:
                                        //Nothing
                                        break;

                                    case SurchargeType.RESIDENTIAL_DELIVERY:
                                        packageReply.Charges.NetCharge.Surcharge_Residential = surcharge.Amount.Amount;
                                        break;

									case SurchargeType.RESIDENTIAL_PICKUP:
										packageReply.Charges.NetCharge.Surcharge_RESIDENTIAL_PICKUP = surcharge.Amount.Amount;
										break;

									case SurchargeType.RETURN_LABEL:
										packageReply.Charges.NetCharge.Surcharge_RETURN_LABEL = surcharge.Amount.Amount;
										break;

                                    case SurchargeType.SATURDAY_DELIVERY:
                                        packageReply.Charges.NetCharge.Surcharge_SaturdayDelivery = surcharge.Amount.Amount;
                                        break;

									case SurchargeType.SATURDAY_PICKUP:
										packageReply.Charges.NetCharge.Surcharge_SaturdayPickup = surcharge.Amount.Amount;
										break;

									case SurchargeType.SIGNATURE_OPTION:
										packageReply.Charges.NetCharge.Surcharge_SignatureDelivery = surcharge.Amount.Amount;
										break;

                                    case SurchargeType.TARP:
                                        packageReply.Charges.NetCharge.Surcharge_TARP = surcharge.Amount.Amount;
                                        break;

                                    case SurchargeType.THIRD_PARTY_CONSIGNEE:
                                        packageReply.Charges.NetCharge.Surcharge_ThirdPartyConsignee = surcharge.Amount.Amount;
                                        break;

									case SurchargeType.TRANSMART_SERVICE_FEE:
										packageReply.Charges.NetCharge.Surcharge_TRANSMART_SERVICE_FEE = surcharge.Amount.Amount;
										break;

                                    // Any type not listed above is written into NetCharge. That
                                    // value is then replaced at the end of this rate detail
                                    // whenever the detail carries its own NetCharge.
                                    default:
                                        packageReply.Charges.NetCharge.NetCharge = surcharge.Amount.Amount;
                                        break;
                                }
                            }
                            else
                            {
                                // A surcharge without a type goes into TotalSurcharge. With
                                // several untyped surcharges only the last amount remains, because
                                // each one overwrites the field.
                                packageReply.Charges.NetCharge.TotalSurcharge = surcharge.Amount.Amount;
                            }
                        }
                    }
                    // This runs after the surcharge loop, so a present rate-detail net charge
                    // takes precedence over any amount the default case placed in NetCharge.
                    if (rateDetail.NetCharge != null)
                        packageReply.Charges.NetCharge.NetCharge = rateDetail.NetCharge.Amount;
				}
			}
		}

		#endregion

		#region Shipment-level Rating


		/// <summary>
		/// Returns a fresh Charges object built from the shipment rate details. shipmentReply is
		/// only read, for the recipient's residential flag, so Recipient must already be set. If
		/// there is no rating, or the detail array is null or empty, an empty Charges is returned.
		/// </summary>
		private static Charges PopulateShipmentRating(CompletedShipmentDetail shipmentDetail,
														ref ShipmentReply shipmentReply)
		{
			Charges charges = new Charges();

			if (shipmentDetail.ShipmentRating != null)
			{
				ShipmentRateDetail[] rateDetail = shipmentDetail.ShipmentRating.ShipmentRateDetails;

				if (rateDetail != null && rateDetail.Length > 0)
				{
					// Any exception inside this block is swallowed. The Charges returned then
					// holds only what was assigned before the exception, for example the billed
					// weight and any charges filed by earlier rate details.
					try
					{
						// Billed weight and rate zone come from the first rate detail only. A
						// missing billing weight is reported as zero, not left unset.
						if (rateDetail[0].TotalBillingWeight == null)
						{
							charges.BilledWeight = decimal.Zero;
						}
						else
						{
							charges.BilledWeight = rateDetail[0].TotalBillingWeight.Value;
						}

						charges.RateZone = rateDetail[0].RateZone;

						// Each rate detail produces its own Charge, and the rate-type switch at
						// the end of the loop decides which slot of charges receives it.
						foreach (ShipmentRateDetail shipRate in rateDetail)
						{
							Charge charge = new Charge();

							// TotalBaseCharge, TotalNetFreight and TotalNetPriraVikCharge are read
							// without null checks. This is unlike the optional parts below, which
							// are each guarded.
							charge.BaseCharge = shipRate.TotalBaseCharge.Amount;

							if (shipRate.FreightRateDetail != null)
							{
								charge.QuoteNumber = shipRate.FreightRateDetail.QuoteNumber;
							}
							if (shipRate.VariableHandlingCharges != null && shipRate.VariableHandlingCharges.VariableHandlingCharge != null)
							{
								charge.CustomerHandlingCharge = shipRate.VariableHandlingCharges.VariableHandlingCharge.Amount;
							}

							if (shipRate.FreightDiscounts != null)
							{
								// Calls the discount overload of Parse. The surcharge overload
								// below is chosen by its extra residential argument.
								charge.Discounts = Parse(shipRate.FreightDiscounts);
							}
							if (shipRate.TotalFreightDiscounts != null)
							{
								// The same total freight discount is stored both as the effective
								// net discount and as the total discount amount.
								charge.EffectiveNetDiscount = shipRate.TotalFreightDiscounts.Amount;
								charge.TotalDiscountAmount = shipRate.TotalFreightDiscounts.Amount;
							}
							if (shipRate.TotalSurcharges != null)
							{
								charge.TotalSurcharge = shipRate.TotalSurcharges.Amount;
							}

							if (shipRate.Surcharges != null)
							{
								// The recipient's residential flag is passed so that the surcharge
								// type conversion can take it into account.
								charge.Surcharges = Parse(shipRate.Surcharges, shipmentReply.Recipient.Residential);
							}
							charge.NetFreightCharge = shipRate.TotalNetFreight.Amount;
							charge.NetCharge = shipRate.TotalNetPriraVikCharge.Amount;

							if(shipRate.VariableHandlingCharges != null && shipRate.VariableHandlingCharges.TotalCustomerCharge != null)
							{
								// When the reply has no variable-handling total, the customer
								// handling total falls back to the net charge computed just above.
								charge.TotalCustomerHandlingCharge = shipRate.VariableHandlingCharges.TotalCustomerCharge.Amount;
							}
							else
							{
								charge.TotalCustomerHandlingCharge = charge.NetCharge;
							}

							// Count() is the LINQ extension on the array. With no taxes, the Tax
							// fields are not touched.
							if (shipRate.Taxes != null && shipRate.Taxes.Count() > 0)
							{
								// TotalTaxes is reset and then summed across all taxes. Only HST
								// and GST are also stored separately; other tax types appear only
								// in the total. For example, HST 5.00 and GST 2.50 give TotalTaxes
								// 7.50.
								charge.Tax.TotalTaxes = decimal.Zero;

								//loop through the taxes
								foreach (PriraVik.Shipping.WebServices.Labels.WebShip.Tax tax in shipRate.Taxes)
								{
									charge.Tax.TotalTaxes += tax.Amount.Amount;

									switch (tax.TaxType)
									{
										case TaxType.HST:
											charge.Tax.HarmonizedSalesTax = tax.Amount.Amount;
											break;
										case TaxType.GST:
											charge.Tax.GoodsAndServicesSalesTax = tax.Amount.Amount;
											break;
									}
								}
							}

							// Several details can map to the same slot, such as both list types.
							// In that case the later detail in the array replaces the earlier one.
							switch (shipRate.RateType)
							{
								case ReturnedRateType.PAYOR_ACCOUNT_PACKAGE:
									// Only the first entry of the first rate detail's
									// special-rating list is checked. When it is one-rate, the
									// account-package charge is stored as OneRateCharge instead of
									// NetCharge.
									if (rateDetail[0].SpecialRatingApplied != null && rateDetail[0].SpecialRatingApplied[0] == SpecialRatingAppliedType.PRIRAVIK_ONE_RATE)
									{
										charges.OneRateCharge = charge;
									}
									else
									{
										charges.NetCharge = charge;
									}
									break;

								case ReturnedRateType.PAYOR_ACCOUNT_SHIPMENT:
									// PAYOR_ACCOUNT_PACKAGE may be processed before this one and the net charge already set.
									// If true, then this is part of a Multiple Weight shipment, then use the
									// Account Package rate.
									if (charge.QuoteNumber.ToUpper().Contains("NOT") || charge.QuoteNumber == string.Empty)
									{
										// The test looks at every detail, not just earlier ones.
										// For example, with details [PAYOR_ACCOUNT_PACKAGE,
										// PAYOR_ACCOUNT_SHIPMENT] and an empty quote number, the
										// shipment charge becomes MultiWeightCharge and NetCharge
										// keeps the package charge. Without a package detail, the
										// shipment charge becomes NetCharge.
										ShipmentRateDetail rateOne = rateDetail.FirstOrDefault(k => k.RateType == ReturnedRateType.PAYOR_ACCOUNT_PACKAGE);
										{
											if (rateOne != null)
											{
												charges.MultiWeightCharge = charge;
											}
											else
											{
												charges.NetCharge = charge;
											}
										}
									}
									else
										charges.NetCharge = charge;

									break;

								// Package and shipment list rates both land in ListCharge.
								case ReturnedRateType.PAYOR_LIST_PACKAGE:
								case ReturnedRateType.PAYOR_LIST_SHIPMENT:
									charges.ListCharge = charge;
									break;

								// Preferred-currency rate types are read but not stored, so their
								// Charge objects are discarded.
								case ReturnedRateType.PREFERRED_ACCOUNT_PACKAGE:
									// Not supported
									break;
								case ReturnedRateType.PREFERRED_ACCOUNT_SHIPMENT:
									// Not supported
									break;
								case ReturnedRateType.PREFERRED_LIST_PACKAGE:
									// Not supported
									break;
								case ReturnedRateType.PREFERRED_LIST_SHIPMENT:
									// Not supported
									break;
							}
						}
					}
					catch (Exception)
					{
					}
				}
			}

			return charges;
		}

		/// <summary>
		/// Converts service surcharges into business-object surcharges, keeping each amount and
		/// description. The type is mapped by the ToSurchargeType extension, which also receives
		/// the residential flag.
		/// </summary>
		private static List<PriraVik.BusinessObjects.Shipping.Surcharge> Parse(PriraVik.Shipping.WebServices.Labels.WebShip.Surcharge[] surs, bool isResidential)
		{
			List<PriraVik.BusinessObjects.Shipping.Surcharge> list = new List<PriraVik.BusinessObjects.Shipping.Surcharge>();

			// If any element throws, for example because it has a null Amount, conversion stops.
			// The list built so far is returned without error.
			try
			{
				foreach (PriraVik.Shipping.WebServices.Labels.WebShip.Surcharge sur in surs)
				{
					PriraVik.BusinessObjects.Shipping.Surcharge surcharge = new PriraVik.BusinessObjects.Shipping.Surcharge
						 {
						 	Amount = sur.Amount.Amount, 
							Description = sur.Description
						};

					surcharge.Type = sur.SurchargeType.ToSurchargeType(isResidential);
					list.Add(surcharge);
				}
			}
			catch (Exception)
			{
			}
			return list;

		}

		/// <summary>
		/// Converts service rate discounts into business-object discounts, keeping each amount and
		/// mapping each type through ToDiscountType. An exception part way through returns the
		/// items converted before it.
		/// </summary>
		public static List<PriraVik.BusinessObjects.Shipping.Discount> Parse(RateDiscount[] disc)
		{
			List<PriraVik.BusinessObjects.Shipping.Discount> list = new List<PriraVik.BusinessObjects.Shipping.Discount>();

			try
			{
				foreach (RateDiscount rd in disc)
				{
					PriraVik.BusinessObjects.Shipping.Discount discount = new PriraVik.BusinessObjects.Shipping.Discount
																		{
																			Amount = rd.Amount.Amount
																		};

					discount.Type = rd.RateDiscountType.ToDiscountType();
					list.Add(discount);
				}
			}
			catch (Exception)
			{
			}
			return list;

		}

		#endregion

		#region BarCode

		/// <summary>
		/// Copies each string barcode into the reply's barcode field for its type.
		/// OperationalDetail is dereferenced directly, so it must be non-null; a null Barcodes
		/// leaves the reply untouched.
		/// </summary>
		private static void PopulateStringBarCodes(CompletedPackageDetail packageDetail,
													ref PackageReply packageReply)
		{
			if (packageDetail.OperationalDetail.Barcodes == null) return;
			if (packageDetail.OperationalDetail.Barcodes.StringBarcodes != null)
			{
				for (int i = 0; i < packageDetail.OperationalDetail.Barcodes.StringBarcodes.Length; i++)
				{
					switch (packageDetail.OperationalDetail.Barcodes.StringBarcodes[i].Type)
					{
						// Barcode types without a case here are ignored, and their values are not
						// carried into the reply.
						case StringBarcodeType.ADDRESS:
							packageReply.Barcodes.AddressBarCode =
								packageDetail.OperationalDetail.Barcodes.StringBarcodes[i].Value;
							break;

						case StringBarcodeType.ASTRA:
							packageReply.Barcodes.ASTRABarCode =
								packageDetail.OperationalDetail.Barcodes.StringBarcodes[i].Value;
							break;

						// The PRIRAVIK_1D and GROUND barcodes both land in the PDF417 field, so the
						// later one in the array wins. POSTAL and USPS share the postal field in
						// the same way.
						case StringBarcodeType.PRIRAVIK_1D:
							packageReply.Barcodes.PDF417BarCode =
								packageDetail.OperationalDetail.Barcodes.StringBarcodes[i].Value;
							break;

						case StringBarcodeType.GROUND:
							packageReply.Barcodes.PDF417BarCode =
								packageDetail.OperationalDetail.Barcodes.StringBarcodes[i].Value;
							break;

						case StringBarcodeType.POSTAL:
							packageReply.Barcodes.PostalBarCode =
								packageDetail.OperationalDetail.Barcodes.StringBarcodes[i].Value;
							break;

						case StringBarcodeType.USPS:
							packageReply.Barcodes.PostalBarCode =
								packageDetail.OperationalDetail.Barcodes.StringBarcodes[i].Value;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Walks the binary barcodes, but the only case, ADDRESS, has no statements. As a result,
		/// packageReply is left unchanged whatever the barcodes contain.
		/// </summary>
		private static void PopulateBinaryBarCodes(CompletedPackageDetail packageDetail,
													ref PackageReply packageReply)
		{
			if (packageDetail.OperationalDetail.Barcodes == null) return;
			if (packageDetail.OperationalDetail.Barcodes.BinaryBarcodes != null)
			{
				for (int i = 0; i < packageDetail.OperationalDetail.Barcodes.BinaryBarcodes.Length; i++)
				{
					switch (packageDetail.OperationalDetail.Barcodes.BinaryBarcodes[i].Type)
					{
						case BinaryBarcodeType.ADDRESS:
							break;
					}
				}
			}
		}


		#endregion

		/// <summary>
		/// For each OP_900 package document, the method writes the first part's image to a PDF
		/// under Paths.DocumentPath and appends its base64 text to packageReply.LabelBuffers. It
		/// prints the PDF when the report printer is set to print and the sender is a Ship, then
		/// copies it to the dangerous-goods folder if one is configured. Other document types are
		/// skipped.
		/// </summary>
		private static void PopulatePackageDocuments(object sender,
														Shipment shipment,
														CompletedPackageDetail packageDetail,
														ref PackageReply packageReply)
		{
			if (packageDetail.PackageDocuments != null)
			{
				foreach (ShippingDocument doc in packageDetail.PackageDocuments)
				{
					if (doc.Type == ReturnedShippingDocumentType.OP_900)
					{
						string DGPath = "";
						// The dangerous-goods save path is used only when that printer has a
						// non-empty UNC. Otherwise DGPath stays empty and the copy step further
						// down is skipped.
						if (shipment.PrinterSettings.DGHazReportPrinter.PrinterUNC != "")
						{
							DGPath = shipment.PrinterSettings.DGHazReportPrinter.SaveFilePath;
						}

						// The file name is the ship date in six-digit MMddyy form followed by the
						// first tracking number. With "_OP900.PDF" appended below, a package
						// shipped on the same day as another keeps its name distinct only through
						// its tracking number.
						string OP900FileName = shipment.ShipDate.ToString("MMddyy") +
							packageDetail.TrackingIds[0].TrackingNumber;

						//Internal report path
						string pdfFilePath = System.IO.Path.Combine(Paths.DocumentPath, OP900FileName) + "_OP900.PDF";

						//Save report to internal path
						System.IO.FileStream labelFile = new System.IO.FileStream(pdfFilePath, System.IO.FileMode.Create);
						// Only the first document part is saved and returned. FileMode.Create
						// replaces an existing file with the same name.
						labelFile.Write(doc.Parts[0].Image, 0, doc.Parts[0].Image.Length);
						labelFile.Close();

						// The same bytes written to disk are also returned to the caller as base64
						// in the label buffers.
						string base64 = System.Convert.ToBase64String(doc.Parts[0].Image);
						packageReply.LabelBuffers.Add(base64);

						//If printing is set, print OP-900
						if (shipment.PrinterSettings.ReportPrinter.PrintOrSaveType == PrintSaveType.Print ||
							shipment.PrinterSettings.ReportPrinter.PrintOrSaveType == PrintSaveType.PrintAndSave)
						{
							// The check compares exact types, so a sender whose type derives from
							// Ship does not print.
							if (sender.GetType() == typeof(Ship))
							{
								((Ship)sender).PrintReport(shipment.PrinterSettings, pdfFilePath, 1, false, false);
							}
						}
						if (DGPath != "")
						{
							try
							{
								// The copy target is the configured save path joined with a
								// backslash and the PDF's file name.
								DGPath = DGPath + "\\" + System.IO.Path.GetFileName(pdfFilePath);
								if (System.IO.File.Exists(pdfFilePath))
									System.IO.File.Copy(pdfFilePath, DGPath);
							}
							catch
							{
								// Errors from the copy are ignored, including File.Copy failing
								// because the target file already exists, since no overwrite flag
								// is passed.
								;
							}

						}
					}
				}
			}
		}
	}
}
