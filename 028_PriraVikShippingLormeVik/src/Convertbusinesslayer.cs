using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Reflection;

using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects;

namespace PriraVik.Shipping.LormeVik
{
    // Class converts the Business objects to FXRS Transactions.
    public static class ConvertBusinessLayer
    {
        public static Dictionary<CloseCarriers, string> closeCarrierRequestTypes = new Dictionary<CloseCarriers, string> { { CloseCarriers.PRIRAVIK_EXPRESS, "FDXE" }, { CloseCarriers.PRIRAVIK_CUSTOMER_SPECIFIED, "FXFR" }, { CloseCarriers.PRIRAVIK_GROUND, "FDXG" }, { CloseCarriers.SALIDA_TRANSPORTATION, "FDXA" }, { CloseCarriers.SMART_POST, "FDXS" }, { CloseCarriers.T_AND_I_CARRIER, "FDXT" } };
        public static Dictionary<TrackingNumberRequestType, string> trackNoRequestTypes = new Dictionary<TrackingNumberRequestType, string> { { TrackingNumberRequestType.Express, "1" }, { TrackingNumberRequestType.Ground, "2" }, { TrackingNumberRequestType.Door_Tag, "3" }, { TrackingNumberRequestType.SmartPost, "4" }, { TrackingNumberRequestType.Ground_Home_Delivery, "5" }, { TrackingNumberRequestType.Express_International_Note, "7" }, { TrackingNumberRequestType.Express_International_Document, "8" }, { TrackingNumberRequestType.Express_International_Parcel, "9" }, { TrackingNumberRequestType.Express_International_Non_Document_Non_Parcel, "10" }, { TrackingNumberRequestType.Express_International_Document_Hold, "11" }, { TrackingNumberRequestType.Express_Freight, "17" }, { TrackingNumberRequestType.Express_Freight_Shipper_Special_Rates, "18" }, { TrackingNumberRequestType.Ground_Oversized, "20" }, { TrackingNumberRequestType.Ground_Oversized_Hold, "21" } };
        public static Dictionary<DimensionMeasurementType, string> dimMeasurementTypes = new Dictionary<DimensionMeasurementType, string> { { DimensionMeasurementType.Inches, "I" }, { DimensionMeasurementType.Centimeters, "C" } };
        public static Dictionary<TaxIDType, string> taxTypes = new Dictionary<TaxIDType, string> { { TaxIDType.FedralOrStateEmployerIdentificationNumberFEIN, "E" }, { TaxIDType.PersonalStateIDNumberSSN, "V" }, { TaxIDType.Other, "O" } };
        /// <summary>
        /// "None"-style entries map to the empty string so that callers can skip the field.
        /// GetFXRSFields likewise drops empty enum codes.
        /// </summary>
        public static Dictionary<SmartPostEndorsementTypes, string> smartpostEndoresementType = new Dictionary<SmartPostEndorsementTypes, string> { { SmartPostEndorsementTypes.NoEndorsement, "" }, { SmartPostEndorsementTypes.AddressCorrect, "1" }, { SmartPostEndorsementTypes.AddressServiceRequested, "2" }, { SmartPostEndorsementTypes.ChangedServiceRequested, "3" }, { SmartPostEndorsementTypes.ForwardingServiceRequested, "4" }, { SmartPostEndorsementTypes.FreezeNotMailable, "5" } };
        /// <summary>
        /// Codes are kept as strings so that leading zeros such as "03" are sent exactly as
        /// written.
        /// </summary>
        public static Dictionary<CIPurposeOfShipment, string> purposeOfShipment = new Dictionary<CIPurposeOfShipment, string> { { CIPurposeOfShipment.None, "" }, { CIPurposeOfShipment.SoldInTransaction, "03" }, { CIPurposeOfShipment.GiftShipment, "02" }, { CIPurposeOfShipment.NotSoldNotGift, "06" }, { CIPurposeOfShipment.ReturnAndRepairDutyVATUnpaid, "05" }, { CIPurposeOfShipment.ReturnAndRepairDutyVATPaid, "04" }, { CIPurposeOfShipment.SampleShipment, "01" } };
        public static Dictionary<PrinterOffset, string> printerOffset = new Dictionary<PrinterOffset, string> { { PrinterOffset.None, "" }, { PrinterOffset.OffsetLeft, "100" }, { PrinterOffset.OffsetRight, "200" }, { PrinterOffset.OffsetCenter, "300" } };
        public static Dictionary<HazMatPackingGroup, string> hazmatPackingType = new Dictionary<HazMatPackingGroup, string> { { HazMatPackingGroup.None, "" }, { HazMatPackingGroup.I, "I" }, { HazMatPackingGroup.II, "II" }, { HazMatPackingGroup.III, "III" } };
        public static Dictionary<PaperPrinterType, string> reportPrinterType = new Dictionary<PaperPrinterType, string> { { PaperPrinterType.Letter, "01" }, { PaperPrinterType.Legal, "02" } };
        public static Dictionary<WeightType, string> weightMeasurementTypes = new Dictionary<WeightType, string> { { WeightType.LBS, "LBS" }, { WeightType.KGS, "KGS" } };
        public static Dictionary<SignatureTypes, string> signatureTypes = new Dictionary<SignatureTypes, string> { { SignatureTypes.NoSignatureRequired, "0"}, { SignatureTypes.AdultSignatureRequired, "1"}, { SignatureTypes.DirectSignatureRequired, "2"}, { SignatureTypes.IndirectSignatureRequired, "3"}, { SignatureTypes.InfoAdultSignatureRequired, "4"} };
        public static Dictionary<PaymentTypes, string> paymentTypes = new Dictionary<PaymentTypes, string> { { PaymentTypes.Prepaid, "0" }, { PaymentTypes.Sender, "1" }, { PaymentTypes.Thirdparty, "2" }, { PaymentTypes.Collect, "3" } };
        public static Dictionary<DutyTaxPaymentTypes, string> DutyTaxPaymentType = new Dictionary<DutyTaxPaymentTypes, string> { { DutyTaxPaymentTypes.Auto, "0" }, { DutyTaxPaymentTypes.Sender, "1" }, { DutyTaxPaymentTypes.Recipient, "2" }, { DutyTaxPaymentTypes.ThirdParty, "3" } };

