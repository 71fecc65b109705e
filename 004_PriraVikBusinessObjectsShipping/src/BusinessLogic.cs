/*
 * Builds option lists for a shipping front end: cash-on-delivery collection types, special
 * services, payment and duty/tax payment types, outbound, return and OneRate services, and package
 * types. Each method is a stateless lookup that creates a new list, adds entries according to its
 * inputs, and returns it. The inputs are service types, two-letter country codes, return types or
 * package enums. No state is shared and no call order is needed. A ServiceType picked from
 * GetServices or GetReturnServices can be passed back into the per-service methods. Several lists
 * start with a NONE or None entry, so index 0 can stand for no choice.
 */
using static PriraVik.BusinessObjects.Country;
using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Holds only static methods and no fields. Every call allocates and returns its own list, so a
    /// caller may sort or edit a result without affecting later calls.
    /// </summary>
    public static class BusinessLogic
    {
        /// <summary>
        /// Returns list of CODCollectionTypes specific to the service type
        /// </summary>
        public static List<CODCollectionType> GetCODCollectionType(ServiceType s)
        {
            // The COD list is rebuilt on each call from the service type alone.
            List<CODCollectionType> returnValue = new List<CODCollectionType>();

            // None is added before the switch, so it is at index 0 for every service type,
            // including ones with no COD types of their own.
            returnValue.Add(CODCollectionType.None);

            switch (s)
            {
                // Ground and HomeDelivery share the ground collection types. Either gives [None,
                // GroundAnyPaymentType, GroundGuaranteedFunds, GroundCurrency], four entries.
                case ServiceType.HomeDelivery:
                case ServiceType.Ground:
                    returnValue.Add(CODCollectionType.GroundAnyPaymentType);
                    returnValue.Add(CODCollectionType.GroundGuaranteedFunds);
                    returnValue.Add(CODCollectionType.GroundCurrency);
                    break;
                // Only the Economy and Priority freight variants get the LTL types. Plain
                // PriraVikFreight has no case here, so it falls to the default branch.
                case ServiceType.PriraVikFreightEconomy:
                case ServiceType.PriraVikFreightPriority:
                    returnValue.Add(CODCollectionType.LTLCertifiedFunds);
                    returnValue.Add(CODCollectionType.LTLCompanyCheck);
                    returnValue.Add(CODCollectionType.LTLPersonalCheck);
                    break;
                // Every other value, NONE included, gets the two Express check types, giving three
                // entries such as [None, ExpressCashiersCheck, ExpressCompanyCheck].
                default:
                    returnValue.Add(CODCollectionType.ExpressCashiersCheck);
                    returnValue.Add(CODCollectionType.ExpressCompanyCheck);
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns list of SpecialServiceTypes specific to the Return Type
        /// </summary>
        public static List<SpecialServiceTypes> GetSpecialServiceTypes(ServiceType s, string senderCountry, string recipientCountry, ReturnType returnType)
        {
            // This list has no sentinel entry. A None return type, or any return type without a
            // case, returns it empty.
            List<SpecialServiceTypes> returnValue = new List<SpecialServiceTypes>();

            // The return type is checked first. The country pair and the service type only matter
            // for Print and EmailLabel.
            switch (returnType)
            {
                // ReturnTag always yields exactly [Residential], whatever the service or
                // countries.
                case ReturnType.ReturnTag:
                    returnValue.Add(SpecialServiceTypes.Residential);
                    break;
                // Print always starts with EmailAlerts and PrintReturnInstructions. It then
                // branches on the country pair, and within each pair on the service.
                case ReturnType.Print:
                    returnValue.Add(SpecialServiceTypes.EmailAlerts);
                    returnValue.Add(SpecialServiceTypes.PrintReturnInstructions);
                    // senderCountry is upper-cased before the comparison, but recipientCountry is
                    // compared as passed, so it must already be "US" in upper case to match. A
                    // null senderCountry throws NullReferenceException from ToUpper.
                    if (senderCountry.ToUpper() == "US" && recipientCountry == "US")
                    {
                        switch (s)
                        {
                            // For example, Ground from US to US gives the two Print entries plus
                            // these seven, nine entries in all.
                            case ServiceType.Ground:
                                returnValue.Add(SpecialServiceTypes.Alcohol);
                                returnValue.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                                returnValue.Add(SpecialServiceTypes.NonStandardPackage);
                                returnValue.Add(SpecialServiceTypes.ORMD);
                                returnValue.Add(SpecialServiceTypes.SmallQuantityException);
                                returnValue.Add(SpecialServiceTypes.LithiumBattery);
                                returnValue.Add(SpecialServiceTypes.SignatureOptions);
                                break;
                            // SmartPostReturns only gets SmartPost entries in the US-to-US branch.
                            // In the CA and cross-border branches it adds nothing beyond the two
                            // Print entries.
                            case ServiceType.SmartPostReturns:
                                returnValue.Add(SpecialServiceTypes.SmartPostNonMachineable);
                                returnValue.Add(SpecialServiceTypes.SmartPost);
                                break;
                            // Express and any other service from US to US add the same six
                            // options. DryIce and SaturdayDelivery replace the Ground-only
                            // hazardous-material entries.
                            default:
                                returnValue.Add(SpecialServiceTypes.Alcohol);
                                returnValue.Add(SpecialServiceTypes.DryIce);
                                returnValue.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                                returnValue.Add(SpecialServiceTypes.NonStandardPackage);
                                returnValue.Add(SpecialServiceTypes.SaturdayDelivery);
                                returnValue.Add(SpecialServiceTypes.SignatureOptions);
                                break;
                        }
                    }
                    else if (senderCountry.ToUpper() == "CA" && recipientCountry == "CA")
                    {
                        // The CA-to-CA Print lists are shorter than the US ones. Ground adds only
                        // NonStandardPackage, for three entries in total.
                        switch (s)
                        {
                            case ServiceType.Ground:
                                returnValue.Add(SpecialServiceTypes.NonStandardPackage);
                                break;
                            // This empty case leaves SmartPostReturns with just [EmailAlerts,
                            // PrintReturnInstructions].
                            case ServiceType.SmartPostReturns:
                                break;
                            default:
                                // Any other service within Canada gets four extra options, six
                                // entries in all.
                                returnValue.Add(SpecialServiceTypes.DryIce);
                                returnValue.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                                returnValue.Add(SpecialServiceTypes.SaturdayDelivery);
                                returnValue.Add(SpecialServiceTypes.LithiumBattery);
                                break;
                        }
                    }
                    else
                    {
                        // Reached for every pair that is not both US or both CA, including US to
                        // CA and CA to US. Only these branches offer InternationalReturns.
                        switch (s)
                        {
                            case ServiceType.Ground:
                                // For example, Ground from CA to US gives EmailAlerts,
                                // PrintReturnInstructions, InternationalReturns, SignatureOptions
                                // and HoldAtPriraVikLocation.
                                returnValue.Add(SpecialServiceTypes.InternationalReturns);
                                returnValue.Add(SpecialServiceTypes.SignatureOptions);
                                returnValue.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                                break;
                            case ServiceType.SmartPostReturns:
                                break;
                            default:
                                // The order here differs from the Ground case above:
                                // SignatureOptions comes first and InternationalReturns last.
                                returnValue.Add(SpecialServiceTypes.SignatureOptions);
                                returnValue.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                                returnValue.Add(SpecialServiceTypes.SaturdayDelivery);
                                returnValue.Add(SpecialServiceTypes.InternationalReturns);
                                break;
                        }
                    }
                    break;
                // EmailLabel starts with EmailAlerts only. PrintReturnInstructions is never added
                // for this return type.
                case ReturnType.EmailLabel:
                    returnValue.Add(SpecialServiceTypes.EmailAlerts);

                    // US-to-US and CA-to-CA share one branch, so unlike Print the Canadian
                    // domestic list matches the US one. As above, only senderCountry is
                    // upper-cased.
                    if ((senderCountry.ToUpper() == "US" && recipientCountry == "US") || (senderCountry.ToUpper() == "CA" && recipientCountry == "CA"))
                    {
                        // OutboundTrackingNumber is added only for these domestic pairs and only
                        // for EmailLabel, before the service switch.
                        returnValue.Add(SpecialServiceTypes.OutboundTrackingNumber);
                        switch (s)
                        {
                            // This Ground list differs from Print's: it includes DryIce and omits
                            // ORMD, SmallQuantityException and LithiumBattery. From US to US it
                            // gives seven entries: EmailAlerts, OutboundTrackingNumber and these
                            // five.
                            case ServiceType.Ground:
                                returnValue.Add(SpecialServiceTypes.Alcohol);
                                returnValue.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                                returnValue.Add(SpecialServiceTypes.NonStandardPackage);
                                returnValue.Add(SpecialServiceTypes.DryIce);
                                returnValue.Add(SpecialServiceTypes.SignatureOptions);
                                break;
                            case ServiceType.SmartPostReturns:
                                // SmartPost entries are added here for both US and CA domestic
                                // pairs. In Print they are added only from US to US.
                                returnValue.Add(SpecialServiceTypes.SmartPostNonMachineable);
                                returnValue.Add(SpecialServiceTypes.SmartPost);
                                break;
                            default:
                                returnValue.Add(SpecialServiceTypes.Alcohol);
                                returnValue.Add(SpecialServiceTypes.DryIce);
                                returnValue.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                                returnValue.Add(SpecialServiceTypes.SaturdayDelivery);
                                returnValue.Add(SpecialServiceTypes.SignatureOptions);
                                break;
                        }
                    }
                    else
                    {
                        // Cross-border EmailLabel lists match the Print else-branch, except that
                        // the list starts with EmailAlerts alone.
                        switch (s)
                        {
                            case ServiceType.Ground:
                                returnValue.Add(SpecialServiceTypes.InternationalReturns);
                                returnValue.Add(SpecialServiceTypes.SignatureOptions);
                                returnValue.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                                break;
                            case ServiceType.SmartPostReturns:
                                break;
                            default:
                                returnValue.Add(SpecialServiceTypes.SignatureOptions);
                                returnValue.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                                returnValue.Add(SpecialServiceTypes.SaturdayDelivery);
                                returnValue.Add(SpecialServiceTypes.InternationalReturns);
                                break;
                        }
                    }
                    break;
                // Returns the still-empty list early. The result is the same as falling through to
                // the final return.
                case ReturnType.None:
                    return returnValue;
            }
            // Also reached by any ReturnType value without a case, which then yields an empty
            // list.
            return returnValue;
        }

        /// <summary>
        /// Returns list of SpecialServiceTypes specific to the OneRate service type
        /// </summary>
        public static List<SpecialServiceTypes> GetOneRateSpecialServiceTypes(ServiceType s, Enum p)
        {
            // OneRate lists have no sentinel entry and always start with the same five options, in
            // this order.
            List<SpecialServiceTypes> returnValue = new List<SpecialServiceTypes>();

            // These five entries do not depend on the service type.
            returnValue.Add(SpecialServiceTypes.SignatureOptions);
            returnValue.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
            returnValue.Add(SpecialServiceTypes.EmailAlerts);
            returnValue.Add(SpecialServiceTypes.OneRate);
            returnValue.Add(SpecialServiceTypes.SaturdayDelivery);

            // Uses the description text that EnumAttributeMethods returns for the package value p.
            // String.Contains is ordinal and case-sensitive, so any description containing
            // "Envelope" excludes LithiumBattery. An envelope package gets five entries and other
            // packages get six.
            if (!EnumAttributeMethods.GetDescription(p).Contains("Envelope"))
            {
                returnValue.Add(SpecialServiceTypes.LithiumBattery);
            }

            return returnValue;
        }
                    
        /// <summary>
        /// Returns list of SpecialServiceTypes specific to the service type
        /// </summary>
        public static List<SpecialServiceTypes> GetSpecialServiceTypes(ServiceType s, string senderCountry, string recipientCountry, DateTime shipDate)
        {
            // The outbound special-service list is built in three stages: an optional
            // DirectDistribution entry, three base entries, then entries per service type. Some
            // cases remove base entries again.
            List<SpecialServiceTypes> returnValue = new List<SpecialServiceTypes>();

            // These five distribution services are tested before the switch, so DirectDistribution
            // is always their first entry. InternationalPriorityDirectDistributionFreight also
            // matches the international freight case below and gets that list after it.
            if (s == ServiceType.InternationalEconomyDirectDistribution || s == ServiceType.InternationalGroundDistribution || s == ServiceType.InternationalPriorityDirectDistribution || s == ServiceType.InternationalPriorityDirectDistributionFreight || s == ServiceType.InternationalDirectDistributionSurfaceSolutions)
            {
                returnValue.Add(SpecialServiceTypes.DirectDistribution);
            }

            // The base three are added for every service. List.Remove later takes out only the
            // first match and returns false without error when the value is absent.
            returnValue.Add(SpecialServiceTypes.Returns);
            returnValue.Add(SpecialServiceTypes.EmailAlerts);
            returnValue.Add(SpecialServiceTypes.HandlingCharges);

            // Country comparisons inside this switch are exact: neither code is trimmed or
            // upper-cased, so both must be upper-case two-letter codes to match "US" or "CA".
            switch (s)
            {
                // NONE keeps only the base list [Returns, EmailAlerts, HandlingCharges].
                case ServiceType.NONE:
                    break;
                // The four outbound SmartPost services all give the base three plus two SmartPost
                // entries, five in all. SmartPostReturns has no case and goes to the default
                // branch.
                case ServiceType.SmartPostParcelSelect:
                case ServiceType.SmartPostBoundPrintedMatter:
                case ServiceType.SmartPostMedia:
                case ServiceType.SmartPostParcelPost:
                    returnValue.Add(SpecialServiceTypes.SmartPostNonMachineable);
                    returnValue.Add(SpecialServiceTypes.DeliveryConfirmation);
                    break;
                // HomeDelivery does not look at the countries. It always gives the base three plus
                // these nine options, twelve entries.
                case ServiceType.HomeDelivery:
                    returnValue.Add(SpecialServiceTypes.Alcohol);
                    returnValue.Add(SpecialServiceTypes.DryIce);
                    returnValue.Add(SpecialServiceTypes.NonStandardPackage);
                    returnValue.Add(SpecialServiceTypes.HomeDeliveryOptions);
                    returnValue.Add(SpecialServiceTypes.SignatureOptions);
                    returnValue.Add(SpecialServiceTypes.DeliveryInstructions);
                    returnValue.Add(SpecialServiceTypes.LithiumBattery);
                    returnValue.Add(SpecialServiceTypes.ORMD);
                    returnValue.Add(SpecialServiceTypes.SmallQuantityException);
                    break;
                // PreassignedTrackingNumbers is added for Ground before the country branch, so
                // every Ground list has it right after the base entries.
                case ServiceType.Ground:
                    returnValue.Add(SpecialServiceTypes.PreassignedTrackingNumbers);
                    if (recipientCountry == "US" && senderCountry == "US")
                    {
                        // From US to US, Ground gets twelve options here. With the base three and
                        // PreassignedTrackingNumbers that makes sixteen entries, the longest
                        // Ground list.
                        returnValue.Add(SpecialServiceTypes.Alcohol);
                        returnValue.Add(SpecialServiceTypes.COD);
                        returnValue.Add(SpecialServiceTypes.DryIce);
                        returnValue.Add(SpecialServiceTypes.HazMat);
                        returnValue.Add(SpecialServiceTypes.NonStandardPackage);
                        returnValue.Add(SpecialServiceTypes.SignatureOptions);
                        returnValue.Add(SpecialServiceTypes.DeliveryInstructions);
                        returnValue.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                        returnValue.Add(SpecialServiceTypes.LithiumBattery);
                        returnValue.Add(SpecialServiceTypes.ORMD);
                        returnValue.Add(SpecialServiceTypes.SmallQuantityException);
                        returnValue.Add(SpecialServiceTypes.LocationNumber);
                    }
                    else if (recipientCountry == "CA" && senderCountry == "CA")
                    {
                        // From CA to CA, Ground gets the base three, PreassignedTrackingNumbers
                        // and these five, nine entries. There is no Alcohol, HazMat or
                        // SignatureOptions.
                        returnValue.Add(SpecialServiceTypes.COD);
                        returnValue.Add(SpecialServiceTypes.DryIce);
                        returnValue.Add(SpecialServiceTypes.NonStandardPackage);
                        returnValue.Add(SpecialServiceTypes.DeliveryInstructions);
                        returnValue.Add(SpecialServiceTypes.LocationNumber);
                    }
                    else
                    {
                        // Every other pair, US to CA included, lands here. It adds BrokerSelect
                        // but not HoldAtPriraVikLocation, LithiumBattery, ORMD or LocationNumber.
                        returnValue.Add(SpecialServiceTypes.Alcohol);
                        returnValue.Add(SpecialServiceTypes.COD);
                        returnValue.Add(SpecialServiceTypes.DryIce);
                        returnValue.Add(SpecialServiceTypes.HazMat);
                        returnValue.Add(SpecialServiceTypes.NonStandardPackage);
                        returnValue.Add(SpecialServiceTypes.BrokerSelect);
                        returnValue.Add(SpecialServiceTypes.SignatureOptions);
                        returnValue.Add(SpecialServiceTypes.DeliveryInstructions);
                    }
                    break;
                case ServiceType.OneDayFreight:
                case ServiceType.TwoDayFreight:
                case ServiceType.ThreeDayFreight:
                    // The three day-definite freight services share this case. Pairs that are
                    // neither US-to-US nor CA-to-CA get only these two extra entries, five in all.
                    returnValue.Add(SpecialServiceTypes.BlockShipmentData);
                    returnValue.Add(SpecialServiceTypes.PreassignedTrackingNumbers);
                    if (recipientCountry == "US" && senderCountry == "US")
                    {
                        returnValue.Add(SpecialServiceTypes.Alcohol);
                        returnValue.Add(SpecialServiceTypes.COD);
                        returnValue.Add(SpecialServiceTypes.DryIce);
                        returnValue.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                        returnValue.Add(SpecialServiceTypes.PriorityAlert);
                        returnValue.Add(SpecialServiceTypes.SaturdayDelivery);
                        returnValue.Add(SpecialServiceTypes.SignatureOptions);
                        returnValue.Add(SpecialServiceTypes.InsidePickup);
                        returnValue.Add(SpecialServiceTypes.InsideDelivery);
                        // Returns is removed from the base list for US domestic freight.
                        // EmailAlerts and HandlingCharges stay, so the list ends with 2 base + 2 +
                        // 9 + ExpressFreight = 14 entries.
                        returnValue.Remove(SpecialServiceTypes.Returns);
                        returnValue.Add(SpecialServiceTypes.ExpressFreight);
                    }
                    else if (recipientCountry == "CA" && senderCountry == "CA")
                    {
                        // The CA domestic freight list keeps Returns and adds BrokerSelect, giving
                        // 3 + 2 + 6 = 11 entries.
                        returnValue.Add(SpecialServiceTypes.DryIce);
                        returnValue.Add(SpecialServiceTypes.PriorityAlert);
                        returnValue.Add(SpecialServiceTypes.SaturdayDelivery);
                        returnValue.Add(SpecialServiceTypes.SignatureOptions);
                        returnValue.Add(SpecialServiceTypes.BrokerSelect);
                        returnValue.Add(SpecialServiceTypes.ExpressFreight);
                    }
                    break;
                // FirstOvernightFreight follows the day-freight pattern, but its US branch has no
                // COD, HoldAtPriraVikLocation or inside pickup/delivery.
                case ServiceType.FirstOvernightFreight:
                    returnValue.Add(SpecialServiceTypes.BlockShipmentData);
                    returnValue.Add(SpecialServiceTypes.PreassignedTrackingNumbers);
                    if (recipientCountry == "US" && senderCountry == "US")
                    {
                        returnValue.Add(SpecialServiceTypes.Alcohol);
                        returnValue.Add(SpecialServiceTypes.DryIce);
                        returnValue.Add(SpecialServiceTypes.PriorityAlert);
                        returnValue.Add(SpecialServiceTypes.SaturdayDelivery);
                        returnValue.Add(SpecialServiceTypes.SignatureOptions);
                        // As with day freight, US domestic first-overnight freight drops Returns
                        // but keeps the other two base entries.
                        returnValue.Remove(SpecialServiceTypes.Returns);
                        returnValue.Add(SpecialServiceTypes.ExpressFreight);
                    }
                    else if (recipientCountry == "CA" && senderCountry == "CA")
                    {
                        // The CA-to-CA branch is the same as for the day-freight services.
                        returnValue.Add(SpecialServiceTypes.DryIce);
                        returnValue.Add(SpecialServiceTypes.PriorityAlert);
                        returnValue.Add(SpecialServiceTypes.SaturdayDelivery);
                        returnValue.Add(SpecialServiceTypes.SignatureOptions);
                        returnValue.Add(SpecialServiceTypes.BrokerSelect);
                        returnValue.Add(SpecialServiceTypes.ExpressFreight);
                    }
                    break;
                // International freight ignores the countries and always drops Returns.
                // InternationalPriorityFreight gives EmailAlerts, HandlingCharges and these six
                // added entries plus ExpressFreight, nine in all. The distribution freight variant
                // has DirectDistribution in front, ten in all.
                case ServiceType.InternationalPriorityFreight:
                case ServiceType.InternationalEconomyFreight:
                case ServiceType.InternationalPriorityDirectDistributionFreight:
                    returnValue.Add(SpecialServiceTypes.COD);
                    returnValue.Add(SpecialServiceTypes.PriorityAlert);
                    returnValue.Add(SpecialServiceTypes.SaturdayDelivery);
                    returnValue.Add(SpecialServiceTypes.SignatureOptions);
                    returnValue.Add(SpecialServiceTypes.InsidePickup);
                    returnValue.Add(SpecialServiceTypes.InsideDelivery);
                    returnValue.Remove(SpecialServiceTypes.Returns);
                    returnValue.Add(SpecialServiceTypes.ExpressFreight);
                    break;
                case ServiceType.PriraVikFreight:
                case ServiceType.PriraVikFreightEconomy:
                case ServiceType.PriraVikFreightPriority:
                    // The three LTL freight services ignore the countries and keep all three base
                    // entries. They add these twenty options, twenty-three entries in total.
                    returnValue.Add(SpecialServiceTypes.CallBeforeDelivery);
                    returnValue.Add(SpecialServiceTypes.FreezableProtection);
                    returnValue.Add(SpecialServiceTypes.LimitedAccessPickup);
                    returnValue.Add(SpecialServiceTypes.LimitedAccessDelivery);
                    returnValue.Add(SpecialServiceTypes.GuaranteedPlus);
                    returnValue.Add(SpecialServiceTypes.Poison);
                    returnValue.Add(SpecialServiceTypes.ResidentialPickup);
                    returnValue.Add(SpecialServiceTypes.Food);
                    returnValue.Add(SpecialServiceTypes.SingleShipment);
                    returnValue.Add(SpecialServiceTypes.DoNotStackPallets);
                    returnValue.Add(SpecialServiceTypes.LiftGateRequired);
                    returnValue.Add(SpecialServiceTypes.ResidentialDelivery);
                    returnValue.Add(SpecialServiceTypes.DoNotBreakDownPallet);
                    returnValue.Add(SpecialServiceTypes.TopLoadOnly);
                    returnValue.Add(SpecialServiceTypes.OversizeExtremeLength);
                    returnValue.Add(SpecialServiceTypes.LiftgateAtDelivery);
                    returnValue.Add(SpecialServiceTypes.LiftgateAtPickup);
                    returnValue.Add(SpecialServiceTypes.InsideDelivery);
                    returnValue.Add(SpecialServiceTypes.InsidePickup);
                    returnValue.Add(SpecialServiceTypes.COD);
                    break;
                case ServiceType.InternationalMailServiceStandard:
                case ServiceType.InternationalMailServicePremium:
                case ServiceType.InternationalMailServiceMailView:
                    // All three base entries are removed after FIMS is added, so every
                    // international mail service returns exactly [FIMS].
                    returnValue.Add(SpecialServiceTypes.FIMS);
                    returnValue.Remove(SpecialServiceTypes.Returns);
                    returnValue.Remove(SpecialServiceTypes.EmailAlerts);
                    returnValue.Remove(SpecialServiceTypes.HandlingCharges);
                    break;
                default:
                    // The default branch handles every service type without its own case, such as
                    // the overnight and international parcel services. The distribution parcel
                    // services reach it with DirectDistribution already first.
                    returnValue.Add(SpecialServiceTypes.BlockShipmentData);
                    returnValue.Add(SpecialServiceTypes.PreassignedTrackingNumbers);

                    // This compares against the local calendar date, ignoring the time of day. Only
                    // a ship date that falls on a Saturday, today or later, gets SaturdayPickup.
                    if (shipDate.DayOfWeek == DayOfWeek.Saturday && shipDate.Date >= DateTime.Today)
                    {
                        // SaturdayPickup, when added, comes before the country-specific entries.
                        // It is the only entry anywhere in this class that depends on the ship
                        // date.
                        returnValue.Add(SpecialServiceTypes.SaturdayPickup);
                    }

                    if (recipientCountry == "US" && senderCountry == "US")
                    {
                        // From US to US, a weekday ship date gives 3 base + 2 + 8 = 13 entries. A
                        // Saturday today or later gives 14.
                        returnValue.Add(SpecialServiceTypes.Alcohol);
                        returnValue.Add(SpecialServiceTypes.COD);
                        returnValue.Add(SpecialServiceTypes.DryIce);
                        returnValue.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                        returnValue.Add(SpecialServiceTypes.NonStandardPackage);
                        returnValue.Add(SpecialServiceTypes.PriorityAlert);
                        returnValue.Add(SpecialServiceTypes.SaturdayDelivery);
                        returnValue.Add(SpecialServiceTypes.SignatureOptions);
                    }
                    else if (recipientCountry == "CA" && senderCountry == "CA")
                    {
                        // The CA domestic list has COD and BrokerSelect but no Alcohol.
                        returnValue.Add(SpecialServiceTypes.COD);
                        returnValue.Add(SpecialServiceTypes.DryIce);
                        returnValue.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                        returnValue.Add(SpecialServiceTypes.NonStandardPackage);
                        returnValue.Add(SpecialServiceTypes.PriorityAlert);
                        returnValue.Add(SpecialServiceTypes.SaturdayDelivery);
                        returnValue.Add(SpecialServiceTypes.SignatureOptions);
                        returnValue.Add(SpecialServiceTypes.BrokerSelect);
                    }
                    else
                    {
                        // Every other pair gets BrokerSelect and ImporterOfRecords and no COD. For
                        // example, US to DE on a weekday gives 3 + 2 + 9 = 14 entries.
                        returnValue.Add(SpecialServiceTypes.Alcohol);
                        returnValue.Add(SpecialServiceTypes.DryIce);
                        returnValue.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                        returnValue.Add(SpecialServiceTypes.NonStandardPackage);
                        returnValue.Add(SpecialServiceTypes.PriorityAlert);
                        returnValue.Add(SpecialServiceTypes.SaturdayDelivery);
                        returnValue.Add(SpecialServiceTypes.SignatureOptions);
                        returnValue.Add(SpecialServiceTypes.BrokerSelect);
                        returnValue.Add(SpecialServiceTypes.ImporterOfRecords);
                    }
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns list of PaymentTypes specific to the service type is supported
        /// </summary>
        public static List<PaymentTypes> GetPaymentTypes(ServiceType s)
        {
            // Four payment types are added first and most services keep them as they are.
            List<PaymentTypes> returnValue = new List<PaymentTypes>();

            returnValue.Add(PaymentTypes.NONE);
            returnValue.Add(PaymentTypes.Sender);
            returnValue.Add(PaymentTypes.BillRecipient);
            returnValue.Add(PaymentTypes.ThirdParty);

            switch (s)
            {
                // Ground and HomeDelivery also allow Collect, giving five entries.
                case ServiceType.HomeDelivery:
                case ServiceType.Ground:
                    returnValue.Add(PaymentTypes.Collect);
                    break;
                case ServiceType.SmartPostParcelSelect:
                case ServiceType.SmartPostBoundPrintedMatter:
                case ServiceType.SmartPostMedia:
                case ServiceType.SmartPostParcelPost:
                case ServiceType.SmartPostReturns:
                    // Clear drops BillRecipient and ThirdParty, which the SmartPost services do
                    // not take. The list is rebuilt as three entries ending in
                    // BillAssociatedAccount.
                    returnValue.Clear();
                    returnValue.Add(PaymentTypes.NONE);
                    returnValue.Add(PaymentTypes.Sender);
                    returnValue.Add(PaymentTypes.BillAssociatedAccount);
                    break;
                case ServiceType.InternationalMailServiceStandard:
                case ServiceType.InternationalMailServicePremium:
                case ServiceType.InternationalMailServiceMailView:       
                    // International mail services return only [Sender]. There is no NONE entry, so
                    // index 0 is Sender.
                    returnValue.Clear();
                    returnValue.Add(PaymentTypes.Sender);
                    break;
            }

            // Services without a case, NONE included, return the four base entries.
            return returnValue;
        }

        /// <summary>
        /// Returns list of duty and tax PaymentTypes
        /// </summary>
        public static List<DutyTaxPaymentTypes> GetInternationalPaymentTypes(ServiceType s)
        {
            // The duty and tax list is fixed: NONE and the three billing parties, the same four
            // entries for every call.
            List<DutyTaxPaymentTypes> returnValue = new List<DutyTaxPaymentTypes>();

            returnValue.Add(DutyTaxPaymentTypes.NONE);
            returnValue.Add(DutyTaxPaymentTypes.BillSender);
            returnValue.Add(DutyTaxPaymentTypes.BillRecipient);
            returnValue.Add(DutyTaxPaymentTypes.BillThirdParty);

            return returnValue;
        }

        /// <summary>
        /// Returns list of return ServiceTypes that are available based on Origin, Destination and Return Type
        /// </summary>
        public static List<ServiceType> GetReturnServices(String originCountryCode, String destinationCountryCode, bool Residential, ReturnType returnType, bool SmartpostReturnsSupported)
        {
            // Both codes are upper-cased and trimmed once here, so " ca" matches "CA" in every
            // later comparison. A null code throws NullReferenceException before the list is
            // built.
            originCountryCode = originCountryCode.ToUpper().Trim();
            destinationCountryCode = destinationCountryCode.ToUpper().Trim();

            List<ServiceType> returnValue = new List<ServiceType>();

            // NONE is always index 0. When no service fits, the result is just [NONE].
            returnValue.Add(ServiceType.NONE);
            // The origin picks the branch: CA, US, or all other countries. Inside each branch the
            // destination and then the return type choose the services.
            if (originCountryCode.ToUpper() == "CA")
            {
                if (destinationCountryCode == "US") //CA to US
                {
                    // From CA to US, None and ReturnTag add nothing, so both return [NONE].
                    switch (returnType)
                    {
                        case ReturnType.None:
                            break;
                        case ReturnType.ReturnTag:
                            break;
                        case ReturnType.EmailLabel:
                        case ReturnType.Print:
                            // EmailLabel and Print share these six services, Ground included,
                            // seven entries with NONE.
                            returnValue.Add(ServiceType.InternationalFirst);
                            returnValue.Add(ServiceType.InternationalPriority);
                            returnValue.Add(ServiceType.InternationalEconomy);
                            returnValue.Add(ServiceType.InternationalPriorityFreight);
                            returnValue.Add(ServiceType.InternationalEconomyFreight);
                            returnValue.Add(ServiceType.Ground);
                            break;
                    }                                
                }
                else if (destinationCountryCode == "CA")//CA to CA
                {
                    switch (returnType)
                    {
                        case ReturnType.None:
                            break;
                        case ReturnType.ReturnTag:
                            // ReturnTag within Canada offers only Ground, giving [NONE, Ground].
                            returnValue.Add(ServiceType.Ground);
                            break;
                        case ReturnType.EmailLabel:
                        case ReturnType.Print:
                            // EmailLabel and Print within Canada give seven services.
                            returnValue.Add(ServiceType.FirstOvernight);
                            returnValue.Add(ServiceType.PriorityOvernight);
                            returnValue.Add(ServiceType.StandardOvernight);
                            returnValue.Add(ServiceType.TwoDay);
                            returnValue.Add(ServiceType.ExpressSaver);
                            returnValue.Add(ServiceType.OneDayFreight);
                            returnValue.Add(ServiceType.Ground);
                            break;
                    }
                }
                else //CA to International
                {
                    // This branch does not look at returnType. The five international services are
                    // added even for None or ReturnTag, giving six entries.
                    returnValue.Add(ServiceType.InternationalFirst);
                    returnValue.Add(ServiceType.InternationalPriority);
                    returnValue.Add(ServiceType.InternationalEconomy);
                    returnValue.Add(ServiceType.InternationalPriorityFreight);
                    returnValue.Add(ServiceType.InternationalEconomyFreight);
                }
            }
            else if (originCountryCode.ToUpper() == "US")
            {
                // US domestic returns are the only case where SmartPostReturns can appear.
                if (destinationCountryCode == "US")//US to US
                {
                    switch (returnType)
                    {
                        case ReturnType.None:
                            break;
                        case ReturnType.ReturnTag:
                            // ReturnTag gets the seven express, ground and freight services but
                            // never SmartPostReturns, eight entries with NONE.
                            returnValue.Add(ServiceType.PriorityOvernight);
                            returnValue.Add(ServiceType.StandardOvernight);
                            returnValue.Add(ServiceType.TwoDay);
                            returnValue.Add(ServiceType.TwoDayAM);
                            returnValue.Add(ServiceType.Ground);
                            returnValue.Add(ServiceType.TwoDayFreight);
                            returnValue.Add(ServiceType.ThreeDayFreight);
                            break;
                        case ReturnType.EmailLabel:
                            returnValue.Add(ServiceType.PriorityOvernight);
                            returnValue.Add(ServiceType.StandardOvernight);
                            returnValue.Add(ServiceType.TwoDay);
                            returnValue.Add(ServiceType.TwoDayAM);
                            returnValue.Add(ServiceType.Ground);
                            returnValue.Add(ServiceType.TwoDayFreight);
                            returnValue.Add(ServiceType.ThreeDayFreight);
                            // SmartPostReturns is added last, and only when the caller passes
                            // true. EmailLabel gives eight entries without it and nine with it.
                            if(SmartpostReturnsSupported)returnValue.Add(ServiceType.SmartPostReturns);
                            break;
                        case ReturnType.Print:
                            returnValue.Add(ServiceType.PriorityOvernight);
                            returnValue.Add(ServiceType.StandardOvernight);
                            returnValue.Add(ServiceType.TwoDay);
                            returnValue.Add(ServiceType.TwoDayAM);
                            returnValue.Add(ServiceType.Ground);
                            returnValue.Add(ServiceType.TwoDayFreight);
                            returnValue.Add(ServiceType.ThreeDayFreight);
                            // Print builds the same list as EmailLabel, including the
                            // SmartPostReturns rule.
                            if (SmartpostReturnsSupported) returnValue.Add(ServiceType.SmartPostReturns);
                            break;
                    }
                }
                else//US to International
                {
                    // Every non-US destination, CA included, is treated as international here.
                    // ReturnTag and None give [NONE].
                    switch (returnType)
                    {
                        case ReturnType.None:
                            break;
                        case ReturnType.ReturnTag:
                            break;
                        case ReturnType.EmailLabel:
                        case ReturnType.Print:
                            // These six services match the CA-to-US EmailLabel/Print list.
                            returnValue.Add(ServiceType.InternationalFirst);
                            returnValue.Add(ServiceType.InternationalPriority);
                            returnValue.Add(ServiceType.InternationalEconomy);
                            returnValue.Add(ServiceType.InternationalPriorityFreight);
                            returnValue.Add(ServiceType.InternationalEconomyFreight);
                            returnValue.Add(ServiceType.Ground);
                            break;
                    }
                }
            }
            else // All Other Countries
            {
                // Origins other than CA and US give [NONE] for None and ReturnTag. EmailLabel and
                // Print get four international services, without InternationalFirst or Ground.
                switch (returnType)
                {
                    case ReturnType.None:
                        break;
                    case ReturnType.ReturnTag:
                        break;
                    case ReturnType.EmailLabel:
                    case ReturnType.Print:
                        returnValue.Add(ServiceType.InternationalPriority);
                        returnValue.Add(ServiceType.InternationalEconomy);
                        returnValue.Add(ServiceType.InternationalPriorityFreight);
                        returnValue.Add(ServiceType.InternationalEconomyFreight);
                        break;
                }                
            }

            // The list order is the order services were added, with NONE first.
            return returnValue;
        }

        /// <summary>
        /// Returns list of ServiceTypes that are available for OneRate
        /// </summary>
        public static List<ServiceType> GetOneRateServices()
        {
            // The OneRate service list is fixed: NONE plus six express services, seven entries,
            // with no country check.
            List<ServiceType> returnValue = new List<ServiceType>();

            returnValue.Add(ServiceType.NONE);
            returnValue.Add(ServiceType.PriorityOvernight);
            returnValue.Add(ServiceType.StandardOvernight);
            returnValue.Add(ServiceType.TwoDay);
            returnValue.Add(ServiceType.TwoDayAM);
            returnValue.Add(ServiceType.FirstOvernight);
            returnValue.Add(ServiceType.ExpressSaver);

            return returnValue;
        }

        /// <summary>
        /// Lists the outbound services for an origin/destination pair. Both codes are trimmed and
        /// upper-cased, and null throws. Residential only adds HomeDelivery for US-to-US. RateAll
        /// changes the first entry. SmartPostSupported, true by default, gates every SmartPost
        /// service.
        /// </summary>
        public static List<ServiceType> GetServices(String originCountryCode, String destinationCountryCode, bool Residential, bool RateAll = false, bool SmartPostSupported = true)
        {
            originCountryCode = originCountryCode.ToUpper().Trim();
            destinationCountryCode = destinationCountryCode.ToUpper().Trim();

            List<ServiceType> returnValue = new List<ServiceType>();
            // Exactly one sentinel is added: AllServices when RateAll is true, otherwise NONE.
            // Index 0 is always one of the two.
            if (RateAll)
            {
                returnValue.Add(ServiceType.AllServices);
            }
            else
            {
                returnValue.Add(ServiceType.NONE);
            }
            
            if (originCountryCode.ToUpper() == "US")
            {
                if (destinationCountryCode == "US")//US to US
                {
                    // Example from US to US with Residential false and SmartPostSupported true:
                    // sentinel + 6 express + Ground + 4 freight + 4 SmartPost = 16 entries.
                    returnValue.Add(ServiceType.PriorityOvernight);
                    returnValue.Add(ServiceType.StandardOvernight);
                    returnValue.Add(ServiceType.TwoDay);
                    returnValue.Add(ServiceType.TwoDayAM);
                    returnValue.Add(ServiceType.FirstOvernight);
                    returnValue.Add(ServiceType.ExpressSaver);
                    // When Residential is true, HomeDelivery goes just before Ground, making 17
                    // entries in the example above.
                    if (Residential)
                        returnValue.Add(ServiceType.HomeDelivery);
                    returnValue.Add(ServiceType.Ground);
                    returnValue.Add(ServiceType.FirstOvernightFreight);
                    returnValue.Add(ServiceType.OneDayFreight);
                    returnValue.Add(ServiceType.TwoDayFreight);
                    returnValue.Add(ServiceType.ThreeDayFreight);
                    // When SmartPostSupported is false, the four SmartPost services are left out.
                    // The US-to-US example then has 12 entries.
                    if (SmartPostSupported)
                    {
                        returnValue.Add(ServiceType.SmartPostParcelPost);
                        returnValue.Add(ServiceType.SmartPostParcelSelect);
                        returnValue.Add(ServiceType.SmartPostMedia);
                        returnValue.Add(ServiceType.SmartPostBoundPrintedMatter);
                    }
                }
                else //US to International
                {
                    // Every non-US destination gets these thirteen international services first.
                    // Any extra entries below are appended after them.
                    returnValue.Add(ServiceType.InternationalPriority);
                    returnValue.Add(ServiceType.InternationalPriorityExpress);
                    returnValue.Add(ServiceType.PriraVikInternationalConnectPlus);
                    returnValue.Add(ServiceType.InternationalEconomy);
                    returnValue.Add(ServiceType.InternationalFirst);
                    returnValue.Add(ServiceType.InternationalEuropeFirst);
                    returnValue.Add(ServiceType.InternationalPriorityFreight);
                    returnValue.Add(ServiceType.InternationalEconomyFreight);
                    returnValue.Add(ServiceType.InternationalPriorityDirectDistribution);
                    returnValue.Add(ServiceType.InternationalEconomyDirectDistribution);
                    returnValue.Add(ServiceType.InternationalPriorityDirectDistributionFreight);
                    returnValue.Add(ServiceType.InternationalDirectDistributionSurfaceSolutions);
                    returnValue.Add(ServiceType.InternationalGroundDistribution);
                    if (destinationCountryCode == "CA")
                    {
                        // CA adds HomeDelivery and Ground whatever the Residential flag, giving 1
                        // + 13 + 2 = 16 entries.
                        returnValue.Add(ServiceType.HomeDelivery);
                        returnValue.Add(ServiceType.Ground);
                    }
                    else if (destinationCountryCode == "MX")
                    {
                        // MX gets the same two additions as CA.
                        returnValue.Add(ServiceType.HomeDelivery);
                        returnValue.Add(ServiceType.Ground);
                    }
                    else if (destinationCountryCode == "PR")
                    {
                        // PR adds HomeDelivery and Ground, plus two SmartPost services when
                        // supported: 16 or 18 entries.
                        returnValue.Add(ServiceType.HomeDelivery);
                        returnValue.Add(ServiceType.Ground);
                        if (SmartPostSupported)
                        {
                            returnValue.Add(ServiceType.SmartPostParcelPost);
                            returnValue.Add(ServiceType.SmartPostParcelSelect);
                        }
                    }
                    else if (destinationCountryCode == "GU" || destinationCountryCode == "VI")
                    {
                        // GU and VI get no ground services, only the two SmartPost services when
                        // supported.
                        if (SmartPostSupported)
                        {
                            returnValue.Add(ServiceType.SmartPostParcelPost);
                            returnValue.Add(ServiceType.SmartPostParcelSelect);
                        }
                    }
                }
            }
            else if (originCountryCode == "CA")
            {
                // Within Canada there are seven services, with no HomeDelivery or SmartPost
                // whatever the flags say.
                if (destinationCountryCode == "CA")//CA to CA
                {
                    returnValue.Add(ServiceType.FirstOvernight);
                    returnValue.Add(ServiceType.PriorityOvernight);
                    returnValue.Add(ServiceType.StandardOvernight);
                    returnValue.Add(ServiceType.TwoDay);
                    returnValue.Add(ServiceType.ExpressSaver);
                    returnValue.Add(ServiceType.OneDayFreight);
                    returnValue.Add(ServiceType.Ground);
                }
                else//CA to International
                {
                    if (destinationCountryCode == "US")
                    {
                        // From CA to US there are five services, Ground included, six entries with
                        // the sentinel.
                        returnValue.Add(ServiceType.InternationalPriority);
                        returnValue.Add(ServiceType.InternationalEconomy);
                        returnValue.Add(ServiceType.InternationalFirst);
                        returnValue.Add(ServiceType.InternationalPriorityFreight);
                        returnValue.Add(ServiceType.Ground);
                    }
                    else
                    {
                        // From CA to any other destination, the two distribution services replace
                        // Ground. There is no InternationalEconomyFreight here.
                        returnValue.Add(ServiceType.InternationalPriority);
                        returnValue.Add(ServiceType.InternationalEconomy);
                        returnValue.Add(ServiceType.InternationalFirst);
                        returnValue.Add(ServiceType.InternationalPriorityFreight);
                        returnValue.Add(ServiceType.InternationalPriorityDirectDistribution);
                        returnValue.Add(ServiceType.InternationalEconomyDirectDistribution);
                    }                    
                }
            }
            else if (originCountryCode == "GB")
            {
                if (destinationCountryCode == "GB")//GB to GB
                {
                    // Within GB only the next-day, deferred and next-day freight services are
                    // offered.
                    returnValue.Add(ServiceType.NextDayEarlyMorning);
                    returnValue.Add(ServiceType.NextDayMidMorning);
                    returnValue.Add(ServiceType.NextDayAfternoon);
                    returnValue.Add(ServiceType.NextDayEndOfDay);
                    returnValue.Add(ServiceType.DistanceDeferred);
                    returnValue.Add(ServiceType.PriraVikNextDayFreight);
                }
                else //GB to International
                {
                    // From GB to any other destination there are six international services,
                    // InternationalEuropeFirst first.
                    returnValue.Add(ServiceType.InternationalEuropeFirst);
                    returnValue.Add(ServiceType.InternationalFirst);
                    returnValue.Add(ServiceType.InternationalPriority);
                    returnValue.Add(ServiceType.InternationalEconomy);
                    returnValue.Add(ServiceType.InternationalPriorityFreight);
                    returnValue.Add(ServiceType.InternationalEconomyFreight);
                }
            }
            else
            {
                // Any other origin gets the same four international services whatever the
                // destination, even when it is the same country.
                returnValue.Add(ServiceType.InternationalPriority);
                returnValue.Add(ServiceType.InternationalEconomy);
                returnValue.Add(ServiceType.InternationalPriorityFreight);
                returnValue.Add(ServiceType.InternationalEconomyFreight);
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the list of PackageTypes for OneRate request
        /// </summary>
        public static List<Enum> GetOneRatePackageTypes(ServiceType service)
        {
            // The list is typed as Enum so it matches the type GetPackageTypes returns. The same
            // eight entries come back on every call.
            List<Enum> returnValue = new List<System.Enum>();

            // NONE is index 0, followed by the seven OneRate packages, from Envelope up to
            // ExtraLargeBox.
            returnValue.Add(PackageTypes.NONE);
            returnValue.Add(PackageTypes.Envelope);
            returnValue.Add(PackageTypes.Pak);
            returnValue.Add(PackageTypes.Tube);
            returnValue.Add(PackageTypes.SmallBox);
            returnValue.Add(PackageTypes.MediumBox);
            returnValue.Add(PackageTypes.LargeBox);
            returnValue.Add(PackageTypes.ExtraLargeBox);

            return returnValue;
        }

        /// <summary>
        /// Gets the list of PackageTypes for shipping and rating
        /// </summary>
        public static List<Enum> GetPackageTypes(ServiceType service, String sender, String recipient)
        {
            // The list holds Enum values because it may mix PackageTypes with
            // AdmissibilityPackageType codes. Callers must check each entry's runtime type before
            // casting.
            List<Enum> returnValue = new List<System.Enum>();

            // NONE is always index 0, including after the admissibility swap below.
            returnValue.Add(PackageTypes.NONE);

            switch (service)
            {
                // Ground, SmartPost, ground distribution and international mail services allow
                // only the customer's own packaging.
                case ServiceType.HomeDelivery:
                case ServiceType.Ground:
                case ServiceType.SmartPostParcelSelect:
                case ServiceType.SmartPostBoundPrintedMatter:
                case ServiceType.SmartPostMedia:
                case ServiceType.SmartPostParcelPost:
                case ServiceType.SmartPostReturns:
                case ServiceType.InternationalGroundDistribution:
                case ServiceType.InternationalMailServiceStandard:
                case ServiceType.InternationalMailServicePremium:
                case ServiceType.InternationalMailServiceMailView:
                    returnValue.Add(PackageTypes.CustomerPackaging);
                    break;
                // International parcel services add the carrier's envelope, pak, tube and the two
                // kilogram boxes: seven entries before any admissibility swap.
                case ServiceType.InternationalFirst:
                case ServiceType.InternationalEuropeFirst:
                case ServiceType.InternationalEconomy:
                case ServiceType.InternationalEconomyDirectDistribution:
                case ServiceType.InternationalPriorityDirectDistribution:
                case ServiceType.InternationalPriority:
                    returnValue.Add(PackageTypes.CustomerPackaging);
                    returnValue.Add(PackageTypes.Envelope);
                    returnValue.Add(PackageTypes.Pak);
                    returnValue.Add(PackageTypes.Tube);
                    returnValue.Add(PackageTypes.TenKgBox);
                    returnValue.Add(PackageTypes.TwentyFiveKgBox);
                    break;
                // Freight services allow only CustomerPackaging, giving [NONE, CustomerPackaging].
                case ServiceType.OneDayFreight:
                case ServiceType.TwoDayFreight:
                case ServiceType.ThreeDayFreight:
                case ServiceType.InternationalPriorityFreight:
                case ServiceType.InternationalEconomyFreight:
                case ServiceType.InternationalPriorityDirectDistributionFreight:
                    returnValue.Add(PackageTypes.CustomerPackaging);
                    break;
                // The default label shares this body with PriorityOvernight, so every service not
                // listed above gets these four package types.
                default:
                case ServiceType.PriorityOvernight:
                    returnValue.Add(PackageTypes.CustomerPackaging);
                    returnValue.Add(PackageTypes.Envelope);
                    returnValue.Add(PackageTypes.Pak);
                    returnValue.Add(PackageTypes.Tube);
                    break;
            }

            // The three international mail services skip the admissibility swap and keep [NONE,
            // CustomerPackaging] for every country pair.
            if(service!= ServiceType.InternationalMailServicePremium && 
                service != ServiceType.InternationalMailServiceMailView && 
                service != ServiceType.InternationalMailServiceStandard)
            {
                // && binds tighter than ||, so the test is: any non-CA sender shipping to CA, or a
                // CA or MX sender shipping to US or PR. The codes are compared as passed, with no
                // trimming or case change.
                if ((recipient == "CA") && (sender != "CA") || (((sender == "CA") || (sender == "MX")) && (recipient == "US" || recipient == "PR")))
                {
                    // Remove takes out the one CustomerPackaging entry, and 21 admissibility codes
                    // are appended. Ground from US to CA becomes NONE plus 21 codes, 22 entries.
                    // InternationalPriority from CA to US keeps NONE and its five carrier
                    // packages, 27 entries.
                    returnValue.Remove(PackageTypes.CustomerPackaging);
                    returnValue.Add(AdmissibilityPackageType.BAG);
                    returnValue.Add(AdmissibilityPackageType.BBL);
                    returnValue.Add(AdmissibilityPackageType.BSK);
                    returnValue.Add(AdmissibilityPackageType.BOX);
                    returnValue.Add(AdmissibilityPackageType.BXT);
                    returnValue.Add(AdmissibilityPackageType.BDL);
                    returnValue.Add(AdmissibilityPackageType.CTN);
                    returnValue.Add(AdmissibilityPackageType.CAS);
                    returnValue.Add(AdmissibilityPackageType.CNT);
                    returnValue.Add(AdmissibilityPackageType.CRT);
                    returnValue.Add(AdmissibilityPackageType.CYL);
                    returnValue.Add(AdmissibilityPackageType.DRM);
                    returnValue.Add(AdmissibilityPackageType.ENV);
                    returnValue.Add(AdmissibilityPackageType.PKG);
                    returnValue.Add(AdmissibilityPackageType.PAL);
                    returnValue.Add(AdmissibilityPackageType.PLT);
                    returnValue.Add(AdmissibilityPackageType.PCS);
                    returnValue.Add(AdmissibilityPackageType.REL);
                    returnValue.Add(AdmissibilityPackageType.SKD);
                    returnValue.Add(AdmissibilityPackageType.TNK);
                    returnValue.Add(AdmissibilityPackageType.TBE);
                }
            }

            // The result keeps insertion order: NONE, the carrier packaging for the service, then
            // any admissibility codes.
            return returnValue;
        }
    }
}
