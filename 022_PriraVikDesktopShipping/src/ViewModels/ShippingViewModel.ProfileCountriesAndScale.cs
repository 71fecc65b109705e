/*
 * Applies the saved user profile to the shipping view model and holds the helpers for choosing
 * countries and states and for polling the scale. ApplyProfile reads one setting after another
 * from _ProfileService and writes them into view model properties and the International object.
 * Along the way it calls helpers for ship keys, country changes, return types, allowed services,
 * the custom label, shipping history and LTL. LoadCountryList fills Countries from the container's
 * ILocationProvider. SetState and SetCountry then map a code or a full name onto those lists for
 * either the recipient or the return sender. SetupScale starts a DispatcherTimer poll and decides
 * once whether a scale exists; ReadScale is gated by that flag and by the focus manager's weight
 * fields, and Dispose stops both timers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Commands;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Infrastructure;

using BusinessObjects = global::PriraVik.BusinessObjects;
using BusinessObjectsShipping = global::PriraVik.BusinessObjects.Shipping;

using Desktop.ExceptionTrap;
using PriraVik.Shipping.ServiceAvailability;
using System.Net.NetworkInformation;

using System.Xml.Linq;
using System.Security.Cryptography;
using PriraVik.Client.Infrastructure.Services;
using System.Xml.Serialization;
using PriraVik.Desktop.Shipping.Interfaces;
using System.IO;
using PriraVik.Desktop.Shipping.Models;
using PriraVik.Client.Infrastructure.UserProfiles;
using static PriraVik.BusinessObjects.Shipping.SpecialServices;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Enums;
using System.Xml.Serialization;
using PriraVik.BusinessObjects.Shipping.PackageAndShipmentCharacteristics;
using System.Printing;
using System.Windows;
using PriraVik.BusinessObjects.Imaging;


namespace PriraVik.Desktop.Shipping.ViewModels
{
    public partial class ShippingViewModel : ViewModelBase, IShippingViewModel, IDisposable
    {
        /// <summary>
        /// Works through the profile section by section. Enum settings go through TryParse and are
        /// assigned only on success, so a missing or unknown string leaves the current value in
        /// place. SetAllowedServiceTypes runs right after SmartPostSupported is set, so it sees the
        /// profile value. The three helpers near the end run after the International and service
        /// settings are in place, so keep new sections above them when they depend on those
        /// settings.
        /// </summary>
        private void ApplyProfile()
        {
            #region Shipping History

            // Read as a plain bool with no ProfileItemEnabled check, so the flag is overwritten on
            // every call.
            SearchHistoryOnTabSelected = _ProfileService.ProfileGetBool("Search-22F3-4511-A779-07A51F4FB6E8");
            #endregion

            #region Shipping Screen
            SetShipFKey();

            // Country-dependent settings are re-applied before the service and International
            // sections read their own keys.
            ApplyProfileCountryChanged();


            #endregion

            #region Shipment Services

            // The three FIMS service flags are read unconditionally and are overwritten on each
            // ApplyProfile call.
            FIMS.MailViewServiceAllowed = _ProfileService.ProfileGetBool("MailViewSvc-22F3-4511-A779-07A51F4FB6E8");
            FIMS.PremiumServiceAllowed = _ProfileService.ProfileGetBool("PremiumSvc-22F3-4511-A779-07A51F4FB6E8");
            FIMS.StandardServiceAllowed = _ProfileService.ProfileGetBool("StandardSvc-22F3-4511-A779-07A51F4FB6E8");

            BusinessObjectsShipping.Enums.FIMS_Declaration fimsd = (BusinessObjectsShipping.Enums.FIMS_Declaration)0;
            // FIMS.Declaration changes only when the stored string names a FIMS_Declaration
            // member; on a failed parse TryParse sets fimsd to the zero value, but it is not
            // assigned.
            if (System.Enum.TryParse<BusinessObjectsShipping.Enums.FIMS_Declaration>(_ProfileService.ProfileGetString("FIMSDec-22F3-4511-A779-07A51F4FB6E8"), out fimsd))
            {
                FIMS.Declaration = fimsd;
            }
            #endregion

            #region Notes

            // The captions for the notes fields come from the profile, with a built-in caption
            // used when the stored text is exactly empty.
            string custRef = _ProfileService.ProfileGetString("CustRef-73E6-4B14-81B6-6A3B7");
            string poNum = _ProfileService.ProfileGetString("PO-73E6-4B14-81B6-6A3B7");
            string invNum = _ProfileService.ProfileGetString("InvNo4-73E6-4B14-81B6-6A3B7");
            string deptNotes = _ProfileService.ProfileGetString("Dept-73E6-4B14-81B6-6A3B7");
            string rmaNum = _ProfileService.ProfileGetString("RMA-73E6-4B14-81B6-6A3B7");
            string extendedKeys = _ProfileService.ProfileGetString("ExtKeyLinkText-73E6-4B14-81B6-6A3B7");

            bool visibilityLink = _ProfileService.ProfileGetBool("ExtKeyEnable-73E6-4B14-81B6-6A3B7");


            // Only the empty string falls back to the default caption; a null from
            // ProfileGetString is passed through. For example, custRef "Job #" shows "Job #" and
            // custRef "" shows "References".
            CustomerReferenceLabelText = custRef == "" ? "References" : custRef; ;
            PurchaseOrderNumberLabelText = poNum == "" ? "P.O. Number" : poNum; ;
            InvoiceNumberLabelText = invNum == "" ? "Invoice Number" : invNum; ;
            DepartmentNotesLabelText = deptNotes == "" ? "Department" : deptNotes; ;
            RMANumberLabelText = rmaNum == "" ? "RMA Number" : rmaNum; ;
            ExtendedKeysLabelText = extendedKeys == "" ? "Extended Keys" : extendedKeys; ;
            // Visibility is carried as the string "Visible" or "Hidden" rather than as a bool.
            VisibilityExtendedKeysLink = visibilityLink ? "Visible" : "Hidden";

            #endregion

            #region Labels

            LabelFilePrinting = _ProfileService.ProfileGetBool("LabelFilePrt-3F4D1529C-8E64-7F8C");

            #endregion

            #region Batch

            // The default batch is chosen only when the key is enabled, by an exact Description
            // match; with no match FirstOrDefault yields the default value, which clears any
            // earlier selection.
            if (_ProfileService.ProfileItemEnabled("BatchProfile-22F3-4511-A779-07A51F4FB6E8"))
            {
                string defaultBatch = _ProfileService.ProfileGetString("BatchProfile-22F3-4511-A779-07A51F4FB6E8");
                SelectedBatch = Batches.FirstOrDefault(k => k.Description == defaultBatch);
            }
            #endregion

            #region Dimesions 

            // The unit is applied only when the key is enabled and its text parses.
            if (_ProfileService.ProfileItemEnabled("DIMUnt-511-A779-07A51F4"))
            {
                BusinessObjectsShipping.DimensionMeasurementType dimUnit = (BusinessObjectsShipping.DimensionMeasurementType)0;
                if (System.Enum.TryParse<BusinessObjectsShipping.DimensionMeasurementType>(_ProfileService.ProfileGetString("DIMUnt-511-A779-07A51F4"), out dimUnit))
                {
                    Dimensions.MeasurementType = dimUnit;
                    // MeasurementType changes inside Dimensions, so the notification for
                    // Dimensions is raised here by hand.
                    OnPropertyChanged("Dimensions");
                }
            }

            #endregion

            #region Weights 

            // The weight unit follows the same enabled-then-parse pattern and is assigned through
            // the WeightType property.
            if (_ProfileService.ProfileItemEnabled("WgtUnt-40F7-B348-62E7E9"))
            {
                BusinessObjectsShipping.WeightType weightUnit = (BusinessObjectsShipping.WeightType)0;
                if (System.Enum.TryParse<BusinessObjectsShipping.WeightType>(_ProfileService.ProfileGetString("WgtUnt-40F7-B348-62E7E9"), out weightUnit))
                {
                    WeightType = weightUnit;
                }
            }

            #endregion

            #region International - Document Images

            // Profile images share the fixed name "Profile Image", so the entry from an earlier
            // profile can be found and replaced instead of piling up.
            string imageName = "Profile Image";
            string imagePath = _ProfileService.ProfileGetString("IntlLtrHeadPath-A779-07A51F4FB6E8");
            // A null or empty path skips the block and leaves the letterhead list and
            // International.DigitalLetterhead as they were.
            if (imagePath != null && imagePath != "")
            {
                // remove old profile image
                foreach (BusinessObjects.ImageItem imageitem in LetterheadImages.Where(k => k.Name == imageName).ToList())
                {
                    // ToList() copies the matches first, so removing from LetterheadImages inside
                    // the loop does not change the sequence being enumerated.
                    LetterheadImages.Remove(imageitem);
                }

                BusinessObjects.ImageItem ii = new BusinessObjects.ImageItem();
                ii.ImageType = BusinessObjects.ImageTypes.Image;
                ii.Name = imageName;
                ii.Path = imagePath;

                LetterheadImages.Add(ii);

                // The new item is both added to the choice list and made the selected letterhead.
                International.DigitalLetterhead = ii;
            }

            // The same replace-by-name step runs for the signature list, with
            // ImageTypes.Signature.
            imagePath = _ProfileService.ProfileGetString("IntlSigPath-4511-A779-07A51F4FB6E8");
            if (imagePath != null && imagePath != "")
            {
                // remove old profile image
                foreach (BusinessObjects.ImageItem imageitem in SignatureImages.Where(k => k.Name == imageName).ToList())
                {
                    SignatureImages.Remove(imageitem);
                }

                BusinessObjects.ImageItem ii = new BusinessObjects.ImageItem();
                ii.ImageType = BusinessObjects.ImageTypes.Signature;
                ii.Name = imageName;
                ii.Path = imagePath;

                SignatureImages.Add(ii);

                International.DigitalSignature = ii;
            }
            #endregion
            #region International - Printed Documents

            // The printed-document flags are written only when both International and its
            // PrintedDocuments exist.
            if (International != null)
            {
                if (International.PrintedDocuments != null)
                {
                    International.PrintedDocuments.CertificateOfOrigin = _ProfileService.ProfileGetBool("IntlCerOrgD-E30-79B7C8F37CAD");
                    International.PrintedDocuments.CommercialInvoice = _ProfileService.ProfileGetBool("IntlComInvD-A12-A7B4-500B02736B48");
                    International.PrintedDocuments.NAFTACOO = _ProfileService.ProfileGetBool("IntlComInvD-B98A-AD8C-4302-9B7F-753B6");
                    International.PrintedDocuments.ProformaInvoice = _ProfileService.ProfileGetBool("IntlProInvD-AC4F-79FD064D2129");
                    International.PrintedDocuments.ShipmentDetail = _ProfileService.ProfileGetBool("IntlShpDtlD-952DC-D609-43FE-821A");
                }
            }

            #endregion
            #region International - Document or Commodity

            BusinessObjectsShipping.InternationalCommodityType comOrDoc = InternationalCommodityType.Commodities;
            // The Commodities start value only fills the out argument; TryParse overwrites
            // comOrDoc, and the flags below change only on a successful parse.
            if (System.Enum.TryParse<BusinessObjectsShipping.InternationalCommodityType>(_ProfileService.ProfileGetString("IntlDocCom-RTY-4HG-1EF"), out comOrDoc))
            {
                // The model flags and the view model flags are kept as mirrored pairs, with
                // exactly one of Commodities or Documents true. Any parsed value other than
                // Commodities selects Documents.
                if (comOrDoc == InternationalCommodityType.Commodities)
                {
                    International.Commodities = true;
                    InternationalCommodities = true;

                    International.Documents = false;
                    InternationalDocuments = false;
                }
                else
                {
                    International.Commodities = false;
                    InternationalCommodities = false;

                    International.Documents = true;
                    InternationalDocuments = true;
                }
            }
            #endregion
            #region International - Document

            if (International.Document != null)
            {
                BusinessObjectsShipping.InternationalDocumentDescriptions d = (BusinessObjectsShipping.InternationalDocumentDescriptions)0;
                // The document type is assigned only when the stored string parses.
                if (System.Enum.TryParse<BusinessObjectsShipping.InternationalDocumentDescriptions>(_ProfileService.ProfileGetString("IntlDocType-952DC-D609-43FE-821A"), out d))
                {
                    International.Document.DocumentType = d;
                }
                string countryCode = _ProfileService.ProfileGetString("IntlDocCntyMnu-B98A-AD8C-4302-9B7F-753B6");
                // The stored code is trimmed and uppercased before matching, so " ca " matches an
                // entry whose Code is "CA". An unknown code leaves Document.Country unchanged.
                if (countryCode != null && countryCode.Trim() != "")
                {
                    if (_Countries.Count(k => k.Code == countryCode.ToUpper().Trim()) > 0)
                    {
                        International.Document.Country = _Countries.FirstOrDefault(k => k.Code == countryCode.ToUpper().Trim());
                    }
                }
            }
            #endregion
            #region Commercial Mode

            if (International != null)
            {
                // Terms of sale, purpose, filing type and exemption type all follow the
                // parse-then-assign pattern, each under its own null check.
                if (International.CommercialInvoice != null)
                {
                    BusinessObjectsShipping.TermsOfSale termsOfSale = (BusinessObjectsShipping.TermsOfSale)0;
                    if (Enum.TryParse<BusinessObjectsShipping.TermsOfSale>(_ProfileService.ProfileGetString("IntlTrmsSale-A746E-BC4E-41B8-B1DB-1E4B4A0D"), out termsOfSale))
                    {
                        International.CommercialInvoice.TermsOfSale = termsOfSale;
                    }

                    BusinessObjectsShipping.CIPurposeOfShipment purposeShipment = (BusinessObjectsShipping.CIPurposeOfShipment)0;
                    if (Enum.TryParse<BusinessObjectsShipping.CIPurposeOfShipment>(_ProfileService.ProfileGetString("IntlPurp-1844-4003-9522-4DE9FA8EBC5"), out purposeShipment))
                    {
                        International.CommercialInvoice.PurposeOfShipment = purposeShipment;
                    }
                }
                if (International.EEI != null)
                {
                    BusinessObjectsShipping.AESFilingTypes filingType = (BusinessObjectsShipping.AESFilingTypes)0;
                    if (Enum.TryParse<BusinessObjectsShipping.AESFilingTypes>(_ProfileService.ProfileGetString("IntlFTRAES-5228E-1A91-4790-8417-8FEBD4F2"), out filingType))
                    {
                        International.EEI.FilingType = filingType;
                    }

                    BusinessObjectsShipping.FTRExemptionTypes eemType = (BusinessObjectsShipping.FTRExemptionTypes)0;
                    if (Enum.TryParse<BusinessObjectsShipping.FTRExemptionTypes>(_ProfileService.ProfileGetString("IntlFTR-83CF7F-2D95-46E7-937C-951FB8"), out eemType))
                    {
                        International.EEI.FTRExemptionType = eemType;
                    }
                }

                // ETD is created if missing, so that IsEnabled and AddETDDocument below always
                // have a target.
                if (International.ETD == null) International.ETD = new ElectronicTradeDocuments();

                // IsEnabled changes only when the key is enabled; otherwise the existing value
                // stays.
                if (_ProfileService.ProfileItemEnabled("IntlETD-79B-CAC6-4A5A-A54D-4342FA4D"))
                {
                    International.ETD.IsEnabled = _ProfileService.ProfileGetBool("IntlETD-79B-CAC6-4A5A-A54D-4342FA4D");
                }

                // For each upload key, whether the key is enabled decides; its value is not read.
                // Documents is not cleared first, so every ApplyProfile call appends another set.
                if (_ProfileService.ProfileItemEnabled("ETDUpCI-3F4D1529C-8E64-7F8C"))
                {
                    AddETDDocument(ElectronicTradeDocumentType.CommercialInvoice);
                }
                if (_ProfileService.ProfileItemEnabled("ETDUpCOrg-3F4D1529C-8E64-7F8C"))
                {
                    AddETDDocument(ElectronicTradeDocumentType.CertificateOfOrigin);
                }
                if (_ProfileService.ProfileItemEnabled("ETDUpProInv-3F4D1529C-8E64-7F8C"))
                {
                    AddETDDocument(ElectronicTradeDocumentType.ProFormaInvoice);
                }


                // International's members were changed in place, so one notification is raised for
                // the whole object.
                OnPropertyChanged("International");
            }
            #endregion

            #region LTL

            // Tab visibility uses "Collapsed" when off, unlike the "Hidden" used for the notes and
            // custom label links.
            bool enableLtlTabUsedByCorporate = _ProfileService.ProfileGetBool("LTLTab-3F4D1529C-8E64-7F8C");

            if (enableLtlTabUsedByCorporate)
            {
                LTLTabVisible = "Visible";
            }
            else
            {
                LTLTabVisible = "Collapsed";
            }

            #endregion
            #region ScreenLocks

            bool enableScreenLocksTabUsedByCorporate = _ProfileService.ProfileGetBool("EnableScreenLocksTab-3F4D1529C-8E64-7F8C");

            if (enableScreenLocksTabUsedByCorporate)
            {
                ScreenLocksTabVisible = "Visible";
            }
            else
            {
                ScreenLocksTabVisible = "Collapsed";
            }


            #endregion
            #region CityStateZip


            CityStateZipCheckEnabled = _ProfileService.ProfileGetBool("CityStZip-3F4D1529C-8E64-7F8C");

            #endregion

            #region RETURNS
            // Return types are reloaded on each profile apply.
            LoadReturnTypes();
            #endregion

            #region IPD Port Routing

            // Stored through UseIPDPortRouting, which raises no change notification.
            this.UseIPDPortRouting = _ProfileService.ProfileGetBool("IPDMultiport-49A9C082-93E4-4533-99A7-29033B2134AC");

            #endregion

            #region Smart Post
            SmartPostSupported = _ProfileService.ProfileGetBool("SpSupported-M13TY-R1R-H15");
            SetAllowedServiceTypes();
            #endregion
            // These helpers run after the settings above, which they may read.
            ApplyProfileCustomLabel();
            ApplyProfileShippingHistory();

            ApplyProfileLTL();

            OneRateEnabled = _ProfileService.ProfileGetBool("Pkg-IsOneRateEnabled-20150910");

        }
        /// <summary>
        /// Selects the start tab only when the key is enabled. A value that parses but matches none
        /// of the four cases falls to default and selects the shipping tab. A value that fails to
        /// parse sets no flag, which leaves the current tab flags as they are.
        /// </summary>
        private void ApplyProfileDefaultTab()
        {
            if (_ProfileService.ProfileItemEnabled("SelectedTab-22F3-4511-A779-07A51F4FB6E8"))
            {
                BusinessObjectsShipping.ShippingTabs selectedTab = global::PriraVik.BusinessObjects.Shipping.ShippingTabs.Ship;
                if (System.Enum.TryParse<BusinessObjectsShipping.ShippingTabs>(_ProfileService.ProfileGetString("SelectedTab-22F3-4511-A779-07A51F4FB6E8"), out selectedTab))
                {
                    switch (selectedTab)
                    {
                        case global::PriraVik.BusinessObjects.Shipping.ShippingTabs.Ship:
                            TabShippingSelected = true;
                            break;
                        case global::PriraVik.BusinessObjects.Shipping.ShippingTabs.Batch:
                            TabBatchSelected = true;

                            break;
                        case global::PriraVik.BusinessObjects.Shipping.ShippingTabs.LTL:
                            TabLTLSelected = true;

                            break;
                        case global::PriraVik.BusinessObjects.Shipping.ShippingTabs.Returns:
                            TabReturnsSelected = true;

                            break;
                        default:
                            TabShippingSelected = true;

                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Builds a new CustomLabel from profile keys and publishes cl.CloneObject() rather than cl
        /// itself. The single CustomLabelItem is added only when the type is not NONE. When the
        /// type text fails to parse, TryParse leaves clti at the enum's zero value, and that value
        /// is what the NONE check compares against.
        /// </summary>
        private void ApplyProfileCustomLabel()
        {
            bool enableCustomLabels = _ProfileService.ProfileGetBool("EnableCustomLabels-22F3-4511-A779-07A51F4FB6E8");

            // The link visibility is set whether or not a label item is built below.
            VisibilityCustomLabelsLink = enableCustomLabels ? "Visible" : "Hidden"; ;

            global::PriraVik.BusinessObjects.Shipping.CustomLabel cl = new global::PriraVik.BusinessObjects.Shipping.CustomLabel();
            global::PriraVik.BusinessObjects.Shipping.CustomLabelItem cli = new BusinessObjects.Shipping.CustomLabelItem();
            BusinessObjects.Shipping.Enums.CustomLabelTypeIndicator clti = (BusinessObjects.Shipping.Enums.CustomLabelTypeIndicator)0;
            if (Enum.TryParse<BusinessObjects.Shipping.Enums.CustomLabelTypeIndicator>(_ProfileService.ProfileGetString("CLType-22F3-4511-A779-07A51F4FB6E8"), out clti))
            {
                cli.CustomLabelType = clti;
            }
            if (clti != BusinessObjects.Shipping.Enums.CustomLabelTypeIndicator.NONE)
            {
                // Position, size and barcode fields are stored as the raw profile strings, with no
                // numeric parsing here.
                cli.Arguments = _ProfileService.ProfileGetString("CLArgs-22F3-4511-A779-07A51F4FB6E8");
                cli.BarcodeHeight = _ProfileService.ProfileGetString("CLBcodeHeight-22F3-4511-A779-07A51F4FB6E8");
                cli.CustomLabelXPosition = _ProfileService.ProfileGetString("CLXPos-22F3-4511-A779-07A51F4FB6E8");
                cli.CustomLabelYPosition = _ProfileService.ProfileGetString("CLYPos-EE43-4511-A779-07A51F4FB6E8");
                cli.EndingX = _ProfileService.ProfileGetString("CLEndingX-22F3-4511-A779-07A51F4FB6E8");
                cli.EndingY = _ProfileService.ProfileGetString("CLEndingY-EE43-4511-A779-07A51F4FB6E8");
                cli.GraphicLocation = _ProfileService.ProfileGetString("CLGraphicLoc-22F3-4511-A779-07A51F4FB6E8");
                cli.TextString = _ProfileService.ProfileGetString("CLTextString-22F3-4511-A779-07A51F4FB6E8");
                cli.ThinBarWidth = _ProfileService.ProfileGetString("CLBcodeWidth-22F3-4511-A779-07A51F4FB6E8");
                BusinessObjects.Shipping.Enums.BarcodeType barcodeType = (BusinessObjects.Shipping.Enums.BarcodeType)0;
                if (Enum.TryParse<BusinessObjects.Shipping.Enums.BarcodeType>(_ProfileService.ProfileGetString("CLBcodeType-22F3-4511-A779-07A51F4FB6E8"), out barcodeType))
                {
                    cli.BarcodeType = barcodeType;
                }
                cl.Items.Add(cli);
            }
            // The relative position and the label-wide fields are set whether or not an item was
            // added.
            BusinessObjects.Shipping.Enums.CustomLabelRelativePosition e = (BusinessObjects.Shipping.Enums.CustomLabelRelativePosition)0;
            if (Enum.TryParse<BusinessObjects.Shipping.Enums.CustomLabelRelativePosition>(_ProfileService.ProfileGetString("CLRelativePosition-22F3-4511-A779-07A51F4FB6E8"), out e))
            {
                cl.RelativePosition = e;
            }
            cl.NonShippingLabelFlag = _ProfileService.ProfileGetBool("CLNonShipLblFlag-22F3-4511-A779-07A51F4FB6E8");
            cl.PrinterDPISetting = _ProfileService.ProfileGetString("CLPrtDPISetting-22F3-4511-A779-07A51F4FB6E8");
            cl.RFIDEPCNumber = _ProfileService.ProfileGetString("CLRFIDEPCNum-22F3-4511-A779-07A51F4FB6E8");
            cl.ThermalFontID = _ProfileService.ProfileGetString("CLThermalFontID-22F3-4511-A779-07A51F4FB6E8");
            CustomLabel = cl.CloneObject();
        }

        #region IPD Port Routing
        /// <summary>
        /// Flag that determines if we'll we use ID Port routing when calling rate.
        /// </summary>        
        public bool UseIPDPortRouting
        {
            // Plain backing-field accessor that raises no PropertyChanged, unlike most of the
            // history properties below.
            get
            {
                return _UseIPDPortRouting;
            }
            set
            {
                _UseIPDPortRouting = value;
            }
        }
        #endregion
        /// <summary>
        /// Appends one customer-generated document of the given type, creating International.ETD
        /// first if needed. It does not look for an existing document of the same type, so repeated
        /// calls add another entry each time.
        /// </summary>
        private void AddETDDocument(ElectronicTradeDocumentType documentType)
        {
            #region Create
            if (International.ETD == null) International.ETD = new ElectronicTradeDocuments();

            ElectronicTradeDocument vm = new ElectronicTradeDocument();

            vm.DocumentType = documentType;
            // Documents added from the profile are marked as customer generated.
            vm.GenerationType = global::PriraVik.BusinessObjects.Shipping.ElectronicTradeDocumentsGenerationTypes.CustomerGenerated;

            #endregion



            International.ETD.Documents.Add(vm);
        }
        #region History Search

        /// <summary>
        /// Among the history properties, only this setter stores the value without calling
        /// OnPropertyChanged.
        /// </summary>
        public BusinessObjectsShipping.HistoryShipmentStatusTypes HistoryShipmentStatus
        {
            get
            {
                return _HistoryShipmentStatus;
            }

            set
            {
                _HistoryShipmentStatus = value;
            }
        }
        public BusinessObjectsShipping.DatabasesType HistoryDatabaseType
        {
            get
            {
                return _HistoryDatabaseType;
            }

            set
            {
                _HistoryDatabaseType = value;
                OnPropertyChanged(nameof(HistoryDatabaseType));
            }
        }
        public BusinessObjectsShipping.SearchType HistorySearchType
        {
            get
            {
                return _HistorySearchType;
            }

            set
            {
                _HistorySearchType = value;
                OnPropertyChanged(nameof(HistorySearchType));
            }
        }
        public DateTime HistoryShipDate
        {
            get
            {
                return _HistoryShipDate;
            }

            set
            {
                _HistoryShipDate = value;
                OnPropertyChanged(nameof(HistoryShipDate));
            }
        }
        #endregion


        /// <summary>
        /// Sends a state code or name to the return sender rather than to the recipient.
        /// </summary>
        private void SetReturnState(String stateCode)
        {
            SetState(stateCode, true);
        }
        /// <summary>
        /// The string argument is not used; the call reloads the profile list every time.
        /// </summary>
        private void ReloadShippingProfile(string s)
        {
            LoadProfiles();
        }
        /// <summary>
        /// Turns a state code or full name into a state and assigns it to the recipient, or to the
        /// return sender when returns is set. A value longer than two characters is first matched
        /// case-insensitively against Name in _States. On a match it is replaced by that state's
        /// Code, and Recipient.State is set at once in both modes. For example, "texas" matching a
        /// Name "Texas" with Code "TX" becomes "TX".
        /// </summary>
        private void SetState(string code, bool returns = false)
        {
            if (code.Length > 2)
            {
                foreach (PriraVik.BusinessObjects.State s in _States)
                {
                    if (code.ToUpper() == s.Name.ToUpper())
                    {
                        code = s.Code;
                        Recipient.State = code.ToUpper();
                        break;
                    }
                }
            }

            if (returns)
            {
                // Return mode needs a return sender; without one, nothing further is assigned.
                if (ReturnItem == null || ReturnItem.Sender == null)
                    return;

                // A single match on the uppercased code wins; otherwise the first entry of
                // ReturnStates is used, and an empty list leaves the sender state unchanged.
                if (ReturnStates.Count(k => k.Code == code.ToUpper()) == 1)
                    ReturnItem.Sender.State = ReturnStates.Single(k => k.Code == code.ToUpper()).Code;
                else if (ReturnStates.Count > 0)
                    ReturnItem.Sender.State = ReturnStates[0].Code;
            }
            else
            {
                // For the recipient, a single match is assigned, otherwise the first state of a
                // non-empty list. When States is empty, the code is added as a new State with
                // empty other fields and then selected, so "ZZ" becomes the only entry.
                if (States.Count(k => k.Code == code.ToUpper()) == 1)
                {
                    if (Recipient != null)
                        Recipient.State = States.Single(k => k.Code == code.ToUpper()).Code;
                }
                else if (Recipient != null && States.Count > 0)
                    Recipient.State = States[0].Code;
                else if (States.Count == 0)
                {
                    PriraVik.BusinessObjects.State newst = new BusinessObjects.State(code, "", "");
                    States.Add(newst);
                    Recipient.State = States[0].Code;
                }
            }
        }


        /// <summary>
        /// Resolves a country the same two-step way as SetState, against _Countries. After the name
        /// lookup the code is compared as given, not uppercased. When it matches no single entry,
        /// "US" is used if exactly one US entry exists; otherwise the country stays unchanged.
        /// </summary>
        private void SetCountry(string code, bool returns = false)
        {
            if (code.Length > 2)
            {
                foreach (PriraVik.BusinessObjects.Country c in _Countries)
                {
                    if (code.ToUpper() == c.Name.ToUpper())
                    {
                        code = c.Code;
                        Recipient.Country = code.ToUpper();
                        break;
                    }
                }
            }

            if (returns)
            {
                if (ReturnItem == null || ReturnItem.Sender == null)
                    return;

                if (_Countries.Count(k => k.Code == code) == 1)
                {
                    ReturnItem.Sender.Country = _Countries.Single(k => k.Code == code).Code;
                }
                else if (_Countries.Count(k => k.Code == "US") == 1)
                    ReturnItem.Sender.Country = _Countries.Single(k => k.Code == "US").Code;
            }
            else
            {
                if (_Countries.Count(k => k.Code == code) == 1)
                {
                    if (Recipient != null)
                        Recipient.Country = _Countries.Single(k => k.Code == code).Code;
                }
                else if (_Countries.Count(k => k.Code == "US") == 1)
                    if (Recipient != null)
                        Recipient.Country = _Countries.Single(k => k.Code == "US").Code;
            }


        }

        /// <summary>
        /// Fills Countries from the ILocationProvider resolved from the container and prepends a
        /// placeholder. It then points the history search criteria at the same list with "US"
        /// preselected and loads the state list into _Statez. Any failure is rethrown as a new
        /// Exception whose message starts with the missing-provider text followed by the original
        /// message.
        /// </summary>
        private void LoadCountryList()
        {
            try
            {
                ILocationProvider countryProvider = _container.Resolve<ILocationProvider>();
                if (countryProvider == null)
                    throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.");
                Countries = countryProvider.Country_Get();
                Countries.OrderBy(k => k.Code);

                // The placeholder goes in at index 0 with an empty Code and ZipCityLookup off, so
                // it is the first choice shown.
                Countries.Insert(0, new PriraVik.BusinessObjects.Country { Code = "", Name = "Select Country", ZipCityLookup = false });

                // Single throws unless exactly one "US" entry exists. This inner catch swallows
                // that, so the criteria keep the list but get no preselected country, and loading
                // continues.
                try
                {
                    if (ShippingHistorySearchCriteria != null)
                    {
                        ShippingHistorySearchCriteria.Countries = Countries;
                        ShippingHistorySearchCriteria.Country = Countries.Single(k => k.Code == "US");
                    }

                }
                catch (Exception)
                {

                }

                _Statez = countryProvider.State_Get();
            }
            catch (Exception ex)
            {
                throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.\n\n" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Runs on every property change of the focus manager. When the package weight field, or
        /// the returns one, has focus, the manual-entry flag for that side is cleared and a scale
        /// read is forced. Package weight is checked first, so if both report focus only the
        /// shipping side is read.
        /// </summary>
        private void ShipScreenFocusManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ShipScreenFocusManager.PackageWeight)
            {
                _WeightManuallyTypedInIgnoreScaleRead = false;
                ForceReadScale("Shipping ViewModel");

            }
            else if (ShipScreenFocusManager.Returns_PackageWeight)
            {
                _WeightManuallyTypedInIgnoreScaleReadReturns = false;
                ForceReadScale("Shipping ViewModel Returns");
            }

        }


        /// <summary>
        /// By De Morgan's law the negated conjunction is true when any of PackageWeight,
        /// Returns_PackageWeight or LANNEVEL_Weight holds, and ConfirmEdit_Weight also allows a
        /// read. With only LANNEVEL_Weight true, the inner AND is false, its negation is true, and
        /// a read is allowed; with all four false the result is false.
        /// </summary>
        private bool CanReadWeight
        {
            get
            {
                if (!(!ShipScreenFocusManager.PackageWeight
                    && !ShipScreenFocusManager.Returns_PackageWeight
                    && !ShipScreenFocusManager.LANNEVEL_Weight)
                    || ShipScreenFocusManager.ConfirmEdit_Weight)
                { return true; }
                else
                {
                    return false;
                }


            }
        }
        /// <summary>
        /// Returns null when reading is not allowed, the scale is not enabled, or the scale call
        /// throws. Otherwise it returns the scale's result even when Error is set, so callers must
        /// check Error and Weight themselves. Each outcome except a disabled or message-less error
        /// writes a status line.
        /// </summary>
        private PriraVik.Client.Infrastructure.Services.ScaleResults ReadScale()
        {
            if (!CanReadWeight || !_ScaleEnabled) return null;

            try
            {
                IScale scaleservice = _container.Resolve<IScale>();

                ScaleResults rc = scaleservice.Read();


                if (rc.Error)
                {

                    // A null message, or "DISABLED" in any letter case, means there is no package
                    // and stays silent.
                    if (rc.Message == null || rc.Message.ToUpper() == "DISABLED")
                    {
                        // don’t notify if the service is disabled (no package)
                    }
                    else
                    {
                        UpdateShipmentStatusMessage("Scale Error: " + rc.Message);
                    }
                }
                else
                {
                    if (!rc.Weight.HasValue)
                    {
                        UpdateShipmentStatusMessage("Scale: No weight read");
                    }
                    else
                    {


                        // A weight of 2.5 produces "Scale: 2.5 read", using ToString's default
                        // formatting.
                        UpdateShipmentStatusMessage("Scale: " + rc.Weight.Value.ToString() + " read");

                    }
                }


                return rc;

            }
            catch (Exception e)
            {
                // Failures in resolving or reading the scale are reported as a status message, not
                // rethrown.
                UpdateShipmentStatusMessage("Scale: " + e.Message);

                return null;
            }

        }
        /// <summary>
        /// Replaces any earlier poll timer with a new DispatcherTimer, so ticks run on the
        /// dispatcher's thread. The interval comes from IScaleGeneralSettings, and the 30 assigned
        /// first is overwritten at once. Whether the scale is enabled is decided once here by
        /// trying to resolve IScale: a resolution failure turns reads off in ReadScale, but the
        /// timer is started either way.
        /// </summary>
        private void SetupScale()
        {
            if (_scaleTimer != null)
            {
                _scaleTimer.IsEnabled = false;
                _scaleTimer = null;
            }




            _scaleTimer = new System.Windows.Threading.DispatcherTimer();
            _scaleTimer.Tick += new EventHandler(_scaleTimer_Tick);

            IScaleGeneralSettings gs = _container.Resolve<IScaleGeneralSettings>();
            int ptis = 30;
            ptis = gs.ScalePollTimeInSeconds;



            // TimeSpan(0, 0, ptis) takes whole seconds, so a setting of 5 ticks every five
            // seconds.
            _scaleTimer.Interval = new TimeSpan(0, 0, ptis);

            _ScaleEnabled = false;
            try
            {
                IScale scaleservice = _container.Resolve<IScale>();
                _ScaleEnabled = true;
            }
            catch (Exception)
            {
                _ScaleEnabled = false;
            }

            _scaleTimer.IsEnabled = true;
            _scaleTimer.Start();


        }

    
        /// <summary>
        /// Stops the scale poll and the status timer, so a closed screen no longer reads the scale.
        /// </summary>
        public void Dispose()
        {
            // Tick is unhooked before the reference is dropped, so _scaleTimer_Tick no longer
            // runs. Each timer field is set to null, so a second Dispose call skips both blocks.
            if (_scaleTimer != null)
            {
                _scaleTimer.Stop();
                _scaleTimer.Tick -= _scaleTimer_Tick;
                _scaleTimer = null;
            }
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }
        }
    }
}