        public static Dictionary<TermsOfSale, string> termsOfSaleType = new Dictionary<TermsOfSale, string> { { TermsOfSale.None, "" }, { TermsOfSale.CFR, "1" }, { TermsOfSale.CIF, "2" }, { TermsOfSale.CIP, "3" }, { TermsOfSale.CPT, "4" }, { TermsOfSale.DDP, "5" }, { TermsOfSale.DDU, "6"} };
        public static Dictionary<HazardousMaterialUnitOfMeasure, string> hazmatUOM = new Dictionary<HazardousMaterialUnitOfMeasure, string> { { HazardousMaterialUnitOfMeasure.None, "" }, { HazardousMaterialUnitOfMeasure.Gallons, "gal." }, { HazardousMaterialUnitOfMeasure.Grams, "gr." }, { HazardousMaterialUnitOfMeasure.Kilograms, "kg." }, { HazardousMaterialUnitOfMeasure.Liters, "L." }, { HazardousMaterialUnitOfMeasure.Milliliters, "mL." }, { HazardousMaterialUnitOfMeasure.Ounces, "oz." }, { HazardousMaterialUnitOfMeasure.Pounds, "lb." }, { HazardousMaterialUnitOfMeasure.Quarts, "qt." }, { HazardousMaterialUnitOfMeasure.Pint, "pt."} };
        public static Dictionary<FTRExemptionTypes, string> ftrExceptionType = new Dictionary<FTRExemptionTypes, string> { { FTRExemptionTypes.None, "" }, { FTRExemptionTypes.NO_EEI_30_36, "NO EEI 30.36" }, { FTRExemptionTypes.NO_EEI_30_37_a, "NO EEI 30.37(a)" }, { FTRExemptionTypes.NO_EEI_30_37_f, "NO EEI 30.37(f)" }, { FTRExemptionTypes.NO_EEI_30_37_g, "NO EEI 30.37(g)" }, { FTRExemptionTypes.NO_EEI_30_37_h, "NO EEI 30.37(h)" }, { FTRExemptionTypes.NO_EEI_30_37_i, "NO EEI 30.37(i)" }, { FTRExemptionTypes.NO_EEI_30_37_j, "NO EEI 30.37(j)" }, { FTRExemptionTypes.NO_EEI_30_37_k, "NO EEI 30.37(k)" }, { FTRExemptionTypes.NO_EEI_30_39, "NO EEI 30.39" }, { FTRExemptionTypes.NO_EEI_30_40_a, "NO EEI 30.40(a)" }, { FTRExemptionTypes.NO_EEI_30_40_b, "NO EEI 30.40(b)" }, { FTRExemptionTypes.NO_EEI_30_40_c, "NO EEI 30.40(c)" }, { FTRExemptionTypes.NO_EEI_30_40_d, "NO EEI 30.40(d)" } };
        public static Dictionary<CIMiscellaneousCharges, string> commercialInvoiceMiscChargesTypes = new Dictionary<CIMiscellaneousCharges, string> { { CIMiscellaneousCharges.None, "" }, { CIMiscellaneousCharges.Clearance, "01" }, { CIMiscellaneousCharges.ClearanceEntry, "02" }, { CIMiscellaneousCharges.Commission, "03" }, { CIMiscellaneousCharges.Export, "04" }, { CIMiscellaneousCharges.Freight, "05" }, { CIMiscellaneousCharges.Tariff, "06" } };
        /// <summary>
        /// YourPackaging and PriraVikPak share the code "01", so this table cannot be reversed to
        /// recover the enum value.
        /// </summary>
        public static Dictionary<PackageTypes, string> packageTypes = new Dictionary<PackageTypes, string> { { PackageTypes.YourPackaging, "01" }, { PackageTypes.PriraVikEnvelope, "02" }, { PackageTypes.PriraVikSmallBox, "04" }, { PackageTypes.PriraVikMediumBox, "06" }, { PackageTypes.PriraVikExtraLargeBox, "15" }, { PackageTypes.PriraVikLargeBox, "25" }, { PackageTypes.PriraVikPak, "01" } };
        public static Dictionary<UnitOfMeasure, string> unitsOfMeasureType = new Dictionary<UnitOfMeasure, string> { { UnitOfMeasure.NEW, "E" }, { UnitOfMeasure.DOZ, "DOZ" }, { UnitOfMeasure.GRO, "GRO" }, { UnitOfMeasure.L, "L" }, { UnitOfMeasure.LB, "LB" }, { UnitOfMeasure.M, "B56" }, { UnitOfMeasure.MY2, "MSF" }, { UnitOfMeasure.OZ, "OZ" }, { UnitOfMeasure.P, "BBL" }, { UnitOfMeasure.F, "BFT" }, { UnitOfMeasure.BTU, "BTU" }, { UnitOfMeasure.BU, "BU" }, { UnitOfMeasure.C, "C" }, { UnitOfMeasure.CA, "CAR" }, { UnitOfMeasure.CD, "CD" }, { UnitOfMeasure.C2, "CFT" }, { UnitOfMeasure.CG, "CG" }, { UnitOfMeasure.C5, "CGM" }, { UnitOfMeasure.C8, "CKG" }, { UnitOfMeasure.CLB, "CLB" }, { UnitOfMeasure.CLF, "CLF" }, { UnitOfMeasure.CM, "CM" }, { UnitOfMeasure.CM3, "CM3" }, { UnitOfMeasure.CRT, "CRT" }, { UnitOfMeasure.CH, "CSI" }, { UnitOfMeasure.CTN, "CTN" }, { UnitOfMeasure.CIF, "CUR" }, { UnitOfMeasure.CIP, "CWT" }, { UnitOfMeasure.CU , "CY" }, { UnitOfMeasure.CUT, "CYD" }, { UnitOfMeasure.__, "CYG" }, { UnitOfMeasure.__1, "CYK" }, { UnitOfMeasure.__2, "DEG" }, { UnitOfMeasure.DPC, "DPC" }, { UnitOfMeasure.DPR, "DPR" }, { UnitOfMeasure.R, "R" }, { UnitOfMeasure.F0, "F" }, { UnitOfMeasure.F1, "FT" }, { UnitOfMeasure.F1P, "G" }, { UnitOfMeasure.F15, "GAL" }, { UnitOfMeasure.F16, "GR" }, { UnitOfMeasure.F16P, "GRL" }, { UnitOfMeasure.F17, "GRM" }, { UnitOfMeasure.F17P, "HUN" }, { UnitOfMeasure.F18, "HZ" }, { UnitOfMeasure.F18P, "JWL" }, { UnitOfMeasure.F19, "K" }, { UnitOfMeasure.F19P, "KG" }, { UnitOfMeasure.F2, "KHZ" }, { UnitOfMeasure.F20, "KM" }, { UnitOfMeasure.F22, "KM2" }, { UnitOfMeasure.F23, "KM3" }, { UnitOfMeasure.F20P, "KN" }, { UnitOfMeasure.F21, "KPA" }, { UnitOfMeasure.KSB, "KSB" }, { UnitOfMeasure.KWT, "KW" }, { UnitOfMeasure.KWH, "KKWH" }, { UnitOfMeasure.A, "LBC" }, { UnitOfMeasure.A0, "LF" }, { UnitOfMeasure.LFT, "LFT" }, { UnitOfMeasure.LIN, "LIN" }, { UnitOfMeasure.LNM, "LNM" }, { UnitOfMeasure.LTR, "LTR"}, { UnitOfMeasure.LYD, "LYD" }, { UnitOfMeasure.M0, "M" }, { UnitOfMeasure.H, "M2" }, { UnitOfMeasure.H4, "M3" }, { UnitOfMeasure.MBE, "MBE" }, { UnitOfMeasure.MBF, "MBF" }, { UnitOfMeasure.MBQ, "MBQ" }, { UnitOfMeasure.MC, "MC" }, { UnitOfMeasure.MCF, "MCF" }, { UnitOfMeasure.MET, "MET" }, { UnitOfMeasure.MFT, "MFT" }, { UnitOfMeasure.MK, "MG" }, { UnitOfMeasure.ML0, "ML" }, { UnitOfMeasure.MLF, "MLF" }, { UnitOfMeasure.MPA, "MPA" }, { UnitOfMeasure.MSI, "MSI" }, { UnitOfMeasure.MYD, "MYD" }, { UnitOfMeasure.NO, "NO" }, { UnitOfMeasure.PC, "PC" }, { UnitOfMeasure.PCS, "PCS" }, { UnitOfMeasure.PFG, "PFG" }, { UnitOfMeasure.PFL, "PFL" }, { UnitOfMeasure.PK, "PK" }, { UnitOfMeasure.PR, "PR" }, { UnitOfMeasure.PRS, "PRS" }, { UnitOfMeasure.PSI, "PSI" }, { UnitOfMeasure.QT, "QT" }, { UnitOfMeasure.ROL, "ROL" }, { UnitOfMeasure.SBE, "SBE" }, { UnitOfMeasure.SF, "SFT" }, { UnitOfMeasure.SU, "SQ" }, { UnitOfMeasure.SY, "SQI" }, { UnitOfMeasure.SD, "STN" }, { UnitOfMeasure.SDF, "SYD" }, { UnitOfMeasure.TFO, "TOZ" }, { UnitOfMeasure.TUD, "X" }, { UnitOfMeasure.TYD, "YD" }, { UnitOfMeasure.__3, "YN" }, { UnitOfMeasure.UA, "ADJ" } };
        public static Dictionary<CurrencyOptions, string> currencyTypes = new Dictionary<CurrencyOptions, string> { { CurrencyOptions.NethAnt, "ANG" }, { CurrencyOptions.NewKw, "ARA" }, { CurrencyOptions.NewKwanza, "ARN" }, { CurrencyOptions.AstrDoll, "AUD" }, { CurrencyOptions.Aruban, "AWG" }, { CurrencyOptions.BarbadDoll, "BBD" }, { CurrencyOptions.BahrainDinar, "BHD" }, { CurrencyOptions.BermuDoll, "BMD" }, { CurrencyOptions.BrunDoll, "BND" }, { CurrencyOptions.Real, "BRL" }, { CurrencyOptions.CanaDoll, "CAD" }, { CurrencyOptions.SWISSFarc, "CHP" }, { CurrencyOptions.YuanOrRenmimbi, "CNY" }, { CurrencyOptions.CypruPounds, "CYL" }, { CurrencyOptions.DirhaOrArabiaEmira, "DHS" }, { CurrencyOptions.DanisKrone, "DKK" }, { CurrencyOptions.EastCairDoll, "ECD" }, { CurrencyOptions.EgyptPound, "EGP" }, { CurrencyOptions.Euro, "EUR" }, { CurrencyOptions.HongKondDolar, "HKD" }, { CurrencyOptions.IndisRupee, "INR" }, { CurrencyOptions.JamaicaDoll, "JAD" }, { CurrencyOptions.Yen, "JYE" }, { CurrencyOptions.KuwaiDinar, "KUD" }, { CurrencyOptions.Pataca, "MOP" }, { CurrencyOptions.Rinqqit, "MYR" }, { CurrencyOptions.Cordoka, "NMP" }, { CurrencyOptions.Krone, "NOK" }, { CurrencyOptions.NewTawanDoll, "NTD" }, { CurrencyOptions.NewzeDoll, "NZD" }, { CurrencyOptions.PhilipPeso, "PHP" }, { CurrencyOptions.PakisRupee, "PKR" }, { CurrencyOptions.RepubPeso, "RDD" }, { CurrencyOptions.SaudRiyal, "SAR" }, { CurrencyOptions.KronaSweden, "SEK" }, { CurrencyOptions.SwissFranc, "SFR" }, { CurrencyOptions.SingapDoll, "SID" }, { CurrencyOptions.ThailBaht, "THB" }, { CurrencyOptions.TurksLira, "TRL" }, { CurrencyOptions.TrinTobbaDoll, "TTD" }, { CurrencyOptions.PoundSterling, "UKL" }, { CurrencyOptions.USDollar, "USD" }, { CurrencyOptions.UruPeso, "UYP" }, { CurrencyOptions.BolivBong, "VEB" }, { CurrencyOptions.SouthKoreWon, "WON" }, { CurrencyOptions.SouthAfriRand, "ZAR" } };
        /// <summary>
        /// Several services share a code, for example "01", "03", "06" and "70", so a code alone
        /// does not identify one service. Codes differ in width ("0", "07", "111"), so they must
        /// not be parsed or padded as numbers.
        /// </summary>
        public static Dictionary<ServiceType, string> ServiceType = new Dictionary<ServiceType, string> { { PriraVik.BusinessObjects.Shipping.ServiceType.PRIORITY_OVERNIGHT, "0" },{ PriraVik.BusinessObjects.Shipping.ServiceType.PRIRAVIK_2DAY, "1" }, { PriraVik.BusinessObjects.Shipping.ServiceType.FIRST_OVERNIGHT, "6"},{ PriraVik.BusinessObjects.Shipping.ServiceType.STANDARD_OVERNIGHT, "3"},{ PriraVik.BusinessObjects.Shipping.ServiceType.PRIRAVIK_2DAY_AM, "5"},{ PriraVik.BusinessObjects.Shipping.ServiceType.PRIRAVIK_1DAY_FREIGHT, "07"},{ PriraVik.BusinessObjects.Shipping.ServiceType.INTERNATIONAL_ECONOMY, "01"}, {PriraVik.BusinessObjects.Shipping.ServiceType.INTERNATIONAL_PRIORITY, "01"}, {PriraVik.BusinessObjects.Shipping.ServiceType.PRIRAVIK_2DAY_FREIGHT, "2P"} , {PriraVik.BusinessObjects.Shipping.ServiceType.INTERNATIONAL_ECONOMY_FREIGHT, "03"}, {PriraVik.BusinessObjects.Shipping.ServiceType.PRIRAVIK_INTERNATIONAL_PRIORITY_EXPRESS, "03"}, {PriraVik.BusinessObjects.Shipping.ServiceType.INTERNATIONAL_PRIORITY_DIRECT_DISTRIBUCTION, "05"}, {PriraVik.BusinessObjects.Shipping.ServiceType.PRIRAVIK_FREIGHT_ECONOMY, "06"}, {PriraVik.BusinessObjects.Shipping.ServiceType.INTERNATIONAL_ECONOMY_DISTRIBCTION, "06"}, {PriraVik.BusinessObjects.Shipping.ServiceType.INTERNATIONAL_PRIORITY_FREIGHT, "20"}, {PriraVik.BusinessObjects.Shipping.ServiceType.INTERNATIONAL_DISTRIBUTION_FREIGHT, "70"}, {PriraVik.BusinessObjects.Shipping.ServiceType.EUROPE_FIRST_INTERNATIONAL_PRIORITY, "70"}, {PriraVik.BusinessObjects.Shipping.ServiceType.PRIRAVIK_1DAY_FREIGHT_REGIONAL, "80"}, {PriraVik.BusinessObjects.Shipping.ServiceType.PRIRAVIK_1DAY_FREIGHT_NATIONAL, "83"}, {PriraVik.BusinessObjects.Shipping.ServiceType.REGIONAL_INTERNATIONAL_PRIORITY, "90"}, {PriraVik.BusinessObjects.Shipping.ServiceType.PRIRAVIK_EXPRESS_FREIGHT_3DAY, "92"}, {PriraVik.BusinessObjects.Shipping.ServiceType.EXPRESS_SAVER, "111"}, {PriraVik.BusinessObjects.Shipping.ServiceType.ONECODE_ECONOMY_BUSINESS_CLASS, "999"}, {PriraVik.BusinessObjects.Shipping.ServiceType.PRIORITY_EXPRESS, "17"}, {PriraVik.BusinessObjects.Shipping.ServiceType.INTERNATIONAL_PRIORITY_FREIGHT_DISTRIBUTION, "18"}, {PriraVik.BusinessObjects.Shipping.ServiceType.GROUND, "00"}, {PriraVik.BusinessObjects.Shipping.ServiceType.GROUND_HOME_DELIVERY, "82"}, {PriraVik.BusinessObjects.Shipping.ServiceType.PRIRAVIK_GROUND_PACKAGE_RETURN_PROGRAM, "84"}, {PriraVik.BusinessObjects.Shipping.ServiceType.SMART_POST, "86"}, {PriraVik.BusinessObjects.Shipping.ServiceType.PRIRAVIK_PRIORITY_ALERT, "121"}, { PriraVik.BusinessObjects.Shipping.ServiceType.PRIRAVIK_INTERNATIONAL_ECONOMY_DIRECT_DISTRIBUTION, "39"}, { PriraVik.BusinessObjects.Shipping.ServiceType.PRIRAVIK_INTERNATIONAL_ECONOMY_EXPRESS, "49"}
        };
        /// <summary>
        /// FilingAttachedDoc and FiledViaFastrac both send "3".
        /// </summary>
        public static Dictionary<B13AFilingOptions, string> b13aFillingTypes = new Dictionary<B13AFilingOptions, string> { { B13AFilingOptions.NotFiledmFIITRequired, "1" }, { B13AFilingOptions.SummaryFilingAES3ITN, "2" }, { B13AFilingOptions.FilingAttachedDoc, "3" }, { B13AFilingOptions.FiledViaFastrac, "3" } };
        public static Dictionary<PrinterTypes, string> printerTypes = new Dictionary<PrinterTypes, string> { { PrinterTypes.Normal, "N" }, { PrinterTypes.ThermalFmtr, "F" }, { PrinterTypes.Thermal, "T" }, { PrinterTypes.BothNoFmtr, "B" }, { PrinterTypes.ThermalPlus, "S" } };
        public static Dictionary<LabelTypes, string> printerLabelTypes = new Dictionary<LabelTypes, string> { { LabelTypes.zpl199, "199" }, { LabelTypes.zpl299, "299" }, { LabelTypes.zpl399, "399" }, { LabelTypes.zpl499, "499" }, { LabelTypes.epl188, "188" }, { LabelTypes.epl288, "288" }, { LabelTypes.epl388, "388" }, { LabelTypes.epl488, "488" }, { LabelTypes.DIB, "DIB" }, { LabelTypes.D46, "46D" }, { LabelTypes.D48, "48D" }, { LabelTypes.D49, "49D" }, { LabelTypes.PDF, "PDF" }, { LabelTypes.P46, "46P" }, { LabelTypes.P48, "48P" }, { LabelTypes.P49, "49P" }, { LabelTypes.PNG, "PNG" }, { LabelTypes.L46, "46L" }, { LabelTypes.L48, "48L" }, { LabelTypes.L49, "49L" }, { LabelTypes.QL, "4QL" }, { LabelTypes.QP, "4QP" }, { LabelTypes.QD, "4QD" } };
        public static Dictionary<DocTabOrientations, string> labelOrientation = new Dictionary<DocTabOrientations, string> { { DocTabOrientations.Top, "3" }, { DocTabOrientations.Bottom, "4" } };
        /// <summary>
        /// Maps a bool to the engine's Y/N text for callers that need an explicit "N". Reflected
        /// bool fields emit only "Y".
        /// </summary>
        public static Dictionary<bool, string> yesNo = new Dictionary<bool, string> { { true, "Y" }, { false, "N" } };
        public static Dictionary<HomeDeliveryType, string> homedeliveryType = new Dictionary<HomeDeliveryType, string> { { HomeDeliveryType.None, "" }, { HomeDeliveryType.DATE_CERTAIN, "3" }, { HomeDeliveryType.EVENING, "1" }, { HomeDeliveryType.APPOINTMENT, "2" } };
        public static Dictionary<CODAddFreightCharges, string> codAddedFreightCharges = new Dictionary<CODAddFreightCharges, string> { { CODAddFreightCharges.No, "N" }, { CODAddFreightCharges.IncludeAllFreight, "1" }, { CODAddFreightCharges.IncludeAllOptionalCharges, "2" }, { CODAddFreightCharges.IncludeEverythingListed, "3" }, { CODAddFreightCharges.IncludeRequiredCharges, "4" }, {CODAddFreightCharges.IncludeTotal, "5"}, {CODAddFreightCharges.IncludeAllSurCharges, "6"} };
        public static Dictionary<CODCollectionType, string> codCollectionTypes = new Dictionary<CODCollectionType, string> { { CODCollectionType.Any, "" }, { CODCollectionType.CASH, "1" }, { CODCollectionType.CASHIERS_CHECK, "2" }, { CODCollectionType.GUARANTEED_FUNDS, "3" }, { CODCollectionType.COMPANY_CHECK, "4" }, { CODCollectionType.PERSONAL_CHECK, "5" }, { CODCollectionType.COMBINE_COMPANY_CHECK_PERSONAL_CHECK, "6" } };
        /// <summary>
        /// None and the first description both send "0", as do Catalogs and
        /// CheckOrDraftsNotPaymentValue with "6". Codes are not contiguous, with no "36" entry.
        /// </summary>
        public static Dictionary<InternationalDocumentDescriptions, string> intlDocumentTypes = new Dictionary<InternationalDocumentDescriptions, string> { { InternationalDocumentDescriptions.None, "0" }, { InternationalDocumentDescriptions.AccountingBookkeepingCommercialDocuments, "0" }, { InternationalDocumentDescriptions.Auto_EnginesForMotorVehicles, "1" }, { InternationalDocumentDescriptions.Aviation_EnginesForAircraftNonToys, "2" }, { InternationalDocumentDescriptions.BankingCreditCommercial, "3" }, { InternationalDocumentDescriptions.BooksPeriodicalsPrintMatter, "4" }, { InternationalDocumentDescriptions.BusinessContractDocuments, "5" }, { InternationalDocumentDescriptions.Catalogs, "6" }, { InternationalDocumentDescriptions.CheckOrDraftsNotPaymentValue, "6" }, { InternationalDocumentDescriptions.ClinicalSamplesSpecimensBiomedicalClassificationCategoryA, "7" }, { InternationalDocumentDescriptions.DiagnosticSpecimensAndSamples, "8" }, { InternationalDocumentDescriptions.Electrical_ElectronicMachineryTransformers, "9" }, { InternationalDocumentDescriptions.BusinessPapersDocumentsForConveyanceOnlyPapers, "10" }, { InternationalDocumentDescriptions.PersonalRecordsSchoolCredentials, "11" }, { InternationalDocumentDescriptions.FineArt, "12" }, { InternationalDocumentDescriptions.Gems_JewelryCoins_PreciousMetals, "13" }, { InternationalDocumentDescriptions.InventionsIncludesInfoRequiredForPatentability, "14" }, { InternationalDocumentDescriptions.InvoicesAndPurchaseOrders, "15" }, { InternationalDocumentDescriptions.LegalCommunications, "16" }, { InternationalDocumentDescriptions.LetterPostAndDocuments, "17" }, { InternationalDocumentDescriptions.LetterPostMailable, "18" },{ InternationalDocumentDescriptions.BooksPeriodicalsPrintMatterForBlindPersons, "19" }, { InternationalDocumentDescriptions.ModelingSculpturStatuesTrophyNoncommercial, "20" }, { InternationalDocumentDescriptions.MaterialsBiomedWasteClassificationCategoryB, "21" }, { InternationalDocumentDescriptions.Medical_ScientificTestKitsReagentsDiagnostic, "22" }, { InternationalDocumentDescriptions.MagnetosAndMagnetoChargesForShips, "23" }, { InternationalDocumentDescriptions.MicrofilmsMicrofiche, "24" }, { InternationalDocumentDescriptions.MusicalScoresWithAlphabetOrNumericalMarks, "25" }, { InternationalDocumentDescriptions.OpticalComponentsElectro_OpticalSwitchesMultiMediaProjectors, "26" }, { InternationalDocumentDescriptions.PharmaceuticalsAndConsumableChemicals, "27" }, { InternationalDocumentDescriptions.PhonographAndPhonographNeedles, "28" }, { InternationalDocumentDescriptions.PhotographicFilm, "29" }, { InternationalDocumentDescriptions.Photographs30, "30" }, { InternationalDocumentDescriptions.Photographs31, "31" }, { InternationalDocumentDescriptions.Plans33, "32" }, { InternationalDocumentDescriptions.PostalFormsOfficial, "33" }, { InternationalDocumentDescriptions.PrintedPublicationsAndPublicityMaterialMailedToIndividualAddressees, "34" }, { InternationalDocumentDescriptions.PrintedPublicationsAndPublicityMaterialSentInQuantities, "35" }, { InternationalDocumentDescriptions.SamplesSpecimensBiomedToxicClassificationCategoryIB, "37" }, { InternationalDocumentDescriptions.SeedsCulturesSpecimensAndMicrobiological, "38" }, { InternationalDocumentDescriptions.SoundTapesRecordingsVideoTapesForToyAndEntertainmentPurposes, "39" }, { InternationalDocumentDescriptions.Tobacco, "40" }, { InternationalDocumentDescriptions.TradePreparatoryAdvertisingSampleAndTesterMaps, "41" }, { InternationalDocumentDescriptions.VigilsForShips, "42" }, { InternationalDocumentDescriptions.VideoRecordings, "43" }, { InternationalDocumentDescriptions.WebTopographyOrStampingOnMagnetictypewriterOrSimilarStockForENVIRONMENTALPURPOSESorNewsprintSpecificationFile, "44" }, { InternationalDocumentDescriptions.WebTopographyOrStampingOnMagnetictypewriterOrSimilarStockForCOMMERCIALPURPOSESorNewsprintSpecificationFile, "45" }, { InternationalDocumentDescriptions.WebTopographyOrStampingOnMagnetictypewriterOrSimilarStockForNONENVIRONMENTALPURPOSESorNewsprintSpecificationFile, "46" }, { InternationalDocumentDescriptions.WrittenPapersAndDocumentsNotException, "47" }, { InternationalDocumentDescriptions.ArmsAndWeaponsContinues, "48" }, { InternationalDocumentDescriptions.WoodenContainersAndCases, "49" }, { InternationalDocumentDescriptions.Appliances, "50" }, { InternationalDocumentDescriptions.InvalidsInvalidCarriages, "51" }, { InternationalDocumentDescriptions.CamouflageArticles, "52" }, { InternationalDocumentDescriptions.FurariusFixedCarWhichHasABrokenSpring, "53" }, { InternationalDocumentDescriptions.HarderABattlingTrackWhichHasABrokenSpring, "54" }, { InternationalDocumentDescriptions.MilitaryBand, "55" }, { InternationalDocumentDescriptions.ProfessionalReferenceMaterial, "56" }, { InternationalDocumentDescriptions.FilmVideoAndDVD, "57" } };
        /// <summary>
        /// Gives only the language part. It is paired with emailLanguageLocaleType, whose entry may
        /// be empty when no region is sent.
        /// </summary>
        public static Dictionary<EmailLanguage, string> emailLanguageType = new Dictionary<EmailLanguage, string> { { EmailLanguage.DANISH, "da" }, { EmailLanguage.GERMAN, "de" }, { EmailLanguage.ENGLISH, "en" }, { EmailLanguage.SPANISH, "es" }, { EmailLanguage.SPANISH_NORTH_AMERICA, "es" }, { EmailLanguage.FRENCH, "fr" }, { EmailLanguage.FRENCH_CANADA, "fr" }, { EmailLanguage.ITALIAN, "it" }, { EmailLanguage.JAPANESE, "ja" }, { EmailLanguage.KOREAN, "ko" }, { EmailLanguage.DUTCH, "nl" }, { EmailLanguage.PORTUGUESE, "pt" }, { EmailLanguage.SWEDISH, "sv" }, { EmailLanguage.CHINESE_SIMPLIFIED, "zh" }, { EmailLanguage.CHINESE_TRADITIONAL, "zh" }, { EmailLanguage.CHINESE_TRADITIONAL_HONG_KONG, "zh" } };
        public static Dictionary<EmailLanguage, string> emailLanguageLocaleType = new Dictionary<EmailLanguage, string> { { EmailLanguage.DANISH, "" }, { EmailLanguage.GERMAN, "" }, { EmailLanguage.ENGLISH, "" }, { EmailLanguage.SPANISH, "ES" }, { EmailLanguage.SPANISH_NORTH_AMERICA, "" }, { EmailLanguage.FRENCH, "CA" }, { EmailLanguage.FRENCH_CANADA, "" }, { EmailLanguage.ITALIAN, "" }, { EmailLanguage.JAPANESE, "" }, { EmailLanguage.KOREAN, "" }, { EmailLanguage.DUTCH, "" }, { EmailLanguage.PORTUGUESE, "" }, { EmailLanguage.SWEDISH, "" }, { EmailLanguage.CHINESE_SIMPLIFIED, "CN" }, { EmailLanguage.CHINESE_TRADITIONAL, "TW" }, { EmailLanguage.CHINESE_TRADITIONAL_HONG_KONG, "HK" } };
        public static Dictionary<EmailFormat, string> emailFormatType = new Dictionary<EmailFormat, string> { { EmailFormat.HTML, "H" }, { EmailFormat.PLAIN_TEXT, "T" } };
        public static Dictionary<AdmissibilityPackageType, string> admissibilityPackageTypes = new Dictionary<AdmissibilityPackageType, string> { { AdmissibilityPackageType.None, "" }, { AdmissibilityPackageType.Bag, "BAG" }, { AdmissibilityPackageType.Barrel, "BBL" }, { AdmissibilityPackageType.Basket, "BSK" }, { AdmissibilityPackageType.Box, "BOX" }, { AdmissibilityPackageType.BundleOfStraw, "BXT" }, { AdmissibilityPackageType.Bundle, "BDL" }, { AdmissibilityPackageType.Carton, "CTN" }, { AdmissibilityPackageType.Case, "CAS" }, { AdmissibilityPackageType.Container, "CNT" }, { AdmissibilityPackageType.Crate, "CRT" }, { AdmissibilityPackageType.Cylinder, "CYL" }, { AdmissibilityPackageType.Drum, "DRM" }, { AdmissibilityPackageType.Envelope, "ENV" }, { AdmissibilityPackageType.Package, "PKG" }, { AdmissibilityPackageType.Pallet, "PAL" }, { AdmissibilityPackageType.Platform, "PLT" },{ AdmissibilityPackageType.Other, "PCS" }, { AdmissibilityPackageType.Reel, "REL" }, { AdmissibilityPackageType.Roll, "ROL" }, { AdmissibilityPackageType.Skid, "SKD" }, { AdmissibilityPackageType.Tank, "TNK" }, { AdmissibilityPackageType.TubeOrPipe, "TBE" } };

