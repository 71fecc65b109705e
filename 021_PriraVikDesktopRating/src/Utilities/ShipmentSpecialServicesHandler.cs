/*
 * Builds the list of special services shown on the rating screen for the current shipment.
 * SetAllowedSpecialServices stores the screen in _screen, which every helper reads, and then
 * branches on shipment type. LTL freight and Ground LTL Plus use the DOMESTICLTL service type, and
 * all other shipments use the selected service type. Each branch clears the caller's collection,
 * asks BusinessLogic for the allowed types, and builds one item per type. An item is kept only if
 * FilterSpecialService accepts it, and that call also copies the screen's current selections into
 * it. The non-LTL branch also adds SmartPost, drops Saturday delivery on some ship dates, and
 * recomputes the SmartPost-rate flag.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.Rating.Enums;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Rating.BusinessObjects.Controls;
using PriraVik.Rating.BusinessObjects.Enums;

using System;
using System.Collections.Generic;
using System.Linq;

using SpecialServiceTypes = PriraVik.Desktop.Rating.Enums.SpecialServiceTypes;
using ShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType;
namespace PriraVik.Desktop.Rating.Utilities
{
    public class ShipmentSpecialServicesHandler
    {
        /// <summary>
        /// This field is replaced by the screen passed to each SetAllowedSpecialServices call. The
        /// private helpers read only this field, so they must run after that assignment.
        /// </summary>
        private RatingScreenInformation _screen = new RatingScreenInformation();

        /// <summary>
        ///  set the allowed special service types
        /// </summary>
        /// <param name="specialServices"></param>
        /// <returns></returns>
        public bool SetAllowedSpecialServices(ref SortedObservableCollection<RatingSpecialService> specialServices, RatingScreenInformation screen, bool smartPostRateVisible)
        {
            // This assignment must come first, because both branches read _screen rather than the
            // screen parameter.
            _screen = screen;

            // if LTL shipment, setting special services with LTL list and codes
            if (screen.SelectedShipmentType == ShipmentType.LTL_Freight
                || screen.SelectedShipmentType == ShipmentType.GroundLTLPlus)
            {
                SetAllowedSpecialServicesLTL(ref specialServices);
            }
            else
            {
                // The non-LTL result replaces the flag the caller passed in.
                smartPostRateVisible = SetAllowedSpecialServicesNonLTL(ref specialServices, smartPostRateVisible);
            }

            return smartPostRateVisible;
        }

        private void SetAllowedSpecialServicesLTL(ref SortedObservableCollection<RatingSpecialService> specialServices)
        {
            // Clearing first means items from an earlier call never survive a change of shipment
            // type.
            specialServices.Clear();

            // determine the the allowed special service
            List<SpecialServiceTypes> allowedSpecialServiceTypes = new List<SpecialServiceTypes>();
            // Both country selections are dereferenced for their codes, so neither may be null.
            allowedSpecialServiceTypes = BusinessLogic.GetSpecialServiceTypes(ServiceType.DOMESTICLTL, _screen.SelectedSenderCountry.Code, _screen.SelectedRecipientCountry.Code);

            // remove the Returns option because Return Shipment directly
            if (allowedSpecialServiceTypes.Count > 0 && allowedSpecialServiceTypes[0] == SpecialServiceTypes.Returns)
            {
                // Only index 0 is checked, so a Returns entry elsewhere in the list stays.
                allowedSpecialServiceTypes.RemoveAt(0);
            }

            // loop through each special service type allowed for this shipment
            foreach (SpecialServiceTypes special in allowedSpecialServiceTypes)
            {
                // add the RatingSpecialService
                RatingSpecialService ratingSpecialService = GetRatingSpecialServiceBySpecialServiceTypeLTL(special);

                // FilterSpecialService both decides and mutates. It sets IsEnabled and the
                // selected values from the screen before the item is added.
                if (FilterSpecialService(ratingSpecialService))
                {
                    specialServices.Add(ratingSpecialService);
                }
            }
        }

        /// <summary>
        /// This is the LTL counterpart of GetRatingSpecialServiceBySpecialServiceType. It adds a
        /// combo for FreightDirectOptions, but it never sets SpecialServiceLevel and has no cases
        /// for PriorityAlert, BrokerSelect or the Alcohol tooltip.
        /// </summary>
        private RatingSpecialService GetRatingSpecialServiceBySpecialServiceTypeLTL(SpecialServiceTypes special)
        {
            RatingSpecialService ratingSpecialService = new RatingSpecialService();

            ratingSpecialService.SpecialServiceType = special;
            // The display name starts as the enum name; FilterSpecialService can replace it later,
            // as it does for COD.
            ratingSpecialService.SpecialServiceName = special.ToString();

            switch (ratingSpecialService.SpecialServiceType)
            {
                case SpecialServiceTypes.FreightDirectOptions:
                    ratingSpecialService.IsComboBox = true;
                    ratingSpecialService.ComboBoxItemsDisplay.Clear();
                    // The combo lists every enum member except the one whose name is "NONE",
                    // compared case-insensitively.
                    foreach (FreightDirectType freightDirectType in Enum.GetValues(typeof(FreightDirectType)))
                    {
                        if (freightDirectType.ToString().ToUpper() != "NONE")
                        {
                            ratingSpecialService.ComboBoxItemsDisplay.Add(freightDirectType);
                        }
                    }
                    break;
                case SpecialServiceTypes.InsidePickup:
                    break;
                case SpecialServiceTypes.InsideDelivery:
                    break;
                case SpecialServiceTypes.HomeDeliveryOptions:
                    ratingSpecialService.IsComboBox = true;
                    ratingSpecialService.ComboBoxItemsDisplay.Clear();
                    foreach (HomeDeliveryType homeDeliveryType in Enum.GetValues(typeof(HomeDeliveryType)))
                    {
                        if (homeDeliveryType.ToString().ToUpper() != "NONE")
                        {
                            ratingSpecialService.ComboBoxItemsDisplay.Add(homeDeliveryType);
                        }
                    }
                    break;
                case SpecialServiceTypes.HoldAtLocation:
                    break;
                case SpecialServiceTypes.SignatureOptions:
                    ratingSpecialService.IsComboBox = true;
                    ratingSpecialService.ComboBoxItemsDisplay.Clear();
                    foreach (SignatureTypes signatureType in Enum.GetValues(typeof(SignatureTypes)))
                    {
                        // The Contains check keeps a value from being listed twice, which
                        // Enum.GetValues produces when two member names share one value.
                        if (signatureType.ToString().ToUpper() != "NONE" && !ratingSpecialService.ComboBoxItemsDisplay.Contains(signatureType))
                        {
                            ratingSpecialService.ComboBoxItemsDisplay.Add(signatureType);
                        }
                    }
                    break;
                case SpecialServiceTypes.Returns:
                    ratingSpecialService.IsComboBox = true;
                    ratingSpecialService.ComboBoxItemsDisplay.Clear();
                    foreach (ReturnType returnType in Enum.GetValues(typeof(ReturnType)))
                    {
                        if (returnType.ToString().ToUpper() != "NONE")
                        {
                            ratingSpecialService.ComboBoxItemsDisplay.Add(returnType);
                        }
                    }
                    break;
                case SpecialServiceTypes.COD:

                    //To the U.S. only 

                    if (_screen.SelectedShipmentType == ShipmentType.LTL_Freight
                                  || _screen.SelectedShipmentType == ShipmentType.GroundLTLPlus)
                    {
                        ratingSpecialService.IsTextBox = true;
                        break;
                    }

                    break;
                case SpecialServiceTypes.Alcohol:
                    break;
                case SpecialServiceTypes.SmartPost:
                    ratingSpecialService.IsHyperLink = true;
                    break;
                default:
                    break;
            }

            return ratingSpecialService;
        }

        /// <summary>
        /// This is the path for package, ground freight and other non-LTL shipments. The incoming
        /// flag is overwritten on every branch at the end.
        /// </summary>
        private bool SetAllowedSpecialServicesNonLTL(ref SortedObservableCollection<RatingSpecialService> specialServices, bool smartPostRateVisisble)
        {
            List<SpecialServiceTypes> allowedSpecialServiceTypes = new List<SpecialServiceTypes>();
            allowedSpecialServiceTypes = BusinessLogic.GetSpecialServiceTypes(_screen.SelectedServiceType, _screen.SelectedSenderCountry.Code, _screen.SelectedRecipientCountry.Code);

            // Adds Returns, InsideDelivery, InsidePickup and HoldAtLocation when missing. This
            // happens for any service type whose name contains "FREIGHT", or for a Ground Freight
            // shipment with no service chosen.
            if (_screen.SelectedServiceType.ToString().ToUpper().Contains("FREIGHT") ||
                (_screen.SelectedServiceType == ServiceType.NONE && _screen.SelectedShipmentType == ShipmentType.GroundFreight))
            {
                if (!allowedSpecialServiceTypes.Contains(SpecialServiceTypes.Returns))
                {
                    allowedSpecialServiceTypes.Add(SpecialServiceTypes.Returns);
                }

                if (!allowedSpecialServiceTypes.Contains(SpecialServiceTypes.InsideDelivery))
                {
                    allowedSpecialServiceTypes.Add(SpecialServiceTypes.InsideDelivery);
                }

                if (!allowedSpecialServiceTypes.Contains(SpecialServiceTypes.InsidePickup))
                {
                    allowedSpecialServiceTypes.Add(SpecialServiceTypes.InsidePickup);
                }

                if (!allowedSpecialServiceTypes.Contains(SpecialServiceTypes.HoldAtLocation))
                {
                    allowedSpecialServiceTypes.Add(SpecialServiceTypes.HoldAtLocation);
                }
            }
            // The list is cleared only after the allowed types are settled. Unlike the LTL path,
            // it clears after the BusinessLogic call rather than before.
            specialServices.Clear();

            SpecialServices localServices = new SpecialServices();

            // loop through all allowed Special Services Types

            foreach (SpecialServiceTypes special in allowedSpecialServiceTypes)
            {
                // Ground Freight never shows signature or home-delivery options, even when
                // BusinessLogic lists them.
                if ((special == SpecialServiceTypes.SignatureOptions) || (special == SpecialServiceTypes.HomeDeliveryOptions))
                {
                    if (_screen.SelectedShipmentType == ShipmentType.GroundFreight)
                    {
                        continue;
                    }
                }
                // add the RatingSpecialService
                RatingSpecialService ratingSpecialService = GetRatingSpecialServiceBySpecialServiceType(special);

                // Types that FilterSpecialService does not handle, such as HazMat, are dropped
                // here.
                if (FilterSpecialService(ratingSpecialService))
                {
                    specialServices.Add(ratingSpecialService);
                }
            }
            // Add spetial service Smart Post to the Special Service list only displayed on DOMESTIC US shipper and recipient
            if ((_screen.SelectedShipmentType == ShipmentType.Package) && (_screen.SelectedRecipientCountry.Code == "US" && _screen.SelectedSenderCountry.Code == "US")
                     && (_screen.SelectedServiceType == ServiceType.NONE || _screen.SelectedServiceType.ToString().ToUpper().Contains("SMARTPOST")))
            {
                // SmartPost is built directly and added without FilterSpecialService, so it is
                // enabled outright rather than from screen state.
                RatingSpecialService ratingSpecialSmartPostService = new RatingSpecialService();

                ratingSpecialSmartPostService.SpecialServiceType = SpecialServiceTypes.SmartPost;
                ratingSpecialSmartPostService.SpecialServiceName = SpecialServiceTypes.SmartPost.ToString();
                ratingSpecialSmartPostService.IsComboBox = false;
                ratingSpecialSmartPostService.IsTextBox = false;
                ratingSpecialSmartPostService.IsHyperLink = true;
                ratingSpecialSmartPostService.IsEnabled = true;

                specialServices.Add(ratingSpecialSmartPostService);
            }
            //Saturday delivery should not be available for same day services
            if (specialServices.Count > 0)
            {
                // Saturday delivery is removed when the ship date is neither Thursday nor Friday
                // and Returns is not allowed. For example, a Tuesday date without Returns drops
                // it, while any Friday date keeps it.
                if ((_screen.SelectedShipDate.DayOfWeek != DayOfWeek.Thursday) && (_screen.SelectedShipDate.DayOfWeek != DayOfWeek.Friday))
                {
                    if (!allowedSpecialServiceTypes.Contains(SpecialServiceTypes.Returns))
                    {
                        specialServices.Remove(specialServices.FirstOrDefault(k => k.SpecialServiceType == SpecialServiceTypes.SaturdayDelivery));
                    }
                }
            }

            // check if special case for Smart Post
            if (_screen.SelectedServiceType == ServiceType.SmartPostParcelSelect
                  || _screen.SelectedServiceType == ServiceType.SmartPostParcelSelect
                  || _screen.SelectedServiceType == ServiceType.SmartPostParcelPost
                  || _screen.SelectedServiceType == ServiceType.SmartPostBoundPrintedMatter
                  || _screen.SelectedServiceType == ServiceType.SmartPostMedia
                  || _screen.SelectedServiceType == ServiceType.NONE)
            {
                if ((_screen.SelectedRecipientCountry.Code == "US") && (_screen.SelectedSenderCountry.Code == "US"))
                {
                    smartPostRateVisisble = true;
                }
                else
                {
                    smartPostRateVisisble = false;
                }
            }
            else
            {
                smartPostRateVisisble = false;
            }

            return smartPostRateVisisble;
        }

        /// <summary>
        /// Returns true to keep the item and sets its enabled state and selections from _screen.
        /// Types missing from the switch fall to default and are rejected. Listed types are
        /// accepted, and then the check at the end can still reject some of them.
        /// </summary>
        private bool FilterSpecialService(RatingSpecialService ratingSpecialService)
        {
            bool isAdded = false;

            switch (ratingSpecialService.SpecialServiceType)
            {
                case SpecialServiceTypes.BrokerSelect:
                    // BrokerSelect is always kept; only its enabled state depends on a broker type
                    // being chosen.
                    if (_screen.BrokerClearanceBrokerageType != BrokerType.None)
                    {
                        ratingSpecialService.IsEnabled = true;
                    }
                    isAdded = true;
                    break;
                case SpecialServiceTypes.Alcohol:
                    // Alcohol is kept even when it is not enabled on the screen; it simply stays
                    // unenabled.
                    if (_screen.IsAlcoholEnabled)
                    {
                        ratingSpecialService.IsEnabled = true;
                    }
                    isAdded = true;
                    break;
                case SpecialServiceTypes.COD:
                    if (_screen.IsCODEnabled)
                    {
                        ratingSpecialService.IsEnabled = true;

                        // set the COD value for LTL
                        if (_screen.CODAmount > 0)
                        {
                            ratingSpecialService.SelectedValue = _screen.CODAmount.ToString();
                        }
                    }

                    //To the U.S. only 
                    if (_screen.SelectedShipmentType == ShipmentType.LTL_Freight
                               || _screen.SelectedShipmentType == ShipmentType.GroundLTLPlus)
                    {
                        // For LTL shipments, this label replaces the enum name so the text box
                        // reads as an amount prompt.
                        ratingSpecialService.SpecialServiceName = "C.O.D.Amount  $";
                    }

                    isAdded = true;
                    break;
                case SpecialServiceTypes.DryIce:
                case SpecialServiceTypes.DryIceLANNEVEL:
                case SpecialServiceTypes.DangerousGoods:
                case SpecialServiceTypes.SaturdayDelivery:
                case SpecialServiceTypes.NonStandardPackage:
                case SpecialServiceTypes.SmartPost:
                case SpecialServiceTypes.InsidePickup:
                case SpecialServiceTypes.InsideDelivery:
                case SpecialServiceTypes.CallBeforeDelivery:
                case SpecialServiceTypes.FreezableProtection:
                case SpecialServiceTypes.LimitedAccessPickup:
                case SpecialServiceTypes.LimitedAccessDelivery:
                case SpecialServiceTypes.GuaranteedPlus:
                case SpecialServiceTypes.OversizeExtremeLength:
                case SpecialServiceTypes.LiftgateAtDelivery:
                case SpecialServiceTypes.LiftgateAtPickup:
                case SpecialServiceTypes.HoldAtLocation:
                case SpecialServiceTypes.OverLength:
                    isAdded = true;
                    break;
                case SpecialServiceTypes.SignatureOptions:
                    // For each combo type, a None selection still sets SelectedComboBoxValue to
                    // None but leaves IsEnabled untouched; any other choice enables the item and
                    // selects that value.
                    if (_screen.SelectedSignatureType == SignatureTypes.None)
                    {
                        ratingSpecialService.SelectedComboBoxValue = SignatureTypes.None;
                    }
                    else
                    {
                        ratingSpecialService.IsEnabled = true;
                        ratingSpecialService.SelectedComboBoxValue = _screen.SelectedSignatureType;
                    }
                    isAdded = true;
                    break;
                case SpecialServiceTypes.HomeDeliveryOptions:
                    if (_screen.SelectedHomeDeliveryType == HomeDeliveryType.None)
                    {
                        ratingSpecialService.SelectedComboBoxValue = HomeDeliveryType.None;
                    }
                    else
                    {
                        ratingSpecialService.IsEnabled = true;
                        ratingSpecialService.SelectedComboBoxValue = _screen.SelectedHomeDeliveryType;
                    }
                    isAdded = true;
                    break;
                case SpecialServiceTypes.Returns:
                    // Any chosen return type enables the item.
                    if (_screen.SelectedReturnType != ReturnType.None)
                    {
                        ratingSpecialService.IsEnabled = true;
                    }

                    // return tag not supported for freight
                    if (_screen.SelectedReturnType == ReturnType.ReturnTag
                         && _screen.SelectedShipmentType == ShipmentType.GroundFreight)
                    {
                        // On Ground Freight, ReturnTag is shown as None, because the builder
                        // leaves ReturnTag out of the freight combo list.
                        ratingSpecialService.SelectedComboBoxValue = ReturnType.None;
                    }
                    else
                    {
                        ratingSpecialService.SelectedComboBoxValue = _screen.SelectedReturnType;
                    }
                    isAdded = true;
                    break;
                case SpecialServiceTypes.PriorityAlert:
                    if (_screen.PriorityAlertType == PriorityAlertType.None)
                    {
                        ratingSpecialService.SelectedComboBoxValue = PriorityAlertType.None;
                    }
                    else
                    {
                        ratingSpecialService.IsEnabled = true;
                        ratingSpecialService.SelectedComboBoxValue = _screen.PriorityAlertType;
                    }
                    isAdded = true;
                    break;
                case SpecialServiceTypes.FreightDirectOptions:
                    if (_screen.SelectedFreightDirectType == FreightDirectType.None)
                    {
                        ratingSpecialService.SelectedComboBoxValue = FreightDirectType.None;
                    }
                    else
                    {
                        ratingSpecialService.IsEnabled = true;
                        ratingSpecialService.SelectedComboBoxValue = _screen.SelectedFreightDirectType;
                    }
                    isAdded = true;
                    break;
                default:
                    break;
            }

            // This second check rejects types that the switch accepted.
            if (isAdded)
            {
                if ((ratingSpecialService.SpecialServiceType == SpecialServiceTypes.DryIce) ||
                         (ratingSpecialService.SpecialServiceType == SpecialServiceTypes.DryIceLANNEVEL) ||
                         (ratingSpecialService.SpecialServiceType == SpecialServiceTypes.DangerousGoods) ||
                         (ratingSpecialService.SpecialServiceType == SpecialServiceTypes.NonStandardPackage))
                {
                    // Dry ice, both dry-ice variants, dangerous goods and non-standard package
                    // never reach the list, whatever the switch decided.
                    isAdded = false;
                }
                else if (ratingSpecialService.SpecialServiceType == SpecialServiceTypes.OversizeExtremeLength)
                {
                    // Oversize extreme length is kept for every shipment type except Ground LTL
                    // Plus.
                    if (_screen.SelectedShipmentType == ShipmentType.GroundLTLPlus)
                    {
                        isAdded = false;
                    }
                }
            }

            return isAdded;
        }

        /// <summary>
        /// This is the non-LTL item builder. The first switch picks the control kind and fills the
        /// combo items; the second switch marks package-level types.
        /// </summary>
        private RatingSpecialService GetRatingSpecialServiceBySpecialServiceType(SpecialServiceTypes special)
        {
            RatingSpecialService ratingSpecialService = new RatingSpecialService();

            ratingSpecialService.SpecialServiceType = special;
            ratingSpecialService.SpecialServiceName = special.ToString();

            switch (ratingSpecialService.SpecialServiceType)
            {
                case SpecialServiceTypes.PriorityAlert:
                    ratingSpecialService.IsComboBox = true;
                    ratingSpecialService.ComboBoxItemsDisplay.Clear();
                    // Priority alert lists every member except the one named "NONE", just as the
                    // other combos do.
                    foreach (PriorityAlertType priorityType in Enum.GetValues(typeof(PriorityAlertType)))
                    {
                        if (priorityType.ToString().ToUpper() != "NONE")
                        {
                            ratingSpecialService.ComboBoxItemsDisplay.Add(priorityType);
                        }
                    }
                    break;
                case SpecialServiceTypes.BrokerSelect:
                    // BrokerSelect shows as a link rather than an input.
                    ratingSpecialService.IsHyperLink = true;
                    break;
                case SpecialServiceTypes.HomeDeliveryOptions:
                    ratingSpecialService.IsComboBox = true;
                    ratingSpecialService.ComboBoxItemsDisplay.Clear();
                    foreach (HomeDeliveryType homeDeliveryType in Enum.GetValues(typeof(HomeDeliveryType)))
                    {
                        if (homeDeliveryType.ToString().ToUpper() != "NONE")
                        {
                            ratingSpecialService.ComboBoxItemsDisplay.Add(homeDeliveryType);
                        }
                    }
                    break;
                case SpecialServiceTypes.SignatureOptions:
                    ratingSpecialService.IsComboBox = true;
                    ratingSpecialService.ComboBoxItemsDisplay.Clear();
                    foreach (SignatureTypes signatureType in Enum.GetValues(typeof(SignatureTypes)))
                    {
                        if (signatureType.ToString().ToUpper() != "NONE" && !ratingSpecialService.ComboBoxItemsDisplay.Contains(signatureType))
                        {
                            ratingSpecialService.ComboBoxItemsDisplay.Add(signatureType);
                        }
                    }
                    break;
                case SpecialServiceTypes.Returns:
                    ratingSpecialService.IsComboBox = true;
                    ratingSpecialService.ComboBoxItemsDisplay.Clear();
                    foreach (ReturnType returnType in Enum.GetValues(typeof(ReturnType)))
                    {
                        if (returnType.ToString().ToUpper() != "NONE")
                        {
                            //return tag not supported for freight
                            if (_screen.SelectedShipmentType == ShipmentType.GroundFreight)
                            {
                                // On Ground Freight, the member named "RETURNTAG" is left out of
                                // the combo in addition to None.
                                if (returnType.ToString().ToUpper().Trim() != "RETURNTAG")
                                    ratingSpecialService.ComboBoxItemsDisplay.Add(returnType);
                            }
                            else
                            {
                                ratingSpecialService.ComboBoxItemsDisplay.Add(returnType);
                            }
                        }
                    }
                    break;
                case SpecialServiceTypes.COD:

                    //To the U.S. only 
                    if (_screen.SelectedShipmentType == ShipmentType.LTL_Freight
                               || _screen.SelectedShipmentType == ShipmentType.GroundLTLPlus)
                    {
                        // Only the two LTL shipment types get a text box for COD. Other shipments
                        // get an item with neither combo nor text box.
                        ratingSpecialService.IsTextBox = true;
                        break;
                    }

                    break;
                case SpecialServiceTypes.SmartPost:
                    ratingSpecialService.IsHyperLink = true;
                    break;
                case SpecialServiceTypes.Alcohol:
                    // Alcohol is the only type that gets a visible tooltip.
                    DisplayToolTip(ref ratingSpecialService);
                    break;
                default:
                    break;
            }
            // HazMat, dry ice, their variants, non-standard package and SmartPost non-machineable
            // are marked package-level. All other types keep the level set by the
            // RatingSpecialService constructor.
            switch (ratingSpecialService.SpecialServiceType)
            {
                case SpecialServiceTypes.HazMat:
                case SpecialServiceTypes.HazMatLANNEVEL:
                case SpecialServiceTypes.DryIce:
                case SpecialServiceTypes.DryIceLANNEVEL:
                case SpecialServiceTypes.NonStandardPackage:
                case SpecialServiceTypes.SmartPostNonMachineable:
                    ratingSpecialService.SpecialServiceLevel = SpecialServiceLevelType.Package;
                    break;
                default:
                    break;
            }

            return ratingSpecialService;
        }

        private void DisplayToolTip(ref RatingSpecialService ratingSpecialService)
        {
            // Only the flag is set here; the tooltip content is not.
            ratingSpecialService.IsToolTipVisible = true;
        }
    }
}
