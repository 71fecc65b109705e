/*
 * Turns migrated profile data into batch settings and builds the batches. DetermineProfileName
 * turns a profile file's name into a display name. A family of switch helpers copies MIBEVIO enum
 * values onto the business shipping enums held in a settings object; the Excel helper has
 * overloads for rate, track and transit settings. CreateBatch walks the view model's rating,
 * transit and tracking profile collections in that order and hands each one to a single
 * CreateBatchProfile builder. The helpers return nothing and write straight into the settings
 * object they are given, so that object must already exist, and each call overwrites only the one
 * property it maps.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.MIBEVIO.Batches;
using PriraVik.Desktop.MIBEVIO.Enums;
using System;
using System.IO;
using PriraVik.MIBEVIO.BusinessObjects.Models;

namespace PriraVik.Desktop.MIBEVIO.ViewModels
{
    public partial class MigrationUIViewModel : PopupViewModelBase, IMigrationUIViewModel
    {
        #region Private Methods

        /// <summary>
        /// Builds a label from the file name in three steps: drop "_profile.xml", find the first
        /// matching marker, then prefix the label that marker stands for. For example,
        /// "rating_west_profile.xml" becomes "rating_west", then "west", then "Rating west". The
        /// markers are tested with Contains rather than StartsWith, so a marker anywhere in the
        /// name counts. A name with no marker gives an empty string, which callers must treat as an
        /// unrecognised file.
        /// </summary>
        private string DetermineProfileName(FileInfo fi)
        {
            // Replace is case-sensitive and removes every occurrence of the suffix, not just a
            // trailing one. A file named "RATING_x_Profile.xml" keeps its suffix and matches no
            // marker.
            string temp = fi.Name.Replace("_profile.xml", "");

            // The checks run in order, so a name that holds more than one marker is labelled by
            // the first one tested: rating, then transit times, then tracking.
            if (temp.Contains("rating_"))
            {
                // Every occurrence of the marker is removed, not only the prefix, so
                // "rating_a_rating_b" becomes "Rating ab".
                temp = temp.Replace("rating_", "");
                temp = "Rating " + temp;
                return temp;
            }
            else if (temp.Contains("transittimes_"))
            {
                // Same pattern as the rating branch: strip the marker, then prepend the readable
                // label with a separating space.
                temp = temp.Replace("transittimes_", "");
                temp = "Transit Times " + temp;
                return temp;
            }
            else if (temp.Contains("tracking_"))
            {
                temp = temp.Replace("tracking_", "");
                temp = "Tracking " + temp;
                return temp;
            }
            // Reached only when none of the three markers appear in the stripped name.
            return string.Empty;
        }

        /// <summary>
        /// One builder instance serves all three loops, so whatever state it keeps carries over
        /// from one batch to the next. Rating batches are always built first, then transit, then
        /// tracking. An empty collection just skips its loop.
        /// </summary>
        private void CreateBatch()
        {
            var cpb = new CreateBatchProfile(_EventAggregator, _Container, _Logger);
            foreach (MIBEVIO_BatchRateSettings temp in this.BatchRatingProfiles)
            {
                // The notification goes out before the build, so if BuildRateBatch fails, the last
                // message shown names the profile that was being built.
                UpdateNotification("Creating Rating Batch: " + temp.ToolboxBatchProfileName);
                cpb.BuildRateBatch(temp);
            }
            foreach (MIBEVIO_BatchTransitSettings temp in this.BatchTransitProfiles)
            {
                UpdateNotification("Creating Transit Time Batch: " + temp.ToolboxBatchProfileName);
                cpb.BuildTransitBatch(temp);
            }
            foreach (MIBEVIO_BatchTrackSettings temp in this.BatchTrackingProfiles)
            {
                UpdateNotification("Creating Tracking Batch: " + temp.ToolboxBatchProfileName);
                cpb.BuildTrackBatch(temp);
            }
        }

        /// <summary>
        /// Maps the migrated service type onto the business ServiceType and stores it as the
        /// batch's default. NONE and PRIRAVIK_GROUND both give Ground, so a profile with no service
        /// still gets a usable default. Any value not listed falls to the default branch.
        /// </summary>
        private static void BatchConvertServiceType(MIBEVIO_BatchRateSettings bs, MIBEVIOServiceType svcType)
        {
            switch (svcType)
            {
                case MIBEVIOServiceType.NONE:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.Ground;
                    break;
                case MIBEVIOServiceType.PRIRAVIK_1DAY_FREIGHT:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.OneDayFreight;
                    break;
                case MIBEVIOServiceType.PRIRAVIK_2_DAY:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.TwoDay;
                    break;
                case MIBEVIOServiceType.PRIRAVIK_2_DAY_AM:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.TwoDayAM;
                    break;
                case MIBEVIOServiceType.PRIRAVIK_2DAY_FREIGHT:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.TwoDayFreight;
                    break;
                case MIBEVIOServiceType.PRIRAVIK_3DAY_FREIGHT:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.ThreeDayFreight;
                    break;
                case MIBEVIOServiceType.PRIRAVIK_FIRST_FREIGHT:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.FirstOvernightFreight;
                    break;
                case MIBEVIOServiceType.EUROPE_FIRST:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.InternationalEuropeFirst;
                    break;
                case MIBEVIOServiceType.PRIRAVIK_EXPRESS_SAVER:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.ExpressSaver;
                    break;
                case MIBEVIOServiceType.FIRST_OVERNIGHT:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.FirstOvernight;
                    break;
                case MIBEVIOServiceType.PRIRAVIK_GROUND:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.Ground;
                    break;
                case MIBEVIOServiceType.GROUND_HOME_DELIVERY:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.HomeDelivery;
                    break;
                case MIBEVIOServiceType.INTERNATIONAL_ECONOMY:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.InternationalEconomy;
                    break;
                case MIBEVIOServiceType.INTERNATIONAL_ECONOMY_FREIGHT:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.InternationalEconomyFreight;
                    break;
                case MIBEVIOServiceType.INTERNATIONAL_FIRST:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.InternationalFirst;
                    break;
                case MIBEVIOServiceType.INTERNATIONAL_PRIORITY:
                    // This is the one international mapping whose target name carries the PriraVik
                    // prefix. Keep this name when adding or renaming cases.
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.PriraVikInternationalPriority;
                    break;
                case MIBEVIOServiceType.INTERNATIONAL_PRIORITY_FREIGHT:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.InternationalPriorityFreight;
                    break;
                case MIBEVIOServiceType.PRIORITY_OVERNIGHT:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.PriorityOvernight;
                    break;
                case MIBEVIOServiceType.STANDARD_OVERNIGHT:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.StandardOvernight;
                    break;
                case MIBEVIOServiceType.PriraVik_Freight_Priority:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.PriraVikFreightPriority;
                    break;
                case MIBEVIOServiceType.PriraVik_Freight_Economy:
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.PriraVikFreightEconomy;
                    break;
                case MIBEVIOServiceType.PRIRAVIK_SMARTPOST:
                    // The SmartPost service maps to the SmartPost parcel-select service type. The
                    // SmartPost endorsement and indicia are mapped separately by the helpers
                    // below.
                    bs.DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.SmartPostParcelSelect;
                    break;
                default:
                    // The literal 0 converts implicitly to any enum type in C#. The default stored
                    // is therefore whatever ServiceType has the underlying value zero, and not
                    // Ground as NONE gives.
                    bs.DefaultServiceType = 0;
                    break;
            }
        }

        /// <summary>
        /// Maps the package type. NONE, YOUR_PACKAGING and any unlisted value all give
        /// YourPackaging, so this property always ends up holding a named package type.
        /// </summary>
        private static void BatchConvertPackageType(MIBEVIO_BatchRateSettings bs, MIBEVIOPackageType pkgType)
        {
            switch (pkgType)
            {
                case MIBEVIOPackageType.NONE:
                    bs.DefaultPackageType = PriraVik.BusinessObjects.Shipping.PackageTypes.YourPackaging;
                    break;
                case MIBEVIOPackageType.YOUR_PACKAGING:
                    bs.DefaultPackageType = PriraVik.BusinessObjects.Shipping.PackageTypes.YourPackaging;
                    break;
                case MIBEVIOPackageType.PRIRAVIK_BOX:
                    bs.DefaultPackageType = PriraVik.BusinessObjects.Shipping.PackageTypes.Box;
                    break;
                case MIBEVIOPackageType.PRIRAVIK_ENVELOPE:
                    bs.DefaultPackageType = PriraVik.BusinessObjects.Shipping.PackageTypes.Envelope;
                    break;
                case MIBEVIOPackageType.PRIRAVIK_PAK:
                    bs.DefaultPackageType = PriraVik.BusinessObjects.Shipping.PackageTypes.Pak;
                    break;
                case MIBEVIOPackageType.PRIRAVIK_TUBE:
                    bs.DefaultPackageType = PriraVik.BusinessObjects.Shipping.PackageTypes.Tube;
                    break;
                default:
                    bs.DefaultPackageType = PriraVik.BusinessObjects.Shipping.PackageTypes.YourPackaging;
                    break;
            }
        }

        /// <summary>
        /// Maps the LTL freight packaging. An explicit NONE stores zero, while any value not listed
        /// stores PAL. No listed case produces PAL, so it is reached only through the default.
        /// </summary>
        private static void BatchConvertLTLPkgType(MIBEVIO_BatchRateSettings bs, MIBEVIO_LTLPackagingType ltlPkgType)
        {
            switch (ltlPkgType)
            {
                case MIBEVIO_LTLPackagingType.NONE:
                    // Zero here means "no LTL packaging chosen", which is kept apart from the PAL
                    // fallback used for unlisted values.
                    bs.LTLDefaultPackageType = 0;
                    break;
                case MIBEVIO_LTLPackagingType.SKID:
                    bs.LTLDefaultPackageType = PriraVik.BusinessObjects.Shipping.LTLPackaging.SKD;
                    break;
                case MIBEVIO_LTLPackagingType.CRATE:
                    bs.LTLDefaultPackageType = PriraVik.BusinessObjects.Shipping.LTLPackaging.CRT;
                    break;
                case MIBEVIO_LTLPackagingType.DRUM:
                    bs.LTLDefaultPackageType = PriraVik.BusinessObjects.Shipping.LTLPackaging.DRM;
                    break;
                case MIBEVIO_LTLPackagingType.BUNDLE:
                    bs.LTLDefaultPackageType = PriraVik.BusinessObjects.Shipping.LTLPackaging.BDL;
                    break;
                case MIBEVIO_LTLPackagingType.CARTONS:
                    bs.LTLDefaultPackageType = PriraVik.BusinessObjects.Shipping.LTLPackaging.CTN;
                    break;
                case MIBEVIO_LTLPackagingType.OTHER:
                    bs.LTLDefaultPackageType = PriraVik.BusinessObjects.Shipping.LTLPackaging.OTH;
                    break;
                default:
                    bs.LTLDefaultPackageType = PriraVik.BusinessObjects.Shipping.LTLPackaging.PAL;
                    break;
            }
        }

        /// <summary>
        /// Maps the freight payor role. An explicit None stays NONE, but an unlisted value becomes
        /// Shipper, so callers cannot assume an unknown input leaves the payment type empty.
        /// </summary>
        private static void BatchConvertLTLPayorType(MIBEVIO_BatchRateSettings bs, MIBEVIO_LTLPayorRoleType ltlPayorType)
        {
            switch (ltlPayorType)
            {
                case MIBEVIO_LTLPayorRoleType.None:
                    bs.LTLDefaultpaymenttype = PriraVik.BusinessObjects.Shipping.FreightPayorRoleType.NONE;
                    break;
                case MIBEVIO_LTLPayorRoleType.Shipper:
                    bs.LTLDefaultpaymenttype = PriraVik.BusinessObjects.Shipping.FreightPayorRoleType.Shipper;
                    break;
                case MIBEVIO_LTLPayorRoleType.Consignee:
                    bs.LTLDefaultpaymenttype = PriraVik.BusinessObjects.Shipping.FreightPayorRoleType.Consignee;
                    break;
                case MIBEVIO_LTLPayorRoleType.BillTo:
                    // BillTo on the migration side corresponds to ThirdParty in the business
                    // model.
                    bs.LTLDefaultpaymenttype = PriraVik.BusinessObjects.Shipping.FreightPayorRoleType.ThirdParty;
                    break;
                default:
                    bs.LTLDefaultpaymenttype = PriraVik.BusinessObjects.Shipping.FreightPayorRoleType.Shipper;
                    break;
            }
        }

        /// <summary>
        /// Maps the signature option. NONE and any unlisted value both give SignatureTypes.NONE.
        /// NO_SIGNATURE_REQUIRED is a distinct choice and maps to its own member.
        /// </summary>
        private static void BatchConvertSignatureType(MIBEVIO_BatchRateSettings bs, MIBEVIOSignatureType sigType)
        {
            switch (sigType)
            {
                case MIBEVIOSignatureType.NONE:
                    bs.DefaultSignatureType = PriraVik.BusinessObjects.Shipping.SignatureTypes.NONE;
                    break;
                case MIBEVIOSignatureType.ADULT:
                    bs.DefaultSignatureType = PriraVik.BusinessObjects.Shipping.SignatureTypes.Adult;
                    break;
                case MIBEVIOSignatureType.DIRECT:
                    bs.DefaultSignatureType = PriraVik.BusinessObjects.Shipping.SignatureTypes.Direct;
                    break;
                case MIBEVIOSignatureType.INDIRECT:
                    bs.DefaultSignatureType = PriraVik.BusinessObjects.Shipping.SignatureTypes.Indirect;
                    break;
                case MIBEVIOSignatureType.NO_SIGNATURE_REQUIRED:
                    bs.DefaultSignatureType = PriraVik.BusinessObjects.Shipping.SignatureTypes.NoSignatureRequired;
                    break;
                default:
                    bs.DefaultSignatureType = PriraVik.BusinessObjects.Shipping.SignatureTypes.NONE;
                    break;
            }
        }

        /// <summary>
        /// Maps the SmartPost endorsement. NONE and unlisted values both store zero, meaning no
        /// default endorsement. The property name is used as it is spelled on the settings type.
        /// </summary>
        private static void BatchConvertSPEndorseType(MIBEVIO_BatchRateSettings bs, MIBEVIO_SmartPostEndorsements smartEndorseType)
        {
            switch (smartEndorseType)
            {
                case MIBEVIO_SmartPostEndorsements.NONE:
                    bs.SmartPost_DefaultEndoresement = 0;
                    break;
                case MIBEVIO_SmartPostEndorsements.ADDRESS_CORRECTION:
                    bs.SmartPost_DefaultEndoresement = PriraVik.BusinessObjects.Shipping.SmartPostEndorsementTypes.AddressServiceRequested;
                    break;
                case MIBEVIO_SmartPostEndorsements.CARRIER_LEAVE_IF_NO_RESPONSE:
                    bs.SmartPost_DefaultEndoresement = PriraVik.BusinessObjects.Shipping.SmartPostEndorsementTypes.CarrierLeaveIfNoResponse;
                    break;
                case MIBEVIO_SmartPostEndorsements.CHANGE_SERVICE:
                    bs.SmartPost_DefaultEndoresement = PriraVik.BusinessObjects.Shipping.SmartPostEndorsementTypes.ChangeServiceRequested;
                    break;
                case MIBEVIO_SmartPostEndorsements.FORWARDING_SERVICE:
                    bs.SmartPost_DefaultEndoresement = PriraVik.BusinessObjects.Shipping.SmartPostEndorsementTypes.ForwardingServiceRequested;
                    break;
                case MIBEVIO_SmartPostEndorsements.RETURN_SERVICE:
                    bs.SmartPost_DefaultEndoresement = PriraVik.BusinessObjects.Shipping.SmartPostEndorsementTypes.ReturnServiceRequested;
                    break;
                default:
                    bs.SmartPost_DefaultEndoresement = 0;
                    break;
            }
        }

        /// <summary>
        /// Maps the SmartPost indicia type. PARCEL_SELECT and PRESORTED_STANDARD both store
        /// SmartPostParcelSelect, so the two cannot be told apart once converted. NONE and unlisted
        /// values store zero.
        /// </summary>
        private static void BatchConvertSPIndiciaType(MIBEVIO_BatchRateSettings bs, MIBEVIO_SmartPostIndiciaType smartIndiciaType)
        {
            switch (smartIndiciaType)
            {
                case MIBEVIO_SmartPostIndiciaType.NONE:
                    bs.SmartPost_DefaultIndiciaType = 0;
                    break;
                case MIBEVIO_SmartPostIndiciaType.MEDIA_MAIL:
                    bs.SmartPost_DefaultIndiciaType = PriraVik.BusinessObjects.Shipping.SmartPostServiceTypes.SmartPostMedia;
                    break;
                case MIBEVIO_SmartPostIndiciaType.PARCEL_SELECT:
                    bs.SmartPost_DefaultIndiciaType = PriraVik.BusinessObjects.Shipping.SmartPostServiceTypes.SmartPostParcelSelect;
                    break;
                case MIBEVIO_SmartPostIndiciaType.PRESORTED_BOUND_PRINTED_MATTER:
                    bs.SmartPost_DefaultIndiciaType = PriraVik.BusinessObjects.Shipping.SmartPostServiceTypes.SmartPostBoundPrintedMatter;
                    break;
                case MIBEVIO_SmartPostIndiciaType.PRESORTED_STANDARD:
                    bs.SmartPost_DefaultIndiciaType = PriraVik.BusinessObjects.Shipping.SmartPostServiceTypes.SmartPostParcelSelect;
                    break;
                default:
                    bs.SmartPost_DefaultIndiciaType = 0;
                    break;              
            }
        }

        /// <summary>
        /// Maps the spreadsheet format for rate settings. Only xls_2007 selects the 2007-and-later
        /// format. xls_9x2003, Text and any unlisted value all select the 9x–2003 format.
        /// </summary>
        private void BatchConvertExcelType(MIBEVIO_BatchRateSettings bs, MIBEVIOExcelVersionType excelType)
        {
            switch (excelType)
            {
                case MIBEVIOExcelVersionType.xls_9x2003:
                    bs.xlsVersion = PriraVik.Integration.Business.ExcelVersion.xls9x_2003;
                    break;
                case MIBEVIOExcelVersionType.xls_2007:
                    bs.xlsVersion = PriraVik.Integration.Business.ExcelVersion.xls_2007Plus;
                    break;
                case MIBEVIOExcelVersionType.Text:
                    bs.xlsVersion = PriraVik.Integration.Business.ExcelVersion.xls9x_2003;
                    break;
                default:
                    bs.xlsVersion = PriraVik.Integration.Business.ExcelVersion.xls9x_2003;
                    break;
            }
        }

        /// <summary>
        /// Overload for tracking settings with the same mapping as the rate version. C# picks among
        /// the three overloads by the compile-time type of the settings argument. A change to the
        /// mapping has to be made in all three overloads to keep them the same.
        /// </summary>
        private void BatchConvertExcelType(MIBEVIO_BatchTrackSettings bs, MIBEVIOExcelVersionType excelType)
        {
            switch (excelType)
            {
                case MIBEVIOExcelVersionType.xls_9x2003:
                    bs.xlsVersion = PriraVik.Integration.Business.ExcelVersion.xls9x_2003;
                    break;
                case MIBEVIOExcelVersionType.xls_2007:
                    bs.xlsVersion = PriraVik.Integration.Business.ExcelVersion.xls_2007Plus;
                    break;
                case MIBEVIOExcelVersionType.Text:
                    bs.xlsVersion = PriraVik.Integration.Business.ExcelVersion.xls9x_2003;
                    break;
                default:
                    bs.xlsVersion = PriraVik.Integration.Business.ExcelVersion.xls9x_2003;
                    break;
            }
        }

        /// <summary>
        /// Overload for transit-time settings. As in the other two overloads, only xls_2007 gives
        /// the 2007-and-later format and every other value falls back to 9x–2003.
        /// </summary>
        private void BatchConvertExcelType(MIBEVIO_BatchTransitSettings bs, MIBEVIOExcelVersionType excelType)
        {
            switch (excelType)
            {
                case MIBEVIOExcelVersionType.xls_9x2003:
                    bs.xlsVersion = PriraVik.Integration.Business.ExcelVersion.xls9x_2003;
                    break;
                case MIBEVIOExcelVersionType.xls_2007:
                    bs.xlsVersion = PriraVik.Integration.Business.ExcelVersion.xls_2007Plus;
                    break;
                case MIBEVIOExcelVersionType.Text:
                    bs.xlsVersion = PriraVik.Integration.Business.ExcelVersion.xls9x_2003;
                    break;
                default:
                    bs.xlsVersion = PriraVik.Integration.Business.ExcelVersion.xls9x_2003;
                    break;
            }
        }
        #endregion
    }
}