        /// <summary>
        /// Creates the Open Shipment Transaction
        /// </summary>
        public static string CreateOpenShipmentTransaction(Object shipment, OpenShippingFlags OSFlags, int index = 0)
        {
            string transaction = "";
            transaction = "0,\"020\"";

            if (shipment != null)
            {
                transaction += GetFXRSFields(shipment);
            }


            // Without flags, no 541/542/2600 fields are written and the transaction holds only the
            // header, the object's fields and the terminator.
            if (OSFlags != null)
            {
                transaction += "541," + TransactionFunctions.AddDoubleQuotes(OSFlags.OpenShipFlags);

                // The exact type is compared, so a subclass of Shipment skips the 542 and 2600
                // fields.
                if (shipment != null && shipment.GetType() == typeof(Shipment))
                {
                    Shipment _shipment = new Shipment();
                    _shipment = (Shipment)shipment;

                    // The shipment ID is sent as 542 only when an international section exists and
                    // its facility code is the empty string. A null code does not match.
                    if (_shipment.International != null && _shipment.International.IPDIORFacilityCode == "")
                    {
                        transaction += "542," + TransactionFunctions.AddDoubleQuotes(_shipment.ID);
                    }
                    // Field 2600 is set to "4" only when COD is off and the shipment is not
                    // international. SpecialService and COD must be non-null here or this throws.
                    if (_shipment.SpecialService.COD.IsEnabled == false && (_shipment.International == null || _shipment.International.IsEnabled == false))
                    {
                        transaction += "2600," + TransactionFunctions.AddDoubleQuotes("4");
                    }
                }

            }
            transaction += "99,\"\"";
            return transaction;
        }
        /// <summary>
        /// Builds a freight transaction under the "060" header from the same reflected fields as an
        /// open shipment.
        /// </summary>
        public static string CreateLTLTransaction(Object shipment)
        {
            string transaction = "";

            transaction = "0,\"060\"";

            if (shipment != null)
            {
                transaction += GetFXRSFields(shipment);
            }

            // Field 23 is adjusted on the flattened fields before the terminator is appended, so
            // the 99 field is never touched by the modification.
            transaction = TransactionFunctions.FieldModification(transaction, "23", "");
            transaction += "99,\"\"";
            return transaction;
        }


