/*
 * Builds, for one process item, the list of extra input fields the GUI offers for whichever scans
 * that item's record requests. The single method tests the flags on item.Record.ScansRequested in
 * a fixed order: custom scan date, HAL, STAT14, POD/PODEDR, PUP, PODEDR, the PUX group, STAT68,
 * DEX7, DEX8, DEX17, Dex01 and Dex03. For each set flag it appends AdditionalDataItem entries
 * whose starting values come from the record, from constants or from the current clock. Several
 * blocks first search the list for a key an earlier block may already have added, so the block
 * order decides which entry is kept and where it sits. Apart from the passed item, the only
 * view-model state it reads is Configuration.CustomScanDate.
 */
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.GUI.Models;
using PriraVik.Beacon.GUI.Views;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Beacon.GUI.ViewModels
{
    public partial class MainViewModel : ViewModelBase, IMainViewModel
    {
        /// <summary>
        /// Returns a new list on every call, so the caller owns it and may change it freely. The
        /// result comes from a chain of independent if-blocks, one per scan flag or group of flags,
        /// and several flags may be set at once. Each block appends its fields to the end of the
        /// list, so entries appear in block order and then in the order written inside each block.
        /// A field's kind is shown by ObjectType together with whichever member is filled: Value
        /// for text, EnumValue for enum choices, ValueBool for one flag, AllowedValues for a fixed
        /// choice list, and MultiSelect with MultiSelectItems for check lists. If no flag is set
        /// and the custom date is off, the list comes back empty.
        /// </summary>
        private List<AdditionalDataItem> CreateAdditionalDataItemList(ProcessItem item)
        {
            // Accumulator for every block below. The duplicate checks later on search this same
            // list, so an entry added here by an earlier block stops a later guarded block from
            // adding its own copy.
            List<AdditionalDataItem> additionalDataItems = new List<AdditionalDataItem>();

            // Only this field depends on configuration and not on the record. Its value is the
            // local time at the moment the list is built, turned into text with DateTime's default
            // ToString, so its format follows the current culture. The field is still typed as
            // DateTime for the view.
            if (Configuration.CustomScanDate)
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Scan Date / Time",
                    ObjectType = typeof(DateTime),
                    UniqueKey = "CUSTOM_SCAN_DATE",
                    Value = DateTime.Now.ToString()
                });

            // The HAL block adds five fields. Comment and shipper name are filled from the record,
            // the recipient type is an enum choice, and recipient name and phone number always
            // start empty whatever the record holds.
            if (item.Record.ScansRequested.HAL)
            {
                // Copies the record's HAL comment as the field's starting text.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "HAL Comment",
                    ObjectType = typeof(string),
                    UniqueKey = "HAL_COMMENT",
                    Value = item.Record.HALComment
                });
                // Copies the record's HAL shipper name as starting text, under its own key.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "HAL Shipper Name/Number",
                    ObjectType = typeof(string),
                    UniqueKey = "HAL_SHIPPER_NAME",
                    Value = item.Record.HALShipperName
                });
                // Enum field: it sets EnumValue instead of Value, with ObjectType naming the enum,
                // NameType, whose members are the choices.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "HAL Type",
                    ObjectType = typeof(NameType),
                    UniqueKey = "HAL_RECIPIENT_TYPE",
                    EnumValue = item.Record.HALRecipientNameType
                });
                // Starts empty on every build. Nothing from the record is used here, so a value
                // typed earlier is not restored by this method.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "HAL Recipient Name (Company)",
                    ObjectType = typeof(string),
                    UniqueKey = "HAL_RECIPIENT_NAME",
                    Value = ""
                });
                // Also starts empty each time, like the recipient name above.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "HAL Recipient Phone Number",
                    ObjectType = typeof(string),
                    UniqueKey = "HAL_RECIPIENT_PHONE_NUMBER",
                    Value = ""
                });
            }
            // STAT14 adds the comment, return tracking number, authorization name and return
            // reason.
            if (item.Record.ScansRequested.STAT14)
            {
                // The comment is added only if no STAT_COMMENT entry is in the list yet. At this
                // point only the custom date and HAL blocks have run, and neither uses that key.
                // The STAT68 block further down adds STAT_COMMENT with no check of its own.
                if (additionalDataItems.Where(k => k.UniqueKey == "STAT_COMMENT").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Stat 14 Comment",
                        ObjectType = typeof(string),
                        UniqueKey = "STAT_COMMENT",
                        Value = item.Record.STAT_Comment
                    });

                // The return tracking number always starts empty.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Return Tracking Number",
                    ObjectType = typeof(string),
                    UniqueKey = "STAT14_RETURN_TRACKING_NUMBER",
                    Value = ""
                });
                // The authorization name starts from the record's STAT return name.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Authorization Name",
                    ObjectType = typeof(string),
                    UniqueKey = "STAT14_AUTHORIZATION_NAME",
                    Value = item.Record.Scan_STAT_ReturnName
                });
                // Enum field over Stat14Codes, starting at the record's STAT14 return status.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Return Reason",
                    ObjectType = typeof(Stat14Codes),
                    UniqueKey = "STAT14_RETURN_CODE",
                    EnumValue = item.Record.Scan_STAT_Stat14ReturnStatus
                });
            }
            // This block runs for plain POD and for PODEDR alike. A PODEDR item therefore gets
            // these three fields here and its EDR fields later, in the separate PODEDR block.
            if (item.Record.ScansRequested.POD || item.Record.ScansRequested.PODEDR)
            {
                // Route number copied from the record as text.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "POD Route",
                    ObjectType = typeof(string),
                    UniqueKey = "POD_ROUTE_NUMBER",
                    Value = item.Record.PODRouteNumber
                });
                // Uses the DexDeliveryLocation enum, the same enum type as the DEX location fields
                // further down, but under its own key POD_DELIVERY_LOCATION_TYPE.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "POD Delivery Location",
                    ObjectType = typeof(DexDeliveryLocation),
                    UniqueKey = "POD_DELIVERY_LOCATION_TYPE",
                    EnumValue = item.Record.PODLocationType
                });
                // The recipient name always starts empty, whatever the record holds.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "POD Recipient Name",
                    ObjectType = typeof(string),
                    UniqueKey = "POD_RECIEVED_NAME",
                    Value = ""
                });
            }
            // PUP adds the destination city, destination postal code, dispatch number and a
            // multi-select list of chargeable codes.
            if (item.Record.ScansRequested.PUP)
            {
                // The key is used exactly as spelled here. Code that looks fields up by key must
                // match this spelling, and the PUX23 block reuses the postal key below.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Destination City",
                    ObjectType = typeof(string),
                    UniqueKey = "PUP_DESTNATION_CITY",
                    Value = item.Record.DestinationCityName
                });
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Destination Postal",
                    ObjectType = typeof(string),
                    UniqueKey = "PUP_DESTNATION_LOCATION_CODE",
                    Value = item.Record.DestinationLocationCode
                });
                // Copies the record's dispatch number, the same source the PUX block later copies
                // under the key PUX_DISPATCH_NUMBER.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Dispatch Number",
                    ObjectType = typeof(string),
                    UniqueKey = "PUP_DISPATCH_NUMBER",
                    Value = item.Record.CosmosDispatchNumber
                });
                // Builds a fresh list with one selectable entry per chargeable code on the record,
                // in the record's order.
                var list = new List<MultipleItem>();
                // An empty ChargeableCode collection yields an empty list, and the field is still
                // added.
                foreach (var code in item.Record.ChargeableCode)
                {
                    // Each entry keeps the code's Selected state and shows the number and
                    // description joined by a spaced hyphen. For example, Number 12 and
                    // Description "Extra" give "12 - Extra".
                    list.Add(new MultipleItem()
                    {
                        Selected = code.Selected,
                        Value = code.Number + " - " + code.Description
                    });
                }
                // Multi-select field. ObjectType is string and the choices live in
                // MultiSelectItems, with Value left unset.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Chargeable Codes",
                    ObjectType = typeof(string),
                    UniqueKey = "CHARGEABLE_CODES",
                    MultiSelect = true,
                    MultiSelectItems = list
                });
            }
            // Extra fields for PODEDR only. They follow the shared POD fields and the PUP block in
            // the list.
            if (item.Record.ScansRequested.PODEDR)
            {
                // The signature record number always starts empty.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Signature Record No.",
                    ObjectType = typeof(string),
                    UniqueKey = "POD_EDR_SIGNATURE_NUMBER",
                    Value = ""
                });
                // The EDR line number defaults to the constant "01" and is not read from the
                // record.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "EDR Line No.",
                    ObjectType = typeof(string),
                    UniqueKey = "POD_EDR_LINE_NUMBER",
                    Value = "01"
                });
                // The EDR delivery address starts empty. The PUX23 block below adds another entry
                // under this same key with a different label.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "EDR Delivery Addresss",
                    ObjectType = typeof(string),
                    UniqueKey = "POD_EDR_DELIVERY_ADDRESS",
                    Value = ""
                });
            }

            // The PUX block runs if any of PUX46, PUX23 or Pux26 is set. Inside it, some fields
            // are common to all three and others depend on which one is set. With only PUX46 set,
            // the item gets delivery city, drop box number, comment, dispatch number and service
            // code.
            if (item.Record.ScansRequested.PUX46 || item.Record.ScansRequested.PUX23 || item.Record.ScansRequested.Pux26)
            {
                // The delivery city is filled from DestinationCityName, the same record value the
                // PUP destination city uses, but under its own key.
                if (additionalDataItems.Where(k => k.UniqueKey == "PUX_DELIVERY_CITY").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Delivery City",
                        ObjectType = typeof(string),
                        UniqueKey = "PUX_DELIVERY_CITY",
                        Value = item.Record.DestinationCityName
                    });
                // PUX23 adds a postal field and an address field. It reuses the keys
                // PUP_DESTNATION_LOCATION_CODE and POD_EDR_DELIVERY_ADDRESS with PUX labels and no
                // check for entries already in the list. When PUP or PODEDR is also set, the list
                // holds two entries under each of those keys.
                if (item.Record.ScansRequested.PUX23)
                {
                    // Same key and same source value as the PUP destination postal field, shown
                    // here as "Delivery Postal".
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Delivery Postal",
                        ObjectType = typeof(string),
                        UniqueKey = "PUP_DESTNATION_LOCATION_CODE",
                        Value = item.Record.DestinationLocationCode
                    });
                    // Always starts empty, like the PODEDR address that shares this key.
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Delivery Addresss",
                        ObjectType = typeof(string),
                        UniqueKey = "POD_EDR_DELIVERY_ADDRESS",
                        Value = ""
                    });
                }
                // The drop box number is added once per build, taken from the record's
                // PUXDropBoxNumber.
                if (additionalDataItems.Where(k => k.UniqueKey == "PUX_DROP_BOX_NUMBER").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Drop Box No.",
                        ObjectType = typeof(string),
                        UniqueKey = "PUX_DROP_BOX_NUMBER",
                        Value = item.Record.PUXDropBoxNumber
                    });
                // The PUX comment uses its own key, so it sits apart from the STAT comment and
                // from the DEX comments.
                if (additionalDataItems.Where(k => k.UniqueKey == "PUX_COMMENT").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Comment",
                        ObjectType = typeof(string),
                        UniqueKey = "PUX_COMMENT",
                        Value = item.Record.PUXComment
                    });
                // Added without a check. It copies the same dispatch number as the PUP field,
                // under the key PUX_DISPATCH_NUMBER.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Dispatch Number",
                    ObjectType = typeof(string),
                    UniqueKey = "PUX_DISPATCH_NUMBER",
                    Value = item.Record.CosmosDispatchNumber
                });
                // The service code is passed through exactly as stored, with no change. The STAT68
                // block adds another SERVICE_CODE entry in which "00" becomes empty, so both flags
                // together give two entries with this key.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Service Code",
                    ObjectType = typeof(string),
                    UniqueKey = "SERVICE_CODE",
                    Value = item.Record.BaseServiceCode
                });
                // The routed flag appears here only for Pux26. The STAT68 block adds the same key
                // again when STAT68 is set.
                if (item.Record.ScansRequested.Pux26)
                {
                    // Marked as a bool field but stored as text through ToString, not through
                    // ValueBool as the Dex01 signature flag is. Readers of this key must therefore
                    // parse the text.
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Pkg. Routed Later",
                        ObjectType = typeof(bool),
                        UniqueKey = "PUX_ROUTED",
                        Value = item.Record.PackagesRouted.ToString()
                    });
                }
                // Builds the chargeable codes list the same way the PUP block does, but only for
                // PUX23. If PUP is also set, CHARGEABLE_CODES appears twice, each entry with its
                // own copy of the list.
                if (item.Record.ScansRequested.PUX23)
                {
                    var list = new List<MultipleItem>();
                    foreach (var code in item.Record.ChargeableCode)
                    {
                        list.Add(new MultipleItem()
                        {
                            Selected = code.Selected,
                            Value = code.Number + " - " + code.Description
                        });
                    }
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Chargeable Codes",
                        ObjectType = typeof(string),
                        UniqueKey = "CHARGEABLE_CODES",
                        MultiSelect = true,
                        MultiSelectItems = list
                    });
                }
                // Special handling codes apply to PUX23 and Pux26 but not PUX46. Each code becomes
                // a "Number - Description" entry that keeps its Selected state.
                if (item.Record.ScansRequested.PUX23 || item.Record.ScansRequested.Pux26)
                {
                    var list = new List<MultipleItem>();
                    foreach (var code in item.Record.SpecialHandlingCodes)
                    {
                        list.Add(new MultipleItem()
                        {
                            Selected = code.Selected,
                            Value = code.Number + " - " + code.Description
                        });
                    }
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Special Handling",
                        ObjectType = typeof(string),
                        UniqueKey = "SPECIAL_HANDLING_CODES",
                        MultiSelect = true,
                        MultiSelectItems = list
                    });
                }
                // PUX23 alone also gets an extra-hours choice and a package type enum.
                if (item.Record.ScansRequested.PUX23)
                {
                    // Allowed choices for extra hours. The loop runs from 1 while i is below 99,
                    // so the list holds the 98 strings "1" to "98". The starting value comes from
                    // the record's ExtraHours through ToString, and this method does not check it
                    // against the list.
                    List<string> lstExtraLabourHours = new List<string>();
                    for (int i = 1; i < 99; i++) lstExtraLabourHours.Add(i.ToString());
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Extra Hours",
                        ObjectType = typeof(string),
                        UniqueKey = "EXTRA_LABOUR_HOURS",
                        AllowedValues = lstExtraLabourHours,
                        Value = item.Record.ExtraHours.ToString()
                    });
                    // Default used when the record's package type cannot be converted or matches
                    // no member of the enum.
                    PackageType selectedPackageType = PackageType.One;
                    // The record's package type is converted to an int and compared with the
                    // numeric value of each PackageType member. For example, a value that converts
                    // to 3 selects the member whose underlying value is 3. Any exception, whether
                    // a failed conversion or an enum value outside the Int16 range, is swallowed.
                    // In that case the selection keeps whatever it held when the exception was
                    // thrown, which is One unless a match came first.
                    try
                    {
                        int iPackageType = Convert.ToInt32(item.Record.PackageType);
                        foreach (var pt in Enum.GetValues(typeof(PackageType)))
                        {
                            // Enum members are boxed values, so Convert reads their underlying
                            // number through IConvertible. The result is widened to int for the
                            // comparison.
                            int iPT = Convert.ToInt16(pt);
                            // No break follows a match. If several members share a number, the
                            // last one in GetValues order wins.
                            if (iPackageType == iPT) selectedPackageType = (PackageType)pt;
                        }
                    }
                    catch (Exception) { }
                    
                    // The resolved member is offered as an enum field over PackageType.
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Package Type",
                        ObjectType = typeof(PackageType),
                        UniqueKey = "PUX_PACKAGE_TYPE",
                        EnumValue = selectedPackageType
                    });
                }
            }
            // STAT68 adds a comment, a delivery date, a HAL postal code, a service code, a
            // commitment code, a URSA code, a routed flag and special handling codes. None of them
            // is checked against earlier entries.
            if (item.Record.ScansRequested.STAT68)
            {
                // Added even when STAT14 already placed a STAT_COMMENT entry, so with both flags
                // set the key appears twice, each filled from the same STAT_Comment.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Comment",
                    ObjectType = typeof(string),
                    UniqueKey = "STAT_COMMENT",
                    Value = item.Record.STAT_Comment
                });
                // The label asks for month and day. The value is copied from the record's
                // DeliveryDate as given, with no format check here.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Delivery Date (MMdd)",
                    ObjectType = typeof(string),
                    UniqueKey = "STAT68_DELIVERY_DATE",
                    Value = item.Record.DeliveryDate
                });
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "HAL Postal Code",
                    ObjectType = typeof(string),
                    UniqueKey = "STAT68_HAL_POSTAL",
                    Value = item.Record.HalPostalCode
                });
                // A stored service code of "00" is shown as an empty field, and any other code
                // passes through unchanged. For example, "00" becomes "", while "05" stays "05".
                var svcCode = item.Record.BaseServiceCode;
                if (svcCode == "00") svcCode = "";
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Service Code",
                    ObjectType = typeof(string),
                    UniqueKey = "SERVICE_CODE",
                    Value = svcCode
                });
                // These two keys contain a space rather than an underscore, and lookups by key
                // must use them exactly as written.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Commitment Code",
                    ObjectType = typeof(string),
                    UniqueKey = "COMMITMENT CODE",
                    Value = item.Record.CommitmentCode
                });
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "URSA Code",
                    ObjectType = typeof(string),
                    UniqueKey = "URSA CODE",
                    Value = item.Record.URSACode
                });
                // Same key and same text conversion as the Pux26 routed field, labelled "Routed"
                // here.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Routed",
                    ObjectType = typeof(bool),
                    UniqueKey = "PUX_ROUTED",
                    Value = item.Record.PackagesRouted.ToString()
                });
                // Special handling codes are built again for STAT68 from the same record
                // collection. With STAT68 and PUX23 or Pux26 set together, SPECIAL_HANDLING_CODES
                // occurs twice.
                var list = new List<MultipleItem>();
                foreach (var code in item.Record.SpecialHandlingCodes)
                {
                    list.Add(new MultipleItem()
                    {
                        Selected = code.Selected,
                        Value = code.Number + " - " + code.Description
                    });
                }
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Special Handling",
                    ObjectType = typeof(string),
                    UniqueKey = "SPECIAL_HANDLING_CODES",
                    MultiSelect = true,
                    MultiSelectItems = list
                });
            }
            // DEX7 adds location, route and refusal reason with no checks. It runs first among the
            // DEX blocks, so its location and route entries are the ones the later DEX blocks find
            // and skip.
            if (item.Record.ScansRequested.DEX7)
            {
                // Enum field over DexDeliveryLocation, starting at the record's DEX delivery
                // location.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Del. Location",
                    ObjectType = typeof(DexDeliveryLocation),
                    UniqueKey = "DEX_LOCATION_CODE",
                    EnumValue = item.Record.DexDeliveryLocation
                });
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Route No.",
                    ObjectType = typeof(string),
                    UniqueKey = "DEX_ROUTE_NUMBER",
                    Value = item.Record.DexRouteNumber
                });
                // The refusal reason is a plain text field holding the record's value, not an enum
                // choice.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Refuse Reason",
                    ObjectType = typeof(string),
                    UniqueKey = "DEX_REFUSAL_CODE",
                    Value = item.Record.DexRefusalReason
                });
            }
            // Every DEX8 field is guarded. With DEX7 also set, location and route are already
            // present, so this block adds only the reattempt time.
            if (item.Record.ScansRequested.DEX8)
            {
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_LOCATION_CODE").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Del. Location",
                        ObjectType = typeof(DexDeliveryLocation),
                        UniqueKey = "DEX_LOCATION_CODE",
                        EnumValue = item.Record.DexDeliveryLocation
                    });
                // Skipped when DEX7 already supplied the route number.
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_ROUTE_NUMBER").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Route No.",
                        ObjectType = typeof(string),
                        UniqueKey = "DEX_ROUTE_NUMBER",
                        Value = item.Record.DexRouteNumber
                    });
                // No earlier block adds this key, so DEX8 always adds it. DEX17's own check then
                // finds it.
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_REATTEMPT_TIME").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Reattempt Time",
                        ObjectType = typeof(string),
                        UniqueKey = "DEX_REATTEMPT_TIME",
                        Value = item.Record.DEXReattemptTime
                    });
            }
            // DEX17 reuses the route and reattempt time when an earlier DEX block supplied them.
            // It always adds reattempt date, recipient name and recipient address, without checks.
            if (item.Record.ScansRequested.DEX17)
            {
                // Added only if neither DEX7 nor DEX8 put a route number in the list.
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_ROUTE_NUMBER").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Route No.",
                        ObjectType = typeof(string),
                        UniqueKey = "DEX_ROUTE_NUMBER",
                        Value = item.Record.DexRouteNumber
                    });
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_REATTEMPT_TIME").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Reattempt Time",
                        ObjectType = typeof(string),
                        UniqueKey = "DEX_REATTEMPT_TIME",
                        Value = item.Record.DEXReattemptTime
                    });
                // The reattempt date is filled from the record's FutureDeliveryDate as text.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Reattempt Date",
                    ObjectType = typeof(string),
                    UniqueKey = "DEX_REATTEMPT_DATE",
                    Value = item.Record.FutureDeliveryDate
                });
                // Added without a check. The later Dex01 and Dex03 blocks look for this key and
                // skip their own recipient name when it is present.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Recipient Name",
                    ObjectType = typeof(string),
                    UniqueKey = "DEX_CONTACT_NAME",
                    Value = item.Record.DEXRecipientName
                });
                // Added without a check, and the Dex03 block's guard then skips its address.
                additionalDataItems.Add(new AdditionalDataItem()
                {
                    Description = "Recipient Address",
                    ObjectType = typeof(string),
                    UniqueKey = "DEX_ADDRESS",
                    Value = item.Record.DEXRecipientAddress
                });
            }
            // Every Dex01 field is guarded, so any of them that an earlier DEX block supplied is
            // kept from that block, with its position unchanged.
            if (item.Record.ScansRequested.Dex01)
            {
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_ROUTE_NUMBER").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Route No.",
                        ObjectType = typeof(string),
                        UniqueKey = "DEX_ROUTE_NUMBER",
                        Value = item.Record.DexRouteNumber
                    });
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_LOCATION_CODE").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Del. Location",
                        ObjectType = typeof(DexDeliveryLocation),
                        UniqueKey = "DEX_LOCATION_CODE",
                        EnumValue = item.Record.DexDeliveryLocation
                    });
                // Package location, signature flag and release number keys are written in mixed
                // case. Only this block uses them, so their checks find nothing and always add
                // them.
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_Package_Location").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Package Left At",
                        ObjectType = typeof(string),
                        UniqueKey = "DEX_Package_Location",
                        Value = item.Record.DexPlacePackageLeft
                    });
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_CONTACT_NAME").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Recipient Name",
                        ObjectType = typeof(string),
                        UniqueKey = "DEX_CONTACT_NAME",
                        Value = item.Record.DEXRecipientName
                    });
                // Unlike the routed fields, this flag fills ValueBool directly from the record
                // instead of storing text.
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_SignedFlag").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Signature Flag",
                        ObjectType = typeof(bool),
                        UniqueKey = "DEX_SignedFlag",
                        ValueBool = item.Record.DexSignatureFlag
                    });
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_ReleaseNumber").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Release Number/Name",
                        ObjectType = typeof(string),
                        UniqueKey = "DEX_ReleaseNumber",
                        Value = item.Record.DexReleaseNumber
                    });
            }
            // Dex03 is the last block. Route, address and recipient name are taken from earlier
            // DEX blocks when present, and the shipper name, postal code and comments follow.
            if (item.Record.ScansRequested.Dex03)
            {
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_ROUTE_NUMBER").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Route No.",
                        ObjectType = typeof(string),
                        UniqueKey = "DEX_ROUTE_NUMBER",
                        Value = item.Record.DexRouteNumber
                    });
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_ADDRESS").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Recipient Address",
                        ObjectType = typeof(string),
                        UniqueKey = "DEX_ADDRESS",
                        Value = item.Record.DEXRecipientAddress
                    });
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_CONTACT_NAME").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Recipient Name",
                        ObjectType = typeof(string),
                        UniqueKey = "DEX_CONTACT_NAME",
                        Value = item.Record.DEXRecipientName
                    });
                // The check and the key use the same text, trailing space included, so the check
                // only ever matches an entry added here.
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_ShipperName ").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Shipper Name",
                        ObjectType = typeof(string),
                        UniqueKey = "DEX_ShipperName ",
                        Value = item.Record.DexShipperName
                    });
                // The destination postal code comes from DexPostalCode, a different record member
                // from the DestinationLocationCode used by the PUP and PUX fields.
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_PostalCode").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Dest. Postal Code",
                        ObjectType = typeof(string),
                        UniqueKey = "DEX_PostalCode",
                        Value = item.Record.DexPostalCode
                    });
                // DEX comments use their own key and stay separate from the PUX and STAT comment
                // fields.
                if (additionalDataItems.Where(k => k.UniqueKey == "DEX_Comments").Count() < 1)
                    additionalDataItems.Add(new AdditionalDataItem()
                    {
                        Description = "Comments",
                        ObjectType = typeof(string),
                        UniqueKey = "DEX_Comments",
                        Value = item.Record.DexComments
                    });
            }
            // Returns the finished list in block order. It may hold repeated keys wherever the
            // unguarded blocks above overlap.
            return additionalDataItems;
        }
    }
}
