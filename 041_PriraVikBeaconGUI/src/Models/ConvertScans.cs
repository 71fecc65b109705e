/*
 * Builds one UploadScanRequest from a single imported record, the configuration values and an
 * optional list of extra data entries keyed by tracking number. It first settles one scan time,
 * then fills the request's header from configuration and the record, then goes through the
 * record's requested-scan flags in a fixed order and builds a scan object for each flag that is
 * set. Most scan types start from record fields; many then overwrite some of them with items from
 * the first extra data entry whose tracking number matches, each looked up by its UniqueKey.
 * Selected code lists are reduced to their leading code and zero-padded to two characters before
 * being added to the request.
 */
using PriraVik.Beacon.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Beacon.GUI.Models
{
    /// <summary>
    /// Stateless helper with a single static entry point, so callers need no instance and there is
    /// no shared state between calls.
    /// </summary>
    public static class ConvertScans
    {
        /// <summary>
        /// Returns a new request on every call and only reads its three arguments. Each extra data
        /// lookup takes the first AdditionalData whose TrackingNumber equals the record's, so
        /// duplicate entries for one tracking number are ignored after the first. Within that
        /// entry, each key lookup takes the first DataItem with that UniqueKey.
        /// </summary>
        public static UploadScanRequest ConvertScan(ImportedRecord r, ConfigValues Configuration, List<AdditionalData> data)
        {
            

            // Default scan time used when neither source below gives one; every scan object built
            // later receives this same value as CustomScanTime.
            DateTime s = new DateTime(1900, 1, 1);
            // With CustomScanDate on, the time comes from the extra data or else the
            // configuration; with it off, it comes from the record itself.
            if (Configuration.CustomScanDate )
            {
                // Only this first lookup checks data for null; it also counts the matches first so
                // that First below cannot be reached without a match.
                if (data != null && data.Count(k => k.TrackingNumber == r.TrackingNumber) > 0) //incase we haven't imported one, don't have one...
                {
                    AdditionalData scanData = data.First(k => k.TrackingNumber == r.TrackingNumber);
                    // Reads the ValueDate of the CUSTOM_SCAN_DATE item from the matching entry and
                    // replaces the 1900 default with it.
                    s = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "CUSTOM_SCAN_DATE").ValueDate;
                }
                else //fall back to config value...
                {
                    // With no matching entry and no configured ScanApplyTime, s stays at 1 January
                    // 1900.
                    if (Configuration.ScanApplyTime.HasValue)
                        s = Configuration.ScanApplyTime.Value;
                }
            }
            else //not config...custom
            {
                // The record's own time is used only when it is later than one year before the
                // current local time; for example, a time two years old leaves s at the 1900
                // default, as does a missing value.
                if (r.CustomScanTime.HasValue && r.CustomScanTime.Value > DateTime.Now.AddYears(-1))
                    s = r.CustomScanTime.Value;
            }
                


            // Header fields shared by every scan: device, employee, logging and location settings
            // come from configuration, while airbill type, tracking number with its form code, and
            // airbill time come from the record.
            UploadScanRequest request = new UploadScanRequest()
            {
                DeviceID = Configuration.ClientID,
                EmployeeID = Configuration.EmployeeID,
                LogEnabled = Configuration.TransactionLogging,
                LoggingPath = Configuration.TransacationLoggingPath,
                TrackingLocationCode = Configuration.LocationID,
                AirbillType = r.AirbillTypeCode,
                TrackCityZip = Configuration.StationPostalCode,
                TrackCountryCode = Configuration.CountryCode,
                TrackingNumber = new TrackingNumber() { FormCode = r.FormID, Number = r.TrackingNumber },
                AirbillTime = r.UnitLocalTime


            };

            #region SCANS
            // Plain STAT scans such as this one carry only the record's STAT_Comment, its
            // LocationID and the shared time s, and they never consult the extra data.
            if (r.ScansRequested.Stat66)
            {
                request.Stat66Scan = new Stat66() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }

            if (r.ScansRequested.HAL)
            {
                // HAL fields start from the record, with null strings turned into empty ones;
                // whichever branch below runs then sets the comment, names, name type and phone
                // number again.
                request.HALScan = new HAL()
                {
                    IsEnabled = true, 
                    Comment = r.HALComment ?? "", 
                    RecipientName = r.HALRecipientName??"", 
                    RecipientNameType = r.HALRecipientNameType, 
                    ShipperName = r.HALShipperName??"", 
                    LocationCode = r.LocationID??"", 
                    RecipientPhoneNumber = r.HALPhoneNumber??"",
                    CustomScanTime = s
                };

                // Same match test as for the scan time, but it uses data.Count directly, so it
                // relies on data being a list here.
                if (data.Count > 0 && data.Count(k => k.TrackingNumber == r.TrackingNumber) > 0) //incase we haven't imported one, don't have one...
                {
                    AdditionalData scanData = data.First(k => k.TrackingNumber == r.TrackingNumber);
                    // Values taken from the extra data are assigned as they are, with no ??
                    // fallback, unlike the configuration branch below.
                    request.HALScan.Comment = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "HAL_COMMENT").Value;
                    request.HALScan.ShipperName = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "HAL_SHIPPER_NAME").Value;
                    request.HALScan.RecipientName = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "HAL_RECIPIENT_NAME").Value;
                    // EnumValue of the HAL_RECIPIENT_TYPE item is cast straight to NameType, so
                    // the stored number must match that enum's values.
                    request.HALScan.RecipientNameType = (NameType)scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "HAL_RECIPIENT_TYPE").EnumValue;
                    request.HALScan.RecipientPhoneNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "HAL_RECIPIENT_PHONE_NUMBER").Value;
                }
                else
                {                
                    // Without a matching extra data entry the HAL details come from configuration;
                    // only Comment and phone number are given an empty-string fallback here.
                    request.HALScan.Comment = Configuration.HALComment??"";
                    request.HALScan.ShipperName = Configuration.HALShipperNameNumber;
                    request.HALScan.RecipientName = Configuration.HALRecipient;
                    request.HALScan.RecipientNameType = Configuration.HALRecipientType;
                    request.HALScan.RecipientPhoneNumber = Configuration.HALPhoneNumber??"";
                }
            }
            // Stat50 is also built again further down with the same values, so the later
            // assignment is the one the request keeps.
            if (r.ScansRequested.Stat50)
            {
                request.Stat50Scan = new Stat50() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.Stat44)
            {
                request.Stat44Scan = new Stat44() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.Stat41)
            {
                request.Stat41Scan = new Stat41() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.Stat37)
            {
                request.Stat37Scan = new Stat37() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.Stat34)
            {
                request.Stat34Scan = new Stat34() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.Stat33)
            {
                request.Stat33Scan = new Stat33() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.Stat32)
            {
                request.Stat32Scan = new Stat32() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.Stat31)
            {
                request.Stat31Scan = new Stat31() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.Stat22)
            {
                request.Stat22Scan = new Stat22() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.DEX7)
            {
                // DEX07 starts from the record's delivery location, route number and refusal
                // reason; a matching extra data entry replaces all three.
                request.Dex07Scan = new DEX07() { IsEnabled = true, DeliveryLocation = r.DexDeliveryLocation, DeliveryRouteNumber = r.DexRouteNumber, RefuseReason = r.DexRefusalReason, LocationCode = r.LocationID,  CustomScanTime = s };

                if (data.Count > 0 && data.Count(k => k.TrackingNumber == r.TrackingNumber) > 0) //incase we haven't imported one, don't have one...
                {
                    AdditionalData scanData = data.First(k => k.TrackingNumber == r.TrackingNumber);
                    // The location code item's EnumValue is cast to DexDeliveryLocation; the
                    // DEX08, DEX01, DEX03 and POD blocks below use the same kind of cast.
                    request.Dex07Scan.DeliveryLocation = (DexDeliveryLocation)scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_LOCATION_CODE").EnumValue;
                    request.Dex07Scan.DeliveryRouteNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_ROUTE_NUMBER").Value;
                    request.Dex07Scan.RefuseReason = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_REFUSAL_CODE").Value;
                }
            }
            if (r.ScansRequested.DEX8)
            {
                // DEX08 takes the record's reattempt time first; a matching entry replaces it with
                // the DEX_REATTEMPT_TIME item's Value, together with location and route.
                request.Dex08Scan = new DEX08() { IsEnabled = true, DeliveryLocation = r.DexDeliveryLocation, DeliveryRouteNumber = r.DexRouteNumber, LocationCode = r.LocationID, ReattemptTime = r.DEXReattemptTime, CustomScanTime = s };

                if (data.Count > 0 && data.Count(k => k.TrackingNumber == r.TrackingNumber) > 0) //incase we haven't imported one, don't have one...
                {
                    AdditionalData scanData = data.First(k => k.TrackingNumber == r.TrackingNumber);
                    request.Dex08Scan.DeliveryLocation = (DexDeliveryLocation)scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_LOCATION_CODE").EnumValue;
                    request.Dex08Scan.DeliveryRouteNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_ROUTE_NUMBER").Value;
                    request.Dex08Scan.ReattemptTime = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_REATTEMPT_TIME").Value;
                }
            }
            if (r.ScansRequested.Dex01)
            {
                // DEX01 carries placement, recipient, release number and signature flag from the
                // record, each of which a matching entry can replace.
                request.DEX01Scan = new DEX01()
                {
                    CustomScanTime = s,
                    IsEnabled = true,
                    LocationCode = r.LocationID,
                    DeliveryLocation = r.DexDeliveryLocation,
                    DeliveryRouteNumber = r.DexRouteNumber,
                    PackagePlacement = r.DexPlacePackageLeft,
                    RecipientName = r.DEXRecipientName,
                    ReleaseNumber = r.DexReleaseNumber,
                    SignatureNoticeLeft = r.DexSignatureFlag,
                };

                if (data.Count > 0 && data.Count(k => k.TrackingNumber == r.TrackingNumber) > 0) //incase we haven't imported one, don't have one...
                {
                    AdditionalData scanData = data.First(k => k.TrackingNumber == r.TrackingNumber);
                    request.DEX01Scan.DeliveryLocation = (DexDeliveryLocation)scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_LOCATION_CODE").EnumValue;
                    request.DEX01Scan.DeliveryRouteNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_ROUTE_NUMBER").Value;
                    request.DEX01Scan.PackagePlacement = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_Package_Location").Value;
                    request.DEX01Scan.RecipientName = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_CONTACT_NAME").Value;
                    request.DEX01Scan.ReleaseNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_ReleaseNumber").Value;
                    // SignatureNoticeLeft is read from ValueBool, while the other DEX01 fields in
                    // this branch are read from Value or EnumValue.
                    request.DEX01Scan.SignatureNoticeLeft = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_SignedFlag").ValueBool;
                }
            }
            if (r.ScansRequested.Dex03)
            {
                // DEX03 keeps the record's values when there is no matching entry; with one, every
                // field except LocationCode and CustomScanTime is taken from the extra data.
                request.DEX03Scan = new DEX03()
                {
                    CustomScanTime = s,
                    IsEnabled = true,
                    LocationCode = r.LocationID,
                    RecipientAddress = r.DEXRecipientAddress,
                    RecipientName = r.DEXRecipientName,
                    ShipperName = r.DexShipperName,
                    DeliveryRouteNumber = r.DexRouteNumber,
                    DeliveryLocation = r.DexDeliveryLocation,
                    DestinationPostalCode = r.DexPostalCode,
                    Comments = r.DexComments
                };

                if (data.Count > 0 && data.Count(k => k.TrackingNumber == r.TrackingNumber) > 0) //incase we haven't imported one, don't have one...
                {
                    AdditionalData scanData = data.First(k => k.TrackingNumber == r.TrackingNumber);
                    request.DEX03Scan.DeliveryLocation = (DexDeliveryLocation)scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_LOCATION_CODE").EnumValue;
                    request.DEX03Scan.DeliveryRouteNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_ROUTE_NUMBER").Value;
                    request.DEX03Scan.RecipientAddress = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_ADDRESS").Value;
                    request.DEX03Scan.RecipientName = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_CONTACT_NAME").Value;
                    // The lookup key here is matched exactly, including the space after
                    // "DEX_ShipperName", so the item must be stored under that exact key.
                    request.DEX03Scan.ShipperName = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_ShipperName ").Value;
                    request.DEX03Scan.DestinationPostalCode = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_PostalCode").Value;
                    request.DEX03Scan.Comments = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_Comments").Value;
                }
            }
            // POD and POD with EDR share one PODScan object; without a matching entry it carries
            // only IsEnabled, location and scan time.
            if (r.ScansRequested.POD || r.ScansRequested.PODEDR)
            {
                request.PODScan = new POD() { IsEnabled = true, LocationCode = r.LocationID, CustomScanTime = s };

                if (data.Count > 0 && data.Count(k => k.TrackingNumber == r.TrackingNumber) > 0) //incase we haven't imported one, don't have one...
                {
                    AdditionalData scanData = data.First(k => k.TrackingNumber == r.TrackingNumber);
                    request.PODScan.DeliveryLocation = (DexDeliveryLocation)scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "POD_DELIVERY_LOCATION_TYPE").EnumValue;
                    request.PODScan.ReceivedByName = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "POD_RECIEVED_NAME").Value;
                    request.PODScan.RouteNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "POD_ROUTE_NUMBER").Value;

                    // The EDR fields are filled only when PODEDR was requested and a matching
                    // entry exists; plain POD leaves them unset.
                    if (r.ScansRequested.PODEDR)
                    {
                        request.PODScan.EDRLocation = true;
                        request.PODScan.EDRDeliveryAddress = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "POD_EDR_DELIVERY_ADDRESS").Value;
                        request.PODScan.EDRSignatureNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "POD_EDR_SIGNATURE_NUMBER").Value;
                        
                        int lNumber = 0;
                        Int32.TryParse(scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "POD_EDR_LINE_NUMBER").Value, out lNumber);
                        request.PODScan.EDRLineNumber = lNumber;
                    }
                }
            }
            if (r.ScansRequested.DEX17)
            {
                // DEX17 starts with the record's route, reattempt time, future delivery date, name
                // and address.
                request.Dex17Scan = new DEX17()
                {
                    IsEnabled = true,
                    DeliveryRouteNumber = r.DexRouteNumber,
                    LocationCode = r.LocationID,
                    ReattemptTime = r.DEXReattemptTime,
                    FutureDate = r.FutureDeliveryDate,
                    Name = r.DEXRecipientName,
                    Address = r.DEXRecipientAddress,
                    CustomScanTime = s
                };

                if (data.Count > 0 && data.Count(k => k.TrackingNumber == r.TrackingNumber) > 0) //incase we haven't imported one, don't have one...
                {
                    AdditionalData scanData = data.First(k => k.TrackingNumber == r.TrackingNumber);
                    // FutureDate is replaced by the DEX_REATTEMPT_DATE item's Value, as a string,
                    // when a matching entry exists.
                    request.Dex17Scan.FutureDate = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_REATTEMPT_DATE").Value;
                    request.Dex17Scan.DeliveryRouteNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_ROUTE_NUMBER").Value;
                    request.Dex17Scan.ReattemptTime = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_REATTEMPT_TIME").Value;
                    request.Dex17Scan.Name = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_CONTACT_NAME").Value;
                    request.Dex17Scan.Address = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "DEX_ADDRESS").Value;
                }
            }
            // From here the plain STAT scans repeat the same pattern of STAT_Comment, LocationID
            // and s.
            if (r.ScansRequested.Stat50)
            {
                request.Stat50Scan = new Stat50() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.Stat53)
            {
                request.Stat53Scan = new Stat53() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.Stat57)
            {
                request.Stat57Scan = new Stat57() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.Stat63)
            {
                request.Stat63Scan = new Stat63() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            // Stat65 and STAT65 both write STAT65Scan; when both flags are set, the STAT65 block
            // further down runs later and its object is the one kept.
            if (r.ScansRequested.Stat65)
            {
                request.STAT65Scan = new Stat65() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.Stat73)
            {
                request.Stat73Scan = new Stat73() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.Stat74)
            {
                request.Stat74Scan = new Stat74() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.Stat20)
            {
                request.Stat20Scan = new Stat20() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.Stat19)
            {
                request.Stat19Scan = new Stat19() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.Stat18)
            {
                request.Stat18Scan = new Stat18() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.STAT14)
            {
                // Stat14 gets its comment and return details from one of the three branches below
                // rather than from this initializer.
                request.STAT14Scan = new Stat14() { 
                    IsEnabled = true, 
                    LocationCode = r.LocationID, 
                    CustomScanTime = s 
                };

                // Three cases decide the return details: a matching entry supplies them from its
                // items, an empty list makes them come from the record, and a non-empty list
                // without a match gives empty strings with the Returning_Valid status.
                if (data.Count > 0 && data.Count(k => k.TrackingNumber == r.TrackingNumber) > 0) //incase we haven't imported one, don't have one...
                {
                    AdditionalData scanData = data.First(k => k.TrackingNumber == r.TrackingNumber);

                    request.STAT14Scan.Comment = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "STAT_COMMENT").Value;
                    request.STAT14Scan.ReturnPackageAuthorizationName = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "STAT14_AUTHORIZATION_NAME").Value;
                    request.STAT14Scan.ReturnTrackingNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "STAT14_RETURN_TRACKING_NUMBER").Value;
                    // The STAT14_RETURN_CODE item's EnumValue is cast to Stat14Codes, so the
                    // stored number must be one of that enum's values.
                    request.STAT14Scan.ReturnStatus = (Stat14Codes)scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "STAT14_RETURN_CODE").EnumValue;
                }
                else if (data.Count == 0)
                {
                    request.STAT14Scan.Comment = r.STAT_Comment;
                    request.STAT14Scan.ReturnPackageAuthorizationName = r.Scan_STAT_ReturnName;
                    request.STAT14Scan.ReturnTrackingNumber = r.Scan_STAT_ReturnTrackingNumber;
                    request.STAT14Scan.ReturnStatus = r.Scan_STAT_Stat14ReturnStatus;
                }
                else //configuration says one scan per trans....
                {
                    request.STAT14Scan.Comment = "";
                    request.STAT14Scan.ReturnPackageAuthorizationName = "";
                    request.STAT14Scan.ReturnTrackingNumber = "";
                    request.STAT14Scan.ReturnStatus = Stat14Codes.Returning_Valid;
                }
            }
            if (r.ScansRequested.STAT55)
            {
                request.STAT55Scan = new Stat55() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.STAT56)
            {
                request.STAT56Scan = new Stat56() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.STAT65)
            {
                request.STAT65Scan = new Stat65() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.STAT67)
            {
                request.STAT67Scan = new Stat67() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            // This block runs after the DEX7 block above, so Dex07Scan already exists whenever the
            // flag is set; it assigns the shared time to it again.
            if (r.ScansRequested.DEX7)
            {
                request.Dex07Scan.CustomScanTime = s;
            }
            if (r.ScansRequested.STAT68)
            {
                // Stat68 is built in a local variable and attached to the request only after all
                // overrides, at the end of this block.
                Stat68 scan = new Stat68()
                {
                    IsEnabled = true,
                    Comment = r.STAT_Comment,
                    LocationCode = r.LocationID,
                    DeliveryDate = r.DeliveryDate,
                    PackagesRoutedFlag = r.PackagesRouted,
                    HALPostalCode = r.HalPostalCode,
                    CommitmentCode = r.CommitmentCode,
                    URSACode = r.URSACode,
                    CustomScanTime = s
                };

                if (data.Count > 0 && data.Count(k => k.TrackingNumber == r.TrackingNumber) > 0) //incase we haven't imported one, don't have one...
                {
                    AdditionalData scanData = data.First(k => k.TrackingNumber == r.TrackingNumber);

                    scan.Comment = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "STAT_COMMENT").Value;
                    scan.DeliveryDate = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "STAT68_DELIVERY_DATE").Value;
                    scan.HALPostalCode = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "STAT68_HAL_POSTAL").Value;
                    // ServiceCode is set only from a matching entry; without one it keeps whatever
                    // default Stat68 gives it.
                    scan.ServiceCode = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "SERVICE_CODE").Value;
                    scan.CommitmentCode = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "COMMITMENT CODE").Value;
                    scan.PackagesRoutedFlag = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUX_ROUTED").ValueBool;
                    scan.URSACode = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "URSA CODE").Value;

                    // Only a delivery date that is four characters long after trimming is kept;
                    // for example, "0315" stays, while "3/15" or "20240315" becomes empty.
                    if (scan.DeliveryDate.Trim().Length != 4) scan.DeliveryDate = "";
                    
                    // Only selected items are used; each one's text is split on '-', and an item
                    // with no '-' is skipped.
                    List<MultipleItem> multiSels = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "SPECIAL_HANDLING_CODES").MultiSelectItems;
                    scan.SpecialHandlingCode = new List<string>();
                    foreach (var item in multiSels.Where(k => k.Selected == true))
                    {
                        string[] sItem = item.Value.ToString().Split('-');
                        if(sItem.Length > 1)
                        {
                            // The part before the first '-' is trimmed and left-padded with zeros
                            // to two characters, so "5-text" becomes "05" while "12-text" stays
                            // "12".
                            var specHandCode = sItem[0].Trim();
                            while (specHandCode.Length < 2)
                                specHandCode = "0" + specHandCode;
                            scan.SpecialHandlingCode.Add(specHandCode);
                        }
                    }
                }

                request.STAT68Scan = scan;
            }
            if (r.ScansRequested.STAT71)
            {
                request.STAT71Scan = new Stat71() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            if (r.ScansRequested.STAT72)
            {
                request.STAT72Scan = new Stat72() { IsEnabled = true, Comment = r.STAT_Comment, LocationCode = r.LocationID, CustomScanTime = s };
            }
            // The comment scan uses the record's general Comment rather than STAT_Comment.
            if(r.ScansRequested.COMM == true)
            {
                request.CommentScan1 = new COMMScan() { IsEnabled = true, LocationCode = r.LocationID, Comment = r.Comment, CustomScanTime = s };
                
            }
            if(r.ScansRequested.Rex82 == true)
            {
                // Rex82 records the record's dimensions and weight units; its ScanTime begins and
                // ends at the record's UnitLocalTime, giving a zero-length window.
                request.Rex82Scan = new Rex82() { IsEnabled = true, CustomScanTime = s,OriginalWeightUnitsOfMeasure = r.WeightUnits,
                    PackageDimensions = new Dimensions()
                    {
                        Height = r.Height,
                        Length = r.Length,
                        Width = r.Width,
                        UnitOfMeasure = r.DimUnits
                    },
                    LocationCode = r.LocationID,
                    ScanTime = new EventTimes()
                    {
                        Begin = r.UnitLocalTime,
                        End = r.UnitLocalTime
                    }
                };
            }
            if(r.ScansRequested.Rex83 == true)
            {
                // Rex83 uses the record's weight and units for both the corrected weight and the
                // original unit of measure.
                request.Rex83Scan = new Rex83()
                {
                    IsEnabled = true,
                    CustomScanTime = s,
                    LocationCode = r.LocationID,
                    CorrectedWeight = new Weight()
                    {
                        Amount = r.Weight,
                        UnitOfMeasure = r.WeightUnits
                    },
                    OriginalWeightUnitsOfMeasure = r.WeightUnits,
                    ScanTime = new EventTimes()
                    {
                        Begin = r.UnitLocalTime,
                        End = r.UnitLocalTime
                    }
                };
            }
            if (r.ScansRequested.SIP == true)
            {
                // SIP, SOP and VAN each take their own route field from the record and have no
                // extra data override.
                request.SipScan = new SIP()
                {
                    IsEnabled = true,
                    CustomScanTime = s,
                    LocationCode = r.LocationID,
                    RouteNumber = r.SIPRouteNumber,
                    ScanTime = new EventTimes()
                    {
                        Begin = r.UnitLocalTime,
                        End = r.UnitLocalTime
                    }
                };
            }
            if (r.ScansRequested.SOP == true)
            {
                request.SOPScan = new SOP()
                {
                    CustomScanTime = s,
                    LocationCode = r.LocationID,
                    IsEnabled = true,
                    RouteNumber = r.SOPRouteNumber,
                    ScanTime = new EventTimes()
                    {
                        Begin = r.UnitLocalTime,
                        End = r.UnitLocalTime
                    }
                };
            }
            // VAN also carries the record's delivery route number and delivery day code.
            if (r.ScansRequested.VAN == true)
            {
                request.VanScan = new VAN()
                {
                    IsEnabled = true,
                    CustomScanTime = s,
                    LocationCode = r.LocationID,
                    ScanTime = new EventTimes()
                    {
                        Begin = r.UnitLocalTime,
                        End = r.UnitLocalTime
                    },
                    DeliveryRouteNumber = r.DeliveryRouteNumber,
                    DeliveryDay = r.DeliveryDayCode
                };
            }
            if (r.ScansRequested.PUX23 == true) //Pick Up Request
            {
                // PUX23 starts from record pickup fields; its comment, dispatch number, drop box,
                // labour hours, package type, address and postal code can all be replaced by a
                // matching entry.
                request.PUX23 = new PUX23()
                {
                    IsEnabled = true,
                    CustomScanTime = s,
                    LocationCode = r.LocationID,
                    RouteNumber = r.PickupRouteNumber,
                    DispatchNumber = r.CosmosDispatchNumber,
                    DropBoxNumber = r.PUXDropBoxNumber,
                    StopType = r.PickupStopType,
                    Comment = r.PUXComment,
                    ExtraLaborHours = r.ExtraHours,                    
                    PackageType = r.PackageType,
                    
                    DeliveryAddress = r.DEXRecipientAddress,                    
                    DestinationPostalCode = r.DestinationLocationCode,

                };

                request.PUX23.SpecialHandlingCodeArray = new List<string>();
                // Special handling codes from the record use each selected item's Number, padded
                // to two characters, so 7 becomes "07".
                foreach (var item in r.SpecialHandlingCodes.Where(k => k.Selected == true))
                {
                    string val = item.Number.ToString();
                    while (val.Length < 2) val = "0" + val;
                    request.PUX23.SpecialHandlingCodeArray.Add(val);
                }


                // With a matching entry the record-based special handling list is discarded and
                // rebuilt from the SPECIAL_HANDLING_CODES items, and a chargeable code list is
                // added; without one, ChargeableCodeArray is never assigned here.
                if (data.Count > 0 && data.Count(k => k.TrackingNumber == r.TrackingNumber) > 0) //incase we haven't imported one, don't have one...
                {
                    AdditionalData scanData = data.First(k => k.TrackingNumber == r.TrackingNumber);

                    request.PUX23.DestinationCityName = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUX_DELIVERY_CITY").Value;
                    request.PUX23.Comment = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUX_COMMENT").Value;
                    request.PUX23.DispatchNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUX_DISPATCH_NUMBER").Value;
                    request.PUX23.DropBoxNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUX_DROP_BOX_NUMBER").Value;
                    // ServiceType is only ever set from the extra data.
                    request.PUX23.ServiceType = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "SERVICE_CODE").Value;
                    // Convert.ToInt16 turns a null string into 0 but throws a FormatException for
                    // text that is not a number.
                    request.PUX23.ExtraLaborHours = Convert.ToInt16(scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "EXTRA_LABOUR_HOURS").Value);
                    var packageType = (PriraVik.BusinessObjects.Enums.PackageType)scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUX_PACKAGE_TYPE").EnumValue;
                    // The package type enum is turned into its number and then into text, and one
                    // leading zero is added below a length of two, so enum value 3 becomes "03".
                    request.PUX23.PackageType = Convert.ToInt16(packageType).ToString();
                    if (request.PUX23.PackageType.Length <2)
                        request.PUX23.PackageType = "0" + request.PUX23.PackageType;
                    // The delivery address comes from the POD_EDR_DELIVERY_ADDRESS item, and the
                    // postal code below comes from PUP_DESTNATION_LOCATION_CODE.
                    request.PUX23.DeliveryAddress = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "POD_EDR_DELIVERY_ADDRESS").Value;
                    
                    request.PUX23.DestinationPostalCode = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUP_DESTNATION_LOCATION_CODE").Value;

                    //Multi
                    List<MultipleItem> multiSels = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "SPECIAL_HANDLING_CODES").MultiSelectItems;
                    request.PUX23.SpecialHandlingCodeArray = new List<string>();
                    foreach (var item in multiSels.Where(k => k.Selected == true))
                    {
                        string[] sItem = item.Value.ToString().Split('-');
                        if (sItem.Length > 1)
                        {
                            var specHandCode = sItem[0].Trim();
                            while (specHandCode.Length < 2)
                                specHandCode = "0" + specHandCode;
                            request.PUX23.SpecialHandlingCodeArray.Add(specHandCode);
                        }
                    }

                    //Multi
                    List<MultipleItem> multiCodes = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "CHARGEABLE_CODES").MultiSelectItems;
                    request.PUX23.ChargeableCodeArray = new List<string>();
                    foreach (var item in multiCodes.Where(k => k.Selected == true))
                    {
                        string[] sItem = item.Value.ToString().Split('-');
                        if (sItem.Length > 1)
                        {
                            var specHandCode = sItem[0].Trim();
                            while (specHandCode.Length < 2)
                                specHandCode = "0" + specHandCode;
                            request.PUX23.ChargeableCodeArray.Add(specHandCode);
                        }
                    }

                }
            }
            if (r.ScansRequested.Pux26 == true) //Pick Up Request FXAD
            {
                // PUX26 uses the record's PackagesRouted as RoutePackagesLater and its
                // BaseServiceCode as ServiceCode, and a matching entry can replace both.
                request.PUX26 = new PUX26()
                {
                    IsEnabled = true,
                    CustomScanTime = s,
                    LocationCode = r.LocationID,
                    RouteNumber = r.PickupRouteNumber,
                    DispatchNumber = r.CosmosDispatchNumber,
                    DropBoxNumber = r.PUXDropBoxNumber,
                    StopType = r.PickupStopType,
                    Comment = r.PUXComment,
                    
                    
                    RoutePackagesLater = r.PackagesRouted,
                    ServiceCode = r.BaseServiceCode,

                };

                // Padded special handling codes come from the record first and are fully replaced
                // below when a matching entry exists.
                request.PUX26.SpecialHandlingCodeArray = new List<string>();
                foreach (var item in r.SpecialHandlingCodes.Where(k => k.Selected == true))
                {
                    string val = item.Number.ToString();
                    while (val.Length < 2) val = "0" + val;
                    request.PUX26.SpecialHandlingCodeArray.Add(val);
                }



                if (data.Count > 0 && data.Count(k => k.TrackingNumber == r.TrackingNumber) > 0) //incase we haven't imported one, don't have one...
                {
                    AdditionalData scanData = data.First(k => k.TrackingNumber == r.TrackingNumber);

                    request.PUX26.DestinationCityName = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUX_DELIVERY_CITY").Value;
                    request.PUX26.Comment = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUX_COMMENT").Value;
                    request.PUX26.DispatchNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUX_DISPATCH_NUMBER").Value;
                    request.PUX26.DropBoxNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUX_DROP_BOX_NUMBER").Value;
                    request.PUX26.ServiceCode = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "SERVICE_CODE").Value;
                    // RoutePackagesLater takes ValueBool of the same PUX_ROUTED item that Stat68
                    // uses for its routed flag.
                    request.PUX26.RoutePackagesLater = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUX_ROUTED").ValueBool;

                    //Multi
                    List<MultipleItem> multiSels = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "SPECIAL_HANDLING_CODES").MultiSelectItems;
                    request.PUX26.SpecialHandlingCodeArray = new List<string>();
                    foreach (var item in multiSels.Where(k => k.Selected == true))
                    {
                        string[] sItem = item.Value.ToString().Split('-');
                        if (sItem.Length > 1)
                        {
                            var specHandCode = sItem[0].Trim();
                            while (specHandCode.Length < 2)
                                specHandCode = "0" + specHandCode;
                            request.PUX26.SpecialHandlingCodeArray.Add(specHandCode);
                        }
                    }



                }

            }
            if (r.ScansRequested.PUX46 == true) //FXAC
            {
                // PUX46 has no code lists; a matching entry only changes city, comment, dispatch
                // number and drop box number.
                request.PUX46 = new PUX46()
                {
                    IsEnabled = true,
                    CustomScanTime = s,
                    LocationCode = r.LocationID,
                    RouteNumber = r.PickupRouteNumber,
                    DispatchNumber = r.CosmosDispatchNumber,
                    DropBoxNumber = r.PUXDropBoxNumber,
                    StopType = r.PickupStopType,
                    Comment = r.PUXComment,
                };

                if (data.Count > 0 && data.Count(k => k.TrackingNumber == r.TrackingNumber) > 0) //incase we haven't imported one, don't have one...
                {
                    AdditionalData scanData = data.First(k => k.TrackingNumber == r.TrackingNumber);

                    request.PUX46.DestinationCityName = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUX_DELIVERY_CITY").Value;
                    request.PUX46.Comment = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUX_COMMENT").Value;
                    request.PUX46.DispatchNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUX_DISPATCH_NUMBER").Value;
                    request.PUX46.DropBoxNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUX_DROP_BOX_NUMBER").Value;

                }
            }
            if (r.ScansRequested.PUP == true) //Site Scan operations!
            {

                // PUP gets the record's pickup route and package type, and both ends of its
                // ScanTime are set to UnitLocalTime.
                request.PupScan = new PUP()
                {
                    IsEnabled = true,
                    LocationCode = r.LocationID,
                    ScanTime = new EventTimes()
                    {
                        Begin = r.UnitLocalTime,
                        End = r.UnitLocalTime
                    },
                    CustomScanTime = s,
                    PackageType = r.PackageType,
                    PickupRouteNumber = r.PickupRouteNumber,
                    
                };
                // The stop type enum becomes a one-letter code, with Pickup mapped to "T"; an enum
                // value that has no case here leaves PickupStopType unset.
                switch (r.PickupStopType)
                {
                    case PickupStopType.Blank:
                        request.PupScan.PickupStopType = "";
                        break;
                    case PickupStopType.Delivery:
                        request.PupScan.PickupStopType = "D";
                        break;
                    case PickupStopType.Pickup:
                        request.PupScan.PickupStopType = "T";
                        break;
                    case PickupStopType.Commercial:
                        request.PupScan.PickupStopType = "C";
                        break;
                    case PickupStopType.Office:
                        request.PupScan.PickupStopType = "O";
                        break;
                    case PickupStopType.Residential:
                        request.PupScan.PickupStopType = "R";
                        break;
                }

                // The tracking country code comes from configuration, the same value used for the
                // request's TrackCountryCode.
                request.PupScan.TrackingCountryCode = Configuration.CountryCode;
                request.PupScan.BaseServiceCode = r.BaseServiceCode;
                request.PupScan.CharageableCode = new List<string>();
                // Chargeable codes from the record's selected items are padded to two characters;
                // a matching entry replaces this whole list below.
                foreach (var item in r.ChargeableCode.Where(k => k.Selected == true))
                {
                    string val = item.Number.ToString();
                    while (val.Length < 2) val = "0" + val;
                    request.PupScan.CharageableCode.Add(val);
                }
                request.PupScan.CosmosDispatchNumber = r.CosmosDispatchNumber;

                if (data.Count > 0 && data.Count(k => k.TrackingNumber == r.TrackingNumber) > 0) //incase we haven't imported one, don't have one...
                {
                    AdditionalData scanData = data.First(k => k.TrackingNumber == r.TrackingNumber);

                    // With a matching entry the destination city, location code and dispatch
                    // number come from PUP_ keys; the dispatch number overwrites the record value
                    // set just above.
                    request.PupScan.DestinationCityName = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUP_DESTNATION_CITY").Value;
                    request.PupScan.DestinatinoLocationCode = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUP_DESTNATION_LOCATION_CODE").Value;
                    request.PupScan.CosmosDispatchNumber = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "PUP_DISPATCH_NUMBER").Value;

                    List<MultipleItem> multiSels = scanData.DataItems.FirstOrDefault(k => k.UniqueKey == "CHARGEABLE_CODES").MultiSelectItems;
                    request.PupScan.CharageableCode = new List<string>();
                    foreach (var item in multiSels.Where(k => k.Selected == true))
                    {
                        string[] sItem = item.Value.ToString().Split('-');
                        if (sItem.Length > 1)
                        {
                            var specHandCode = sItem[0].Trim();
                            while (specHandCode.Length < 2)
                                specHandCode = "0" + specHandCode;
                            request.PupScan.CharageableCode.Add(specHandCode);
                        }
                    }
                }
                else
                {
                    // Without a matching entry the destination fields come from the record, and
                    // the record-based chargeable codes and dispatch number stay as set.
                    request.PupScan.DestinationCityName = r.DestinationCityName;
                    request.PupScan.DestinatinoLocationCode = r.DestinationLocationCode;
                }

            }


            #endregion           



            // Scan properties whose flag is not set are never assigned here, so they keep whatever
            // defaults UploadScanRequest gives them.
            return request;
        }
    }
}