        /// <summary>
        /// Gets the FXRS transaction.
        /// </summary>
        /// <param name="obj">The business object.</param>
        /// <returns>System.String .</returns>
        public static string GetFXRSFields(Object obj, int Index = 1)
        {
            string transaction = "";

            if (obj != null)
            {
                Type t = obj.GetType();
                PropertyInfo[] props = t.GetProperties();

                // A disabled object contributes nothing, including its nested objects and
                // collections, so switching IsEnabled off silences a whole branch.
                if (ObjectIsEnabled(obj))
                {
                    // For a collection, the elements are flattened first. The collection's own
                    // public properties are still walked afterwards and emit only if they carry a
                    // tagged attribute.
                    if (obj is System.Collections.ICollection)
                    {
                        int i = 1;
                        foreach (object all in (System.Collections.ICollection)obj)
                        {
                            transaction += GetFXRSFields(all, i);
                            i++;
                        }

                    }

                    foreach (PropertyInfo pi in props)
                    {
                        // Only properties whose type lives under a System namespace are read as
                        // field values here. That covers strings, numbers, bool, DateTime,
                        // nullables and System.Collections.Generic lists. Custom, enum and nested
                        // object types fall through to the branches below.
                        if (pi.PropertyType.FullName.StartsWith("System."))
                        {
                            object[] attrs = pi.GetCustomAttributes(false);

                            foreach (object fsmsAttr in attrs)
                            {
                                // Null property values are skipped entirely, which also makes the
                                // later ToString calls on this value non-null.
                                if (pi.GetValue(obj, null) != null)
                                {
                                    if (fsmsAttr.GetType() == typeof(FSMSProperty))
                                    {
                                        if (pi.Name == "Charges")
                                        {
                                            transaction = transaction ?? "";
                                        }

                                        int i = 1;
                                        object x = pi.GetValue(obj, null);

                                        // A property marked FSMSProperty must hold an ICollection,
                                        // or this cast throws. Each element is flattened with its
                                        // 1-based position, so the second element's fields get the
                                        // "-2" suffix.
                                        foreach (object all in (System.Collections.ICollection)x)
                                        {
                                            transaction = transaction + GetFXRSFields(all, i);
                                            i++;
                                        }

                                    }
                                    else if (fsmsAttr.GetType() == typeof(FSMSTaggedFieldID))
                                    {
                                        if ((pi.GetValue(obj, null)).ToString() != null && pi.GetValue(obj, null).ToString() != "")
                                        {
                                            string fid = ((FSMSTaggedFieldID)fsmsAttr).Name;
                                            // The first item of a collection, and any object
                                            // outside a collection, uses the bare field ID. Later
                                            // items get "-N" appended, so field "X" on the third
                                            // item becomes "X-3".
                                            if (Index > 1)
                                            {
                                                fid = fid + "-" + Index.ToString();
                                            }

                                            if (pi.PropertyType == typeof(bool))
                                            {
                                                // Only true is written, as "Y". A false bool
                                                // produces no field, so the engine sees the tag as
                                                // absent rather than "N".
                                                if ((bool)pi.GetValue(obj, null))
                                                {
                                                    transaction = transaction + fid + "," + TransactionFunctions.AddDoubleQuotes("Y");
                                                }
                                            }
                                            else if (pi.PropertyType == typeof(DateTime) || pi.PropertyType == typeof(DateTime?))
                                            {
                                                // Dates are always sent as eight digits, year then
                                                // month then day. A DateTime? that reaches here is
                                                // non-null because of the null check above.
                                                DateTime dt = (DateTime)pi.GetValue(obj, null);
                                                transaction = transaction + fid + "," + TransactionFunctions.AddDoubleQuotes(dt.ToString("yyyyMMdd"));
                                            }
                                            else
                                            {
                                                string value = pi.GetValue(obj, null).ToString();

                                                // A value whose text is exactly "0" is never
                                                // written, so zero counts and amounts drop out of
                                                // the transaction rather than being sent as "0".
                                                if (value != "0")
                                                {
                                                    // Implied decimal places apply only to the generic
                                                    // value path. Bool, DateTime and enum properties
                                                    // never get this formatting even if the attribute
                                                    // sets it.
                                                    if (((FSMSTaggedFieldID)fsmsAttr).ImpliedDecimalPlaces > 0)
                                                    {
                                                        value = TransactionFunctions.AddImpliedDecimalPlaces(value, ((FSMSTaggedFieldID)fsmsAttr).ImpliedDecimalPlaces);
                                                    }


                                                    transaction = transaction + fid + "," + TransactionFunctions.AddDoubleQuotes(value);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (pi.PropertyType.GetInterfaces().Count(k => k == typeof(ICustomTaggedTransactionImplementation)) > 0)
                        {
                            // Types implementing ICustomTaggedTransactionImplementation build
                            // their own text. The property must be non-null here or the call
                            // throws.
                            transaction += ((ICustomTaggedTransactionImplementation)pi.GetValue(obj, null)).GetTransaction();
                        }
                        else if (pi.PropertyType.BaseType == typeof(Enum))
                        {
                            object[] attrs = pi.GetCustomAttributes(false);

                            foreach (object fsmsAttr in attrs)
                            {
                                if (fsmsAttr.GetType() == typeof(FSMSTaggedFieldID))
                                {
                                    if ((pi.GetValue(obj, null).ToString()) != "")
                                    {
                                        string value = ((Enum)pi.GetValue(obj, null)).GetFSMSEnumValue();
                                        // Enum values that map to an empty code, or to "NONE" in
                                        // any letter case, are left out. A "None" option therefore
                                        // never emits its tag.
                                        if (value != "" && value.ToUpper() != "NONE")
                                        {
                                            string fid = ((FSMSTaggedFieldID)fsmsAttr).Name;

                                            if (Index > 1)
                                            {
                                                fid = fid + "-" + Index.ToString();
                                            }

                                            transaction = transaction + fid + "," + TransactionFunctions.AddDoubleQuotes(value);
                                        }

                                    }
                                }
                            }
                        }
                        else if (HasChild(pi))
                        {
                            bool isObsolete = false;

                            object[] attrs = pi.GetCustomAttributes(false);

                            foreach (object attr in attrs)
                            {
                                if (attr.GetType() == typeof(ObsoleteAttribute))
                                {
                                    isObsolete = true;
                                    break;
                                }
                            }

                            // Properties marked Obsolete are not descended into. Index is passed
                            // down unchanged, so children of the Nth collection item carry the
                            // same "-N" suffix.
                            if (!isObsolete)
                                transaction += GetFXRSFields(pi.GetValue(obj, null), Index);
                        }
                    }
                }

            }
            return transaction;
        }
        public static bool HasChild(PropertyInfo p)
        {
            PropertyInfo[] props = p.GetType().GetProperties();
            if (props.Length > 0)
            { return true; }
            else
            { return false; }
        }

        /// <summary>
        /// Returns the object's IsEnabled flag, matched case-insensitively by property name. If
        /// that property exists but is not a bool, or is missing, the object counts as enabled. A
        /// type with no public properties counts as disabled.
        /// </summary>
        public static bool ObjectIsEnabled(Object obj)
        {
            PropertyInfo[] props = obj.GetType().GetProperties();
            if (props.Length > 0)
            {
                if (props.Count(k => k.Name.ToLower() == "isenabled") > 0)
                {
                    PropertyInfo prop = props.First(k => k.Name.ToLower() == "isenabled");
                    var propvalue = prop.GetValue(obj, null);
                    // A nullable bool holding null is not "is bool", so it falls through and the
                    // object is treated as enabled.
                    if (propvalue is bool)
                        return (bool)prop.GetValue(obj, null);
                }

                return true;
            }
            else
            { return false; }
        }
        /// <summary>
        /// Same eight-digit year-month-day layout that GetFXRSFields uses for DateTime fields, so
        /// dates built either way match.
        /// </summary>
        public static string FormatDate(DateTime dt)
        {
            return dt.ToString("yyyyMMdd");
        }
    }
}
