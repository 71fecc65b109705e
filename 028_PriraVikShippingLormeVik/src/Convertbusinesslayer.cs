/*
 * Turns shipping business objects into tagged-field transaction strings through reflection, and
 * holds static tables that map business enums to the short codes those transactions use.
 * CreateOpenShipmentTransaction and CreateLTLTransaction each start with a 0 field holding a
 * transaction code, append the fields GetFXRSFields gathers from the object graph, add fields of
 * their own, and close with a 99 field. GetFXRSFields walks public properties recursively, writing
 * attributed values as id,"value" pairs and descending into nested objects and collections.
 * ObjectIsEnabled decides whether each object is written at all, and collection items get 1-based
 * indexes that suffix their field ids from the second item on.
 */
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
        /// <summary>
        /// Each table below is a static, shared dictionary keyed by a business enum; changing an
        /// entry at run time changes it for every caller. Looking up a member that has no entry
        /// with the indexer throws KeyNotFoundException. This table gives the carrier code used to
        /// close out each carrier.
        /// </summary>
        public static Dictionary<CloseCarriers, string> closeCarrierRequestTypes = new Dictionary<CloseCarriers, string> { { CloseCarriers.Express, "FDXE" }, { CloseCarriers.Freight, "FXFR" }, { CloseCarriers.Ground, "FDXG" }, { CloseCarriers.SmartPost, "FDXS" }, { CloseCarriers.TransborderDistribution, "FDXT" } };
        /// <summary>
        /// Codes are numeric strings that do not follow enum declaration order; for example
        /// SmartPost maps to "4" although it is listed after TransBorderDistribution_Child at "11".
        /// </summary>
        public static Dictionary<TrackingNumberRequestType, string> trackNoRequestTypes = new Dictionary<TrackingNumberRequestType, string> { { TrackingNumberRequestType.Express_Domestic, "1" }, { TrackingNumberRequestType.Express_International, "2" }, { TrackingNumberRequestType.Express_International_LANNEVEL, "3" }, { TrackingNumberRequestType.LANNEVEL_COD, "5" }, { TrackingNumberRequestType.Express_Canada, "7" }, { TrackingNumberRequestType.Express_PriorityAlert, "8" }, { TrackingNumberRequestType.Ground_OR_Home, "9" }, { TrackingNumberRequestType.TransBorderDistribution_Master, "10" }, { TrackingNumberRequestType.TransBorderDistribution_Child, "11" }, { TrackingNumberRequestType.SmartPost, "4" }, { TrackingNumberRequestType.SmartPost_SmallShipper, "18" }, { TrackingNumberRequestType.ElectronicTradeDocuments, "20" }, { TrackingNumberRequestType.ElectronicTradeDocuments_ThirdPartyConsignee, "21" } };
        /// <summary>
        /// Single-letter dimension units: inches give "I" and centimetres give "C".
        /// </summary>
        public static Dictionary<DimensionMeasurementType, string> dimMeasurementTypes = new Dictionary<DimensionMeasurementType, string> { { DimensionMeasurementType.IN, "I" }, { DimensionMeasurementType.CM, "C" } };
        public static Dictionary<TaxIDType, string> taxTypes = new Dictionary<TaxIDType, string> { { TaxIDType.EmployerIdentificationNumber, "E" }, { TaxIDType.ValueAddedTaxNumber, "V" }, { TaxIDType.EconomicOperatorsRegistrationIdentificationNumber, "O" } };
        /// <summary>
        /// NONE maps to an empty string rather than being left out, so looking it up returns an
        /// empty code instead of throwing.
        /// </summary>
        public static Dictionary<SmartPostEndorsementTypes, string> smartpostEndoresementType = new Dictionary<SmartPostEndorsementTypes, string> { { SmartPostEndorsementTypes.NONE, "" }, { SmartPostEndorsementTypes.CarrierLeaveIfNoResponse, "1" }, { SmartPostEndorsementTypes.AddressServiceRequested, "2" }, { SmartPostEndorsementTypes.ChangeServiceRequested, "3" }, { SmartPostEndorsementTypes.ForwardingServiceRequested, "4" } };
        /// <summary>
        /// Codes are two digits with a leading zero and are not in enum order: Sample is "01" and
        /// Sold is "03".
        /// </summary>
        public static Dictionary<CIPurposeOfShipment, string> purposeOfShipment = new Dictionary<CIPurposeOfShipment, string> { { CIPurposeOfShipment.NONE, "" }, { CIPurposeOfShipment.Sold, "03" }, { CIPurposeOfShipment.Gift, "02" }, { CIPurposeOfShipment.NotSold, "06" }, { CIPurposeOfShipment.RepairAndReturn, "05" }, { CIPurposeOfShipment.Sample, "01" } };
        /// <summary>
        /// None maps to an empty string; the other offsets use the codes "100", "200" and "300".
        /// </summary>
        public static Dictionary<PrinterOffset, string> printerOffset = new Dictionary<PrinterOffset, string> { { PrinterOffset.None, "" }, { PrinterOffset.OneInch, "100" }, { PrinterOffset.TwoInch, "200" }, { PrinterOffset.ThreeInch, "300" } };
        /// <summary>
        /// Packing groups map to their Roman numerals, and NONE to an empty string.
        /// </summary>
        public static Dictionary<HazMatPackingGroup, string> hazmatPackingType = new Dictionary<HazMatPackingGroup, string> { { HazMatPackingGroup.NONE, "" }, { HazMatPackingGroup.I, "I" }, { HazMatPackingGroup.II, "II" }, { HazMatPackingGroup.III, "III" } };
        public static Dictionary<PaperPrinterType, string> reportPrinterType = new Dictionary<PaperPrinterType, string> { { PaperPrinterType.Letter, "01" }, { PaperPrinterType.Legal, "02" } };
        /// <summary>
        /// Both weight units map to codes equal to their enum names.
        /// </summary>
        public static Dictionary<WeightType, string> weightMeasurementTypes = new Dictionary<WeightType, string> { { WeightType.LBS, "LBS" }, { WeightType.KGS, "KGS" } };
        /// <summary>
        /// Signature options map to the single digits "0" to "3" in declaration order.
        /// </summary>
        public static Dictionary<SignatureTypes, string> signatureTypes = new Dictionary<SignatureTypes, string> { { SignatureTypes.NoSignatureRequired, "0" }, { SignatureTypes.Adult, "1" }, { SignatureTypes.Direct, "2" }, { SignatureTypes.Indirect, "3" } };
        /// <summary>
        /// Payment types map to the single digits "0" to "3" in declaration order.
        /// </summary>
        public static Dictionary<PaymentTypes, string> paymentTypes = new Dictionary<PaymentTypes, string> { { PaymentTypes.Prepaid, "0" }, { PaymentTypes.Sender, "1" }, { PaymentTypes.ThirdParty, "2" }, { PaymentTypes.Collect, "3" } };
        /// <summary>
        /// Unlike most tables here, NONE maps to "0" rather than to an empty string.
        /// </summary>
        public static Dictionary<DutyTaxPaymentTypes, string> DutyTaxPaymentType = new Dictionary<DutyTaxPaymentTypes, string> { { DutyTaxPaymentTypes.NONE, "0" }, { DutyTaxPaymentTypes.BillSender, "1" }, { DutyTaxPaymentTypes.BillRecipient, "2" }, { DutyTaxPaymentTypes.BillThirdParty, "3" } };

        /// <summary>
        /// Only some digits are used; for example DeliverDutyPaid gives "5" and
        /// CostsAndFreight_CostsPaidTo gives "1", and NONE maps to an empty string.
        /// </summary>
        public static Dictionary<TermsOfSale, string> termsOfSaleType = new Dictionary<TermsOfSale, string> { { TermsOfSale.NONE, "" }, { TermsOfSale.CostsAndFreight_CostsPaidTo, "1" }, { TermsOfSale.CarriageInsurancePaid_CostInsuranceFreight, "3" }, { TermsOfSale.DeliverDutyPaid, "5" }, { TermsOfSale.DeliverDutyUnpaid, "6" } };
        /// <summary>
        /// Units map to abbreviations that end in a period, such as GALLON to "gal.", while NONE
        /// maps to an empty string.
        /// </summary>
        public static Dictionary<HazardousMaterialUnitOfMeasure, string> hazmatUOM = new Dictionary<HazardousMaterialUnitOfMeasure, string> { { HazardousMaterialUnitOfMeasure.NONE, "" }, { HazardousMaterialUnitOfMeasure.GALLON, "gal." }, { HazardousMaterialUnitOfMeasure.GRAM, "gr." }, { HazardousMaterialUnitOfMeasure.KILOGRAM, "kg." }, { HazardousMaterialUnitOfMeasure.LITER, "L." }, { HazardousMaterialUnitOfMeasure.MILLILITER, "mL." }, { HazardousMaterialUnitOfMeasure.OUNCE, "oz." }, { HazardousMaterialUnitOfMeasure.POUND, "lb." }, { HazardousMaterialUnitOfMeasure.QUART, "qt." }, { HazardousMaterialUnitOfMeasure.PINT, "pt." } };
        /// <summary>
        /// Each exemption maps to its full text, including spaces and parentheses, for example "NO
        /// EEI 30.37(a)"; NONE maps to an empty string.
        /// </summary>
        public static Dictionary<FTRExemptionTypes, string> ftrExceptionType = new Dictionary<FTRExemptionTypes, string> { { FTRExemptionTypes.NONE, "" }, { FTRExemptionTypes.NO_EEI_30_36, "NO EEI 30.36" }, { FTRExemptionTypes.NO_EEI_30_37a, "NO EEI 30.37(a)" }, { FTRExemptionTypes.NO_EEI_30_37f, "NO EEI 30.37(f)" }, { FTRExemptionTypes.NO_EEI_30_37g, "NO EEI 30.37(g)" }, { FTRExemptionTypes.NO_EEI_30_37h, "NO EEI 30.37(h)" }, { FTRExemptionTypes.NO_EEI_30_37i, "NO EEI 30.37(i)" }, { FTRExemptionTypes.NO_EEI_30_37j, "NO EEI 30.37(j)" }, { FTRExemptionTypes.NO_EEI_30_37k, "NO EEI 30.37(k)" }, { FTRExemptionTypes.NO_EEI_30_39, "NO EEI 30.39" }, { FTRExemptionTypes.NO_EEI_30_40a, "NO EEI 30.40(a)" }, { FTRExemptionTypes.NO_EEI_30_40b, "NO EEI 30.40(b)" }, { FTRExemptionTypes.NO_EEI_30_40c, "NO EEI 30.40(c)" }, { FTRExemptionTypes.NO_EEI_30_40d, "NO EEI 30.40(d)" } };
        /// <summary>
        /// Charge types map to two-digit codes "01" to "06", and NONE to an empty string.
        /// </summary>
        public static Dictionary<CIMiscellaneousCharges, string> commercialInvoiceMiscChargesTypes = new Dictionary<CIMiscellaneousCharges, string> { { CIMiscellaneousCharges.NONE, "" }, { CIMiscellaneousCharges.Royalties_and_License_Fees, "01" }, { CIMiscellaneousCharges.Handling_Fees, "02" }, { CIMiscellaneousCharges.Commissions, "03" }, { CIMiscellaneousCharges.Discounts, "04" }, { CIMiscellaneousCharges.Tax, "05" }, { CIMiscellaneousCharges.Other, "06" } };
        /// <summary>
        /// YourPackaging and PriraVikPak share the code "01", so this table cannot be reversed to
        /// recover the enum value.
        /// </summary>
        public static Dictionary<PackageTypes, string> packageTypes = new Dictionary<PackageTypes, string> { { PackageTypes.YourPackaging, "01" }, { PackageTypes.Envelope, "02" }, { PackageTypes.SmallBox, "04" }, { PackageTypes.MediumBox, "06" }, { PackageTypes.ExtraLargeBox, "15" }, { PackageTypes.LargeBox, "25" }, { PackageTypes.Pak, "01" } };
        /// <summary>
        /// Codes are the unit abbreviations and, apart from KWH, match the enum member names.
        /// </summary>
        public static Dictionary<UnitOfMeasure, string> unitsOfMeasureType = new Dictionary<UnitOfMeasure, string> { { UnitOfMeasure.E, "E" }, { UnitOfMeasure.DOZ, "DOZ" }, { UnitOfMeasure.GRO, "GRO" }, { UnitOfMeasure.L, "L" }, { UnitOfMeasure.LB, "LB" }, { UnitOfMeasure.B56, "B56" }, { UnitOfMeasure.MSF, "MSF" }, { UnitOfMeasure.OZ, "OZ" }, { UnitOfMeasure.BBL, "BBL" }, { UnitOfMeasure.BFT, "BFT" }, { UnitOfMeasure.BTU, "BTU" }, { UnitOfMeasure.BU, "BU" }, { UnitOfMeasure.C, "C" }, { UnitOfMeasure.CAR, "CAR" }, { UnitOfMeasure.CD, "CD" }, { UnitOfMeasure.CFT, "CFT" }, { UnitOfMeasure.CG, "CG" }, { UnitOfMeasure.CGM, "CGM" }, { UnitOfMeasure.CKG, "CKG" }, { UnitOfMeasure.CLB, "CLB" }, { UnitOfMeasure.CLF, "CLF" }, { UnitOfMeasure.CM, "CM" }, { UnitOfMeasure.CM3, "CM3" }, { UnitOfMeasure.CRT, "CRT" }, { UnitOfMeasure.CSI, "CSI" }, { UnitOfMeasure.CTN, "CTN" }, { UnitOfMeasure.CUR, "CUR" }, { UnitOfMeasure.CWT, "CWT" }, { UnitOfMeasure.CY, "CY" }, { UnitOfMeasure.CYD, "CYD" }, { UnitOfMeasure.CYG, "CYG" }, { UnitOfMeasure.CYK, "CYK" }, { UnitOfMeasure.DEG, "DEG" }, { UnitOfMeasure.DPC, "DPC" }, { UnitOfMeasure.DPR, "DPR" }, { UnitOfMeasure.F, "F" }, { UnitOfMeasure.FT, "FT" }, { UnitOfMeasure.G, "G" }, { UnitOfMeasure.GAL, "GAL" }, { UnitOfMeasure.GR, "GR" }, { UnitOfMeasure.GRL, "GRL" }, { UnitOfMeasure.GRM, "GRM" }, { UnitOfMeasure.HUN, "HUN" }, { UnitOfMeasure.HZ, "HZ" }, { UnitOfMeasure.JWL, "JWL" }, { UnitOfMeasure.K, "K" }, { UnitOfMeasure.KG, "KG" }, { UnitOfMeasure.KHZ, "KHZ" }, { UnitOfMeasure.KM, "KM" }, { UnitOfMeasure.KM2, "KM2" }, { UnitOfMeasure.KM3, "KM3" }, { UnitOfMeasure.KN, "KN" }, { UnitOfMeasure.KPA, "KPA" }, { UnitOfMeasure.KSB, "KSB" }, { UnitOfMeasure.KW, "KW" }, { UnitOfMeasure.KWH, "KKWH" }, { UnitOfMeasure.LBC, "LBC" }, { UnitOfMeasure.LF, "LF" }, { UnitOfMeasure.LFT, "LFT" }, { UnitOfMeasure.LIN, "LIN" }, { UnitOfMeasure.LNM, "LNM" }, { UnitOfMeasure.LTR, "LTR" }, { UnitOfMeasure.LYD, "LYD" }, { UnitOfMeasure.M, "M" }, { UnitOfMeasure.M2, "M2" }, { UnitOfMeasure.M3, "M3" }, { UnitOfMeasure.MBE, "MBE" }, { UnitOfMeasure.MBF, "MBF" }, { UnitOfMeasure.MBQ, "MBQ" }, { UnitOfMeasure.MC, "MC" }, { UnitOfMeasure.MCF, "MCF" }, { UnitOfMeasure.MET, "MET" }, { UnitOfMeasure.MFT, "MFT" }, { UnitOfMeasure.MG, "MG" }, { UnitOfMeasure.ML, "ML" }, { UnitOfMeasure.MLF, "MLF" }, { UnitOfMeasure.MPA, "MPA" }, { UnitOfMeasure.MSI, "MSI" }, { UnitOfMeasure.MYD, "MYD" }, { UnitOfMeasure.NO, "NO" }, { UnitOfMeasure.PC, "PC" }, { UnitOfMeasure.PCS, "PCS" }, { UnitOfMeasure.PFG, "PFG" }, { UnitOfMeasure.PFL, "PFL" }, { UnitOfMeasure.PK, "PK" }, { UnitOfMeasure.PR, "PR" }, { UnitOfMeasure.PRS, "PRS" }, { UnitOfMeasure.PSI, "PSI" }, { UnitOfMeasure.QT, "QT" }, { UnitOfMeasure.ROL, "ROL" }, { UnitOfMeasure.SBE, "SBE" }, { UnitOfMeasure.SFT, "SFT" }, { UnitOfMeasure.SQ, "SQ" }, { UnitOfMeasure.SQI, "SQI" }, { UnitOfMeasure.STN, "STN" }, { UnitOfMeasure.SYD, "SYD" }, { UnitOfMeasure.TOZ, "TOZ" }, { UnitOfMeasure.X, "X" }, { UnitOfMeasure.YD, "YD" }, { UnitOfMeasure.YN, "YN" }, { UnitOfMeasure.ADJ, "ADJ" } };
        /// <summary>
        /// Each currency maps to a code spelled the same as its enum member name.
        /// </summary>
        public static Dictionary<CurrencyOptions, string> currencyTypes = new Dictionary<CurrencyOptions, string> { { CurrencyOptions.ANG, "ANG" }, { CurrencyOptions.ARA, "ARA" }, { CurrencyOptions.ARN, "ARN" }, { CurrencyOptions.AUD, "AUD" }, { CurrencyOptions.AWG, "AWG" }, { CurrencyOptions.BBD, "BBD" }, { CurrencyOptions.BHD, "BHD" }, { CurrencyOptions.BMD, "BMD" }, { CurrencyOptions.BND, "BND" }, { CurrencyOptions.BRL, "BRL" }, { CurrencyOptions.CAD, "CAD" }, { CurrencyOptions.CHP, "CHP" }, { CurrencyOptions.CNY, "CNY" }, { CurrencyOptions.CYL, "CYL" }, { CurrencyOptions.DHS, "DHS" }, { CurrencyOptions.DKK, "DKK" }, { CurrencyOptions.ECD, "ECD" }, { CurrencyOptions.EGP, "EGP" }, { CurrencyOptions.EUR, "EUR" }, { CurrencyOptions.HKD, "HKD" }, { CurrencyOptions.INR, "INR" }, { CurrencyOptions.JAD, "JAD" }, { CurrencyOptions.JYE, "JYE" }, { CurrencyOptions.KUD, "KUD" }, { CurrencyOptions.MOP, "MOP" }, { CurrencyOptions.MYR, "MYR" }, { CurrencyOptions.NMP, "NMP" }, { CurrencyOptions.NOK, "NOK" }, { CurrencyOptions.NTD, "NTD" }, { CurrencyOptions.NZD, "NZD" }, { CurrencyOptions.PHP, "PHP" }, { CurrencyOptions.PKR, "PKR" }, { CurrencyOptions.RDD, "RDD" }, { CurrencyOptions.SAR, "SAR" }, { CurrencyOptions.SEK, "SEK" }, { CurrencyOptions.SFR, "SFR" }, { CurrencyOptions.SID, "SID" }, { CurrencyOptions.THB, "THB" }, { CurrencyOptions.TRL, "TRL" }, { CurrencyOptions.TTD, "TTD" }, { CurrencyOptions.UKL, "UKL" }, { CurrencyOptions.USD, "USD" }, { CurrencyOptions.UYP, "UYP" }, { CurrencyOptions.VEB, "VEB" }, { CurrencyOptions.WON, "WON" }, { CurrencyOptions.ZAR, "ZAR" } };
        /// <summary>
        /// Several service types share one code: "01", "03", "06" and "70" each cover two members
        /// and "86" covers every SmartPost variant, so a code cannot be mapped back to one service.
        /// Codes also differ in width, so "0" (PriorityOvernight) and "00" (Ground) are distinct
        /// strings.
        /// </summary>
        public static Dictionary<ServiceType, string> ServiceType = new Dictionary<ServiceType, string> { { PriraVik.BusinessObjects.Shipping.ServiceType.PriorityOvernight, "0" }, { PriraVik.BusinessObjects.Shipping.ServiceType.TwoDay, "1" }, { PriraVik.BusinessObjects.Shipping.ServiceType.FirstOvernight, "6" }, { PriraVik.BusinessObjects.Shipping.ServiceType.StandardOvernight, "3" }, { PriraVik.BusinessObjects.Shipping.ServiceType.TwoDayAM, "5" }, { PriraVik.BusinessObjects.Shipping.ServiceType.OneDayFreight, "07" }, { PriraVik.BusinessObjects.Shipping.ServiceType.InternationalEconomy, "01" }, { PriraVik.BusinessObjects.Shipping.ServiceType.PriraVikInternationalPriority, "01" }, { PriraVik.BusinessObjects.Shipping.ServiceType.TwoDayFreight, "2P" }, { PriraVik.BusinessObjects.Shipping.ServiceType.InternationalEconomyFreight, "03" }, { PriraVik.BusinessObjects.Shipping.ServiceType.InternationalPriorityExpress, "03" }, { PriraVik.BusinessObjects.Shipping.ServiceType.InternationalPriorityDirectDistribution, "05" }, { PriraVik.BusinessObjects.Shipping.ServiceType.PriraVikFreightEconomy, "06" }, { PriraVik.BusinessObjects.Shipping.ServiceType.InternationalEconomyDirectDistribution, "06" }, { PriraVik.BusinessObjects.Shipping.ServiceType.InternationalPriorityFreight, "20" }, { PriraVik.BusinessObjects.Shipping.ServiceType.InternationalPriorityDirectDistributionFreight, "70" }, { PriraVik.BusinessObjects.Shipping.ServiceType.InternationalEuropeFirst, "70" }, { PriraVik.BusinessObjects.Shipping.ServiceType.ThreeDayFreight, "92" }, { PriraVik.BusinessObjects.Shipping.ServiceType.ExpressSaver, "111" }, { PriraVik.BusinessObjects.Shipping.ServiceType.PRIRAVIK_PRIORITY_EXPRESS, "17" }, { PriraVik.BusinessObjects.Shipping.ServiceType.Ground, "00" }, { PriraVik.BusinessObjects.Shipping.ServiceType.HomeDelivery, "82" }, { PriraVik.BusinessObjects.Shipping.ServiceType.PRIRAVIK_GROUND_RETURN_SERVICE, "84" }, { PriraVik.BusinessObjects.Shipping.ServiceType.SMART_POST, "86" }, { PriraVik.BusinessObjects.Shipping.ServiceType.SmartPostParcelSelect, "86" }, { PriraVik.BusinessObjects.Shipping.ServiceType.SmartPostBoundPrintedMatter, "86" }, { PriraVik.BusinessObjects.Shipping.ServiceType.SmartPostMedia, "86" }, { PriraVik.BusinessObjects.Shipping.ServiceType.SmartPostParcelPost, "86" }, { PriraVik.BusinessObjects.Shipping.ServiceType.SmartPostReturns, "86" } };
        /// <summary>
        /// Manual_B13A_Required and B13A_filing_electronically both give "3", so this table cannot
        /// be reversed either.
        /// </summary>
        public static Dictionary<B13AFilingOptions, string> b13aFillingTypes = new Dictionary<B13AFilingOptions, string> { { B13AFilingOptions.No_B13A_Required, "1" }, { B13AFilingOptions.B13A_Summary_Reporting, "2" }, { B13AFilingOptions.Manual_B13A_Required, "3" }, { B13AFilingOptions.B13A_filing_electronically, "3" } };
        /// <summary>
        /// Printer types map to single letters, such as "T" for ThermalLabel and "N" for NoLabel.
        /// </summary>
        public static Dictionary<PrinterTypes, string> printerTypes = new Dictionary<PrinterTypes, string> { { PrinterTypes.NoLabel, "N" }, { PrinterTypes.ThermalLabelMultipleFiles, "F" }, { PrinterTypes.ThermalLabel, "T" }, { PrinterTypes.TwoDBarcodeCustomLabel, "B" }, { PrinterTypes.TheremalLabelSingleFile, "S" } };
        /// <summary>
        /// Sized image labels use a size prefix and a format letter: PDF4x6 gives "46P" and PNG4x8
        /// gives "48L", while the 3.5x5 sizes use the prefix "4Q".
        /// </summary>
        public static Dictionary<LabelTypes, string> printerLabelTypes = new Dictionary<LabelTypes, string> { { LabelTypes.Eltron199, "199" }, { LabelTypes.Eltron299, "299" }, { LabelTypes.Eltron399, "399" }, { LabelTypes.Eltron499, "499" }, { LabelTypes.Zebra188, "188" }, { LabelTypes.Zebra288, "288" }, { LabelTypes.Zebra388, "388" }, { LabelTypes.Zebra488, "488" }, { LabelTypes.DIB, "DIB" }, { LabelTypes.DIB4x6, "46D" }, { LabelTypes.DIB4x8, "48D" }, { LabelTypes.DIB4x9, "49D" }, { LabelTypes.PDF, "PDF" }, { LabelTypes.PDF4x6, "46P" }, { LabelTypes.PDF4x8, "48P" }, { LabelTypes.PDF4x9, "49P" }, { LabelTypes.PNG, "PNG" }, { LabelTypes.PNG4x6, "46L" }, { LabelTypes.PNG4x8, "48L" }, { LabelTypes.PNG4x9, "49L" }, { LabelTypes.PNG3_5x5, "4QL" }, { LabelTypes.PDF3_5x5, "4QP" }, { LabelTypes.DIB3_5x5, "4QD" } };
        /// <summary>
        /// Doc tab orientation codes: Top gives "3" and Bottom gives "4".
        /// </summary>
        public static Dictionary<DocTabOrientations, string> labelOrientation = new Dictionary<DocTabOrientations, string> { { DocTabOrientations.Top, "3" }, { DocTabOrientations.Bottom, "4" } };
        /// <summary>
        /// Maps a boolean to the "Y"/"N" flag form used by these transactions.
        /// </summary>
        public static Dictionary<bool, string> yesNo = new Dictionary<bool, string> { { true, "Y" }, { false, "N" } };
        /// <summary>
        /// None maps to an empty string; the numeric codes do not follow declaration order, since
        /// DateCertain is "3" and Evening is "1".
        /// </summary>
        public static Dictionary<HomeDeliveryType, string> homedeliveryType = new Dictionary<HomeDeliveryType, string> { { HomeDeliveryType.None, "" }, { HomeDeliveryType.DateCertain, "3" }, { HomeDeliveryType.Evening, "1" }, { HomeDeliveryType.Appointment, "2" } };
        /// <summary>
        /// None maps to "N" rather than to an empty string, while each freight-charge option has a
        /// digit from "1" to "6".
        /// </summary>
        public static Dictionary<CODAddFreightCharges, string> codAddedFreightCharges = new Dictionary<CODAddFreightCharges, string> { { CODAddFreightCharges.None, "N" }, { CODAddFreightCharges.AddDiscountedNetCharge, "1" }, { CODAddFreightCharges.AddListNetCharge, "2" }, { CODAddFreightCharges.AddDiscountedCODCharge, "3" }, { CODAddFreightCharges.AddListCODSurcharge, "4" }, { CODAddFreightCharges.AddDiscountedCustomerTotalCharge, "5" }, { CODAddFreightCharges.AddListCustomerTotalCharge, "6" } };
        /// <summary>
        /// GroundAnyPaymentType maps to an empty string rather than a number, while the other
        /// collection types use "1" to "6".
        /// </summary>
        public static Dictionary<CODCollectionType, string> codCollectionTypes = new Dictionary<CODCollectionType, string> { { CODCollectionType.GroundAnyPaymentType, "" }, { CODCollectionType.GroundCurrency, "1" }, { CODCollectionType.ExpressCashiersCheck, "2" }, { CODCollectionType.GroundGuaranteedFunds, "3" }, { CODCollectionType.ExpressCompanyCheck, "4" }, { CODCollectionType.LTLPersonalCheck, "5" }, { CODCollectionType.LTLCompanyCheck, "6" } };
        /// <summary>
        /// Holds only the NONE entry, so an indexer lookup of any other description throws
        /// KeyNotFoundException.
        /// </summary>
        public static Dictionary<InternationalDocumentDescriptions, string> intlDocumentTypes = new Dictionary<InternationalDocumentDescriptions, string> { { InternationalDocumentDescriptions.NONE, "0" } };
        /// <summary>
        /// Gives only the language half of a language setting; several members share a code, for
        /// example all three Chinese variants give "zh".
        /// </summary>
        public static Dictionary<EmailLanguage, string> emailLanguageType = new Dictionary<EmailLanguage, string> { { EmailLanguage.Danish, "da" }, { EmailLanguage.German, "de" }, { EmailLanguage.English, "en" }, { EmailLanguage.SpanishSpain, "es" }, { EmailLanguage.SpanishLatinAmerica, "es" }, { EmailLanguage.FrenchEurpoe, "fr" }, { EmailLanguage.FrenchCanada, "fr" }, { EmailLanguage.Italian, "it" }, { EmailLanguage.JapanKanji, "ja" }, { EmailLanguage.Korean, "ko" }, { EmailLanguage.Dutch, "nl" }, { EmailLanguage.Portuguese, "pt" }, { EmailLanguage.Swedish, "sv" }, { EmailLanguage.ChineseSimplified, "zh" }, { EmailLanguage.ChineseTaiwan, "zh" }, { EmailLanguage.ChineseHongKong, "zh" } };
        /// <summary>
        /// Locale companion to emailLanguageType, read with the same key: ChineseTaiwan gives "zh"
        /// there and "TW" here, and SpanishSpain gives "es" and "ES". Members with an empty locale
        /// here carry only the language code.
        /// </summary>
        public static Dictionary<EmailLanguage, string> emailLanguageLocaleType = new Dictionary<EmailLanguage, string> { { EmailLanguage.Danish, "" }, { EmailLanguage.German, "" }, { EmailLanguage.English, "" }, { EmailLanguage.SpanishSpain, "ES" }, { EmailLanguage.SpanishLatinAmerica, "" }, { EmailLanguage.FrenchEurpoe, "CA" }, { EmailLanguage.FrenchCanada, "" }, { EmailLanguage.Italian, "" }, { EmailLanguage.JapanKanji, "" }, { EmailLanguage.Korean, "" }, { EmailLanguage.Dutch, "" }, { EmailLanguage.Portuguese, "" }, { EmailLanguage.Swedish, "" }, { EmailLanguage.ChineseSimplified, "CN" }, { EmailLanguage.ChineseTaiwan, "TW" }, { EmailLanguage.ChineseHongKong, "HK" } };
        /// <summary>
        /// HTML mail maps to "H" and plain text to "T".
        /// </summary>
        public static Dictionary<EmailFormat, string> emailFormatType = new Dictionary<EmailFormat, string> { { EmailFormat.HTML, "H" }, { EmailFormat.Text, "T" } };
        /// <summary>
        /// NONE maps to an empty string; every other package type maps to a three-letter code equal
        /// to its enum name.
        /// </summary>
        public static Dictionary<AdmissibilityPackageType, string> admissibilityPackageTypes = new Dictionary<AdmissibilityPackageType, string> { { AdmissibilityPackageType.NONE, "" }, { AdmissibilityPackageType.BAG, "BAG" }, { AdmissibilityPackageType.BBL, "BBL" }, { AdmissibilityPackageType.BSK, "BSK" }, { AdmissibilityPackageType.BOX, "BOX" }, { AdmissibilityPackageType.BXT, "BXT" }, { AdmissibilityPackageType.BDL, "BDL" }, { AdmissibilityPackageType.CTN, "CTN" }, { AdmissibilityPackageType.CAS, "CAS" }, { AdmissibilityPackageType.CNT, "CNT" }, { AdmissibilityPackageType.CRT, "CRT" }, { AdmissibilityPackageType.CYL, "CYL" }, { AdmissibilityPackageType.DRM, "DRM" }, { AdmissibilityPackageType.ENV, "ENV" }, { AdmissibilityPackageType.PKG, "PKG" }, { AdmissibilityPackageType.PAL, "PAL" }, { AdmissibilityPackageType.PLT, "PLT" },{ AdmissibilityPackageType.PCS, "PCS" }, { AdmissibilityPackageType.REL, "REL" }, { AdmissibilityPackageType.ROL, "ROL" }, { AdmissibilityPackageType.SKD, "SKD" }, { AdmissibilityPackageType.TNK, "TNK" }, { AdmissibilityPackageType.TBE, "TBE" } };

        /// <summary>
        /// Creates the Open Shipment Transaction
        /// </summary>
        public static string CreateOpenShipmentTransaction(Object shipment, OpenShippingFlags OSFlags, int index = 0)
        {
            // The transaction opens with field 0 set to "020"; every later field is appended to
            // this string in the order the steps below run.
            string transaction = "";
            transaction = "0,\"020\"";

            // A null shipment still yields a valid frame made of the opening field, any flag
            // fields and the closing field.
            if (shipment != null)
            {
                transaction += GetFXRSFields(shipment);
            }


            // Flag fields come after every field taken from the shipment; a null OSFlags skips all
            // of them.
            if (OSFlags != null)
            {
                transaction += "541," + TransactionFunctions.AddDoubleQuotes(OSFlags.OpenShipFlags);

                // The exact type must be Shipment; an object of a derived type does not match this
                // comparison, so it gets no 542 or 2600 field.
                if (shipment != null && shipment.GetType() == typeof(Shipment))
                {
                    Shipment _shipment = new Shipment();
                    _shipment = (Shipment)shipment;

                    // Field 542 carries the shipment ID only when International is present and its
                    // IPDIORFacilityCode is exactly an empty string; a null code does not match.
                    if (_shipment.International != null && _shipment.International.IPDIORFacilityCode == "")
                    {
                        transaction += "542," + TransactionFunctions.AddDoubleQuotes(_shipment.ID);
                    }
                    // SpecialService and its COD must be non-null here because they are
                    // dereferenced directly. Field 2600 is set to "4" only when COD is off and
                    // International is missing or disabled.
                    if (_shipment.SpecialService.COD.IsEnabled == false && (_shipment.International == null || _shipment.International.IsEnabled == false))
                    {
                        transaction += "2600," + TransactionFunctions.AddDoubleQuotes("4");
                    }
                }

            }
            // Field 99 with an empty value closes the transaction and is always the last field
            // written.
            transaction += "99,\"\"";
            return transaction;
        }
        /// <summary>
        /// Builds an LTL transaction in the same frame as the open-shipment one: field 0 set to
        /// "060", the shipment's reflected fields, then the closing field.
        /// </summary>
        public static string CreateLTLTransaction(Object shipment)
        {
            string transaction = "";

            transaction = "0,\"060\"";

            if (shipment != null)
            {
                // Collects every tagged field from the shipment graph through the same reflection
                // walk the open-shipment transaction uses.
                transaction += GetFXRSFields(shipment);
            }

            // Runs after all reflected fields are in place, passing field id 23 with an empty
            // value to FieldModification, so it acts on whatever the walk produced for that field.
            transaction = TransactionFunctions.FieldModification(transaction, "23", "");
            // The closing 99 field is added after the field 23 step, so that step never touches
            // the terminator.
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
            // Recursively turns an object graph into id,"value" pairs. Index is the 1-based
            // position of obj within a collection: from 2 on, every field id written for obj and
            // the children it passes Index to gets a "-Index" suffix, so field "79" at index 2 is
            // written as "79-2". Index 1, the default, leaves ids unchanged.
            string transaction = "";

            if (obj != null)
            {
                Type t = obj.GetType();
                PropertyInfo[] props = t.GetProperties();

                // A disabled object contributes nothing, and neither do any of its children,
                // because the walk does not descend into them.
                if (ObjectIsEnabled(obj))
                {
                    // Each collection item is written with its 1-based position, so for three
                    // items the first writes plain ids and the others write ids ending in "-2" and
                    // "-3". The collection's own properties are still walked afterwards, and any
                    // that lack the attributes below add nothing.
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
                        // Properties whose type lives in the System namespace, such as numbers,
                        // strings, DateTime, Nullable and framework collections, are written from
                        // their attributes; any other type is handled by the branches below.
                        if (pi.PropertyType.FullName.StartsWith("System."))
                        {
                            object[] attrs = pi.GetCustomAttributes(false);

                            foreach (object fsmsAttr in attrs)
                            {
                                // A null value writes nothing for that property, whatever
                                // attributes it has.
                                if (pi.GetValue(obj, null) != null)
                                {
                                    // A System-typed property marked FSMSProperty is read as a
                                    // collection, and each of its items is walked with its own
                                    // 1-based index, independent of the Index of obj.
                                    if (fsmsAttr.GetType() == typeof(FSMSProperty))
                                    {
                                        if (pi.Name == "Charges")
                                        {
                                            transaction = transaction ?? "";
                                        }

                                        int i = 1;
                                        object x = pi.GetValue(obj, null);

                                        foreach (object all in (System.Collections.ICollection)x)
                                        {
                                            transaction = transaction + GetFXRSFields(all, i);
                                            i++;
                                        }

                                    }
                                    else if (fsmsAttr.GetType() == typeof(FSMSTaggedFieldIDAttribute))
                                    {
                                        // Empty strings are skipped, so a blank value never
                                        // produces a field.
                                        if ((pi.GetValue(obj, null)).ToString() != null && pi.GetValue(obj, null).ToString() != "")
                                        {
                                            string fid = ((FSMSTaggedFieldIDAttribute)fsmsAttr).Name;
                                            if (Index > 1)
                                            {
                                                fid = fid + "-" + Index.ToString();
                                            }

                                            // Only true booleans are written, always as "Y"; false
                                            // adds no field at all.
                                            if (pi.PropertyType == typeof(bool))
                                            {
                                                if ((bool)pi.GetValue(obj, null))
                                                {
                                                    transaction = transaction + fid + "," + TransactionFunctions.AddDoubleQuotes("Y");
                                                }
                                            }
                                            else if (pi.PropertyType == typeof(DateTime) || pi.PropertyType == typeof(DateTime?))
                                            {
                                                // Dates are written as yyyyMMdd, so 5 March 2024
                                                // becomes "20240305"; for a DateTime? only non-null
                                                // values reach this point.
                                                DateTime dt = (DateTime)pi.GetValue(obj, null);
                                                transaction = transaction + fid + "," + TransactionFunctions.AddDoubleQuotes(dt.ToString("yyyyMMdd"));
                                            }
                                            else
                                            {
                                                string value = pi.GetValue(obj, null).ToString();

                                                // A value whose text is exactly "0" is left out, so
                                                // zero numbers write no field; "0.0" or "00" would
                                                // still be written.
                                                if (value != "0")
                                                {
                                                    // When the attribute asks for implied decimal
                                                    // places, the text is passed to
                                                    // AddImpliedDecimalPlaces with that count before
                                                    // quoting; otherwise it is written as ToString
                                                    // produced it.
                                                    if (((FSMSTaggedFieldIDAttribute)fsmsAttr).ImpliedDecimalPlaces > 0)
                                                    {
                                                        value = TransactionFunctions.AddImpliedDecimalPlaces(value, ((FSMSTaggedFieldIDAttribute)fsmsAttr).ImpliedDecimalPlaces);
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
                            // Types that implement ICustomTaggedTransactionImplementation supply
                            // their own text, which is appended as is, with no index suffix added
                            // here. The property value must be non-null because it is cast and
                            // called directly.
                            transaction += ((ICustomTaggedTransactionImplementation)pi.GetValue(obj, null)).GetTransaction();
                        }
                        else if (pi.PropertyType.BaseType == typeof(Enum))
                        {
                            // Enum properties are written only when they carry an
                            // FSMSTaggedFieldIDAttribute; other enum properties add nothing.
                            object[] attrs = pi.GetCustomAttributes(false);

                            foreach (object fsmsAttr in attrs)
                            {
                                if (fsmsAttr.GetType() == typeof(FSMSTaggedFieldIDAttribute))
                                {
                                    if ((pi.GetValue(obj, null).ToString()) != "")
                                    {
                                        // The written code comes from GetFSMSEnumValue, not from
                                        // the tables above; an empty result or one that reads
                                        // "NONE" in any case is skipped.
                                        string value = ((Enum)pi.GetValue(obj, null)).GetFSMSEnumValue();
                                        if (value != "" && value.ToUpper() != "NONE")
                                        {
                                            string fid = ((FSMSTaggedFieldIDAttribute)fsmsAttr).Name;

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
                            // Properties of any other type are walked recursively with the same
                            // Index, so a nested object inside the second collection item also
                            // writes "-2" ids. A null value adds nothing, because the recursive
                            // call returns an empty string for null.
                            bool isObsolete = false;

                            object[] attrs = pi.GetCustomAttributes(false);

                            foreach (object attr in attrs)
                            {
                                // A property marked Obsolete is never descended into, so its child
                                // fields are left out of the transaction.
                                if (attr.GetType() == typeof(ObsoleteAttribute))
                                {
                                    isObsolete = true;
                                    break;
                                }
                            }

                            if (!isObsolete)
                                transaction += GetFXRSFields(pi.GetValue(obj, null), Index);
                        }
                    }
                }

            }
            return transaction;
        }
        /// <summary>
        /// Reports whether the runtime type of the given PropertyInfo object exposes any public
        /// properties; the caller uses this as the test for recursing into a property of non-System
        /// type.
        /// </summary>
        public static bool HasChild(PropertyInfo p)
        {
            PropertyInfo[] props = p.GetType().GetProperties();
            if (props.Length > 0)
            { return true; }
            else
            { return false; }
        }

        /// <summary>
        /// Decides whether GetFXRSFields writes an object. An object with no public properties
        /// counts as disabled and returns false. When a property named IsEnabled (any case) exists
        /// and holds a bool, that value decides; otherwise the object counts as enabled.
        /// </summary>
        public static bool ObjectIsEnabled(Object obj)
        {
            PropertyInfo[] props = obj.GetType().GetProperties();
            if (props.Length > 0)
            {
                // The name is compared in lower case, so IsEnabled, isEnabled and ISENABLED all
                // match, and the first match found is the one used.
                if (props.Count(k => k.Name.ToLower() == "isenabled") > 0)
                {
                    PropertyInfo prop = props.First(k => k.Name.ToLower() == "isenabled");
                    var propvalue = prop.GetValue(obj, null);
                    // An IsEnabled that is not a bool, or whose value is null, is ignored, and the
                    // object falls through to being treated as enabled.
                    if (propvalue is bool)
                        return (bool)prop.GetValue(obj, null);
                }

                return true;
            }
            else
            { return false; }
        }
        /// <summary>
        /// Uses the same yyyyMMdd layout that GetFXRSFields writes for date properties, so 1
        /// December 2023 becomes "20231201".
        /// </summary>
        public static string FormatDate(DateTime dt)
        {
            return dt.ToString("yyyyMMdd");
        }
    }
}
