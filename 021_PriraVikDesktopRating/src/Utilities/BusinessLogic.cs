/*
 * Builds the list of special services a user may pick for a service type and a sender/recipient
 * country pair. One static method starts a new list and adds Returns when both countries are "US".
 * It then switches on the service type: most cases add a fixed set chosen by the country pair, and
 * several remove Returns again. Returns survives only for OneDayFreight, TwoDayFreight, the three
 * LP freight types, the five types with no options, and the default case. Nothing is shared
 * between calls, and the caller owns the returned list.
 */
using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.Rating.Enums;

using SpecialServiceTypes = PriraVik.Desktop.Rating.Enums.SpecialServiceTypes;
namespace PriraVik.Desktop.Rating.Utilities
{
    /// <summary>
    /// Contains method that displays/offers appropriate available special service type for a service/country/country combination
    /// </summary>
    public static class BusinessLogic
    {
        /// <summary>
        /// Country codes are compared with ==, so matching is exact and case-sensitive: "us"
        /// matches nothing, and a null country fails each test without throwing. Any service type
        /// not named in a case falls to default, which adds at least eight services for every
        /// country pair.
        /// </summary>
        public static List<SpecialServiceTypes> GetSpecialServiceTypes(ServiceType s, String senderCountry, string recipientCountry)
        {
            // A fresh list per call, filled in insertion order. Apart from the Returns removals
            // below, entries are only appended, and no case adds the same value twice.
            List<SpecialServiceTypes> requestedServices = new List<SpecialServiceTypes>();
            // Returns is offered up front for domestic US shipments. Cases that do not allow it
            // take it back out with Remove, which does nothing when it was never added.
            if (recipientCountry == "US" && senderCountry == "US")
            {
                requestedServices.Add(SpecialServiceTypes.Returns);
            }

            switch (s)
            {

                // OneDayFreight ignores the countries: every pair gets these five, and a US-to-US
                // shipment also keeps Returns, giving six entries.
                case ServiceType.OneDayFreight:
                    requestedServices.Add(SpecialServiceTypes.Alcohol);
                    requestedServices.Add(SpecialServiceTypes.DryIce);
                    requestedServices.Add(SpecialServiceTypes.NonStandardPackage);
                    requestedServices.Add(SpecialServiceTypes.HomeDeliveryOptions);
                    requestedServices.Add(SpecialServiceTypes.SignatureOptions);
                    break;
                // TwoDayFreight has four outcomes. US-US gets Returns plus five, CA-CA gets three
                // including COD, and US-to-CA gets seven with COD and BrokerSelect. Every other
                // pair, including CA-to-US, gets the US-to-CA list without COD, six entries.
                case ServiceType.TwoDayFreight:
                    if (recipientCountry == "US" && senderCountry == "US")
                    {
                        requestedServices.Add(SpecialServiceTypes.Alcohol);
                        requestedServices.Add(SpecialServiceTypes.DryIce);
                        requestedServices.Add(SpecialServiceTypes.HazMat);
                        requestedServices.Add(SpecialServiceTypes.NonStandardPackage);
                        requestedServices.Add(SpecialServiceTypes.SignatureOptions);
                    }
                    else if (recipientCountry == "CA" && senderCountry == "CA")
                    {
                        requestedServices.Add(SpecialServiceTypes.COD);
                        requestedServices.Add(SpecialServiceTypes.DryIce);
                        requestedServices.Add(SpecialServiceTypes.NonStandardPackage);
                    }
                    else
                    {
                        if (senderCountry == "US" && recipientCountry == "CA")
                        {
                            requestedServices.Add(SpecialServiceTypes.Alcohol);
                            requestedServices.Add(SpecialServiceTypes.COD);
                            requestedServices.Add(SpecialServiceTypes.DryIce);
                            requestedServices.Add(SpecialServiceTypes.HazMat);
                            requestedServices.Add(SpecialServiceTypes.NonStandardPackage);
                            requestedServices.Add(SpecialServiceTypes.BrokerSelect);
                            requestedServices.Add(SpecialServiceTypes.SignatureOptions);
                        }
                        else
                        {
                            requestedServices.Add(SpecialServiceTypes.Alcohol);
                            requestedServices.Add(SpecialServiceTypes.DryIce);
                            requestedServices.Add(SpecialServiceTypes.HazMat);
                            requestedServices.Add(SpecialServiceTypes.NonStandardPackage);
                            requestedServices.Add(SpecialServiceTypes.BrokerSelect);
                            requestedServices.Add(SpecialServiceTypes.SignatureOptions);
                        }
                    }
                    break;
                // TwoDay, TwoDayAM and ExpressSaver share one body, and only the two domestic
                // pairs get options. Any cross-border or foreign pair returns an empty list,
                // because Returns is added only for US-US and that branch removes it.
                case ServiceType.TwoDay:
                case ServiceType.TwoDayAM:
                case ServiceType.ExpressSaver:
                    if (recipientCountry == "US" && senderCountry == "US")
                    {
                        requestedServices.Add(SpecialServiceTypes.Alcohol);
                        requestedServices.Add(SpecialServiceTypes.DryIce);
                        requestedServices.Add(SpecialServiceTypes.HoldAtLocation);
                        requestedServices.Add(SpecialServiceTypes.PriorityAlert);
                        requestedServices.Add(SpecialServiceTypes.SaturdayDelivery);
                        requestedServices.Add(SpecialServiceTypes.SignatureOptions);
                        requestedServices.Add(SpecialServiceTypes.InsidePickup);
                        requestedServices.Add(SpecialServiceTypes.InsideDelivery);
                        // Example: TwoDay from US to US yields Alcohol, DryIce, HoldAtLocation,
                        // PriorityAlert, SaturdayDelivery, SignatureOptions, InsidePickup and
                        // InsideDelivery; Returns, added first, is gone.
                        requestedServices.Remove(SpecialServiceTypes.Returns);
                    }
                    else if (recipientCountry == "CA" && senderCountry == "CA")
                    {
                        requestedServices.Add(SpecialServiceTypes.COD);
                        requestedServices.Add(SpecialServiceTypes.DryIce);
                        requestedServices.Add(SpecialServiceTypes.PriorityAlert);
                        requestedServices.Add(SpecialServiceTypes.SaturdayDelivery);
                        requestedServices.Add(SpecialServiceTypes.SignatureOptions);
                        requestedServices.Add(SpecialServiceTypes.BrokerSelect);
                        requestedServices.Add(SpecialServiceTypes.HoldAtLocation);
                    }
                    break;
                // StandardOvernight follows the same pattern: US-US and CA-CA get six services
                // each, and any other pair gets an empty list.
                case ServiceType.StandardOvernight:
                    if (recipientCountry == "US" && senderCountry == "US")
                    {
                        requestedServices.Add(SpecialServiceTypes.Alcohol);
                        requestedServices.Add(SpecialServiceTypes.DryIce);
                        requestedServices.Add(SpecialServiceTypes.PriorityAlert);
                        requestedServices.Add(SpecialServiceTypes.SaturdayDelivery);
                        requestedServices.Add(SpecialServiceTypes.SignatureOptions);
                        // Removing Returns partway through does not disturb the order, because it
                        // was the first entry; HoldAtLocation still lands last.
                        requestedServices.Remove(SpecialServiceTypes.Returns);
                        requestedServices.Add(SpecialServiceTypes.HoldAtLocation);
                    }
                    else if (recipientCountry == "CA" && senderCountry == "CA")
                    {
                        requestedServices.Add(SpecialServiceTypes.DryIce);
                        requestedServices.Add(SpecialServiceTypes.PriorityAlert);
                        requestedServices.Add(SpecialServiceTypes.SaturdayDelivery);
                        requestedServices.Add(SpecialServiceTypes.SignatureOptions);
                        requestedServices.Add(SpecialServiceTypes.BrokerSelect);
                        requestedServices.Add(SpecialServiceTypes.HoldAtLocation);
                    }
                    break;
                // These three overnight types never keep Returns, since both branches remove it. A
                // US-US shipment therefore ends with the six services of the else branch.
                case ServiceType.PriorityOvernight:
                case ServiceType.FirstOvernight:
                case ServiceType.FirstOvernightFreight:
                    // && binds tighter than ||, so this reads (CA recipient and US sender) or (CA
                    // recipient and CA sender): a shipment to Canada from the US or Canada. Those
                    // get COD on top of the else list, seven entries. Every other pair, US-US
                    // included, takes the else branch.
                    if (recipientCountry == "CA" && senderCountry == "US" || recipientCountry == "CA" && senderCountry == "CA")
                    {
                        requestedServices.Add(SpecialServiceTypes.COD);
                        requestedServices.Add(SpecialServiceTypes.PriorityAlert);
                        requestedServices.Add(SpecialServiceTypes.SaturdayDelivery);
                        requestedServices.Add(SpecialServiceTypes.SignatureOptions);
                        requestedServices.Add(SpecialServiceTypes.InsidePickup);
                        requestedServices.Add(SpecialServiceTypes.InsideDelivery);
                        requestedServices.Remove(SpecialServiceTypes.Returns);
                        requestedServices.Add(SpecialServiceTypes.HoldAtLocation);
                    }
                    else
                    {
                        requestedServices.Add(SpecialServiceTypes.PriorityAlert);
                        requestedServices.Add(SpecialServiceTypes.SaturdayDelivery);
                        requestedServices.Add(SpecialServiceTypes.SignatureOptions);
                        requestedServices.Add(SpecialServiceTypes.InsidePickup);
                        requestedServices.Add(SpecialServiceTypes.InsideDelivery);
                        requestedServices.Remove(SpecialServiceTypes.Returns);
                        requestedServices.Add(SpecialServiceTypes.HoldAtLocation);
                    }
                    break;
                // The three LP freight types get the same 21 services whatever the countries, plus
                // Returns for US-US, 22 entries in all.
                case ServiceType.PRIRAVIK_1_DAY_FREIGHT_LP:
                case ServiceType.PRIRAVIK_2_DAY_FREIGHT_LP:
                case ServiceType.PRIRAVIK_3_DAY_FREIGHT_LP:
                    requestedServices.Add(SpecialServiceTypes.CallBeforeDelivery);
                    requestedServices.Add(SpecialServiceTypes.FreezableProtection);
                    requestedServices.Add(SpecialServiceTypes.LimitedAccessPickup);
                    requestedServices.Add(SpecialServiceTypes.LimitedAccessDelivery);
                    requestedServices.Add(SpecialServiceTypes.GuaranteedPlus);
                    requestedServices.Add(SpecialServiceTypes.Poison);
                    requestedServices.Add(SpecialServiceTypes.ResidentialPickup);
                    requestedServices.Add(SpecialServiceTypes.SingleShipment);
                    requestedServices.Add(SpecialServiceTypes.DoNotStackPallets);
                    requestedServices.Add(SpecialServiceTypes.LiftGateRequired);
                    requestedServices.Add(SpecialServiceTypes.ResidentialDelivery);
                    requestedServices.Add(SpecialServiceTypes.DoNotBreakDownPallet);
                    requestedServices.Add(SpecialServiceTypes.TopLoadOnly);
                    requestedServices.Add(SpecialServiceTypes.OversizeExtremeLength);
                    requestedServices.Add(SpecialServiceTypes.LiftgateAtDelivery);
                    requestedServices.Add(SpecialServiceTypes.LiftgateAtPickup);
                    requestedServices.Add(SpecialServiceTypes.InsideDelivery);
                    requestedServices.Add(SpecialServiceTypes.InsidePickup);
                    requestedServices.Add(SpecialServiceTypes.COD);
                    requestedServices.Add(SpecialServiceTypes.OverLength);
                    requestedServices.Add(SpecialServiceTypes.FreightDirectOptions);
                    break;
                // These five types offer no special services of their own: the result is just
                // Returns for US-US and empty for any other pair.
                case ServiceType.HomeDelivery:
                case ServiceType.GROUND_HOME_DELIVERY_STANDARD:
                case ServiceType.SMART_POST:
                case ServiceType.InternationalEconomy:
                case ServiceType.INTERNATIONAL_ECONOMY_PLUS:
                    break;
                // Every service type without its own case lands here and gets one of three fixed
                // sets, chosen by the country pair.
                default:
                    if (recipientCountry == "US" && senderCountry == "US")
                    {
                        requestedServices.Add(SpecialServiceTypes.Alcohol);
                        requestedServices.Add(SpecialServiceTypes.DangerousGoods);
                        requestedServices.Add(SpecialServiceTypes.DryIce);
                        requestedServices.Add(SpecialServiceTypes.NonStandardPackage);
                        requestedServices.Add(SpecialServiceTypes.PriorityAlert);
                        requestedServices.Add(SpecialServiceTypes.SaturdayDelivery);
                        requestedServices.Add(SpecialServiceTypes.SignatureOptions);
                        // US-US gets Returns plus eight. HomeDeliveryOptions is offered only in
                        // this branch of the default case.
                        requestedServices.Add(SpecialServiceTypes.HomeDeliveryOptions);
                    }
                    else if (recipientCountry == "CA" && senderCountry == "CA" || recipientCountry == "CA" && senderCountry == "US")
                    {
                        requestedServices.Add(SpecialServiceTypes.Alcohol);
                        requestedServices.Add(SpecialServiceTypes.COD);
                        requestedServices.Add(SpecialServiceTypes.DangerousGoods);
                        requestedServices.Add(SpecialServiceTypes.DryIce);
                        requestedServices.Add(SpecialServiceTypes.NonStandardPackage);
                        requestedServices.Add(SpecialServiceTypes.PriorityAlert);
                        requestedServices.Add(SpecialServiceTypes.SaturdayDelivery);
                        requestedServices.Add(SpecialServiceTypes.SignatureOptions);
                        requestedServices.Add(SpecialServiceTypes.BrokerSelect);
                    }
                    else
                    {
                        // Any other pair, CA-to-US and non-North-American codes included, gets the
                        // Canada list minus COD: eight entries.
                        requestedServices.Add(SpecialServiceTypes.Alcohol);
                        requestedServices.Add(SpecialServiceTypes.DangerousGoods);
                        requestedServices.Add(SpecialServiceTypes.DryIce);
                        requestedServices.Add(SpecialServiceTypes.NonStandardPackage);
                        requestedServices.Add(SpecialServiceTypes.PriorityAlert);
                        requestedServices.Add(SpecialServiceTypes.SaturdayDelivery);
                        requestedServices.Add(SpecialServiceTypes.SignatureOptions);
                        requestedServices.Add(SpecialServiceTypes.BrokerSelect);
                    }
                    break;
            }

            // The list may be empty but is never null.
            return requestedServices;
        }

    }
}
