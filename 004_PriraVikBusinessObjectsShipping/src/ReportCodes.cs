using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PriraVik.BusinessObjects.Shipping
{
	#region Class Enum ReportCodes
	/// <summary>
	/// Defines Enumeration ReportCodes.
	/// </summary>
	/// <remarks>
	/// This Enum can be uses list PRIRAVIK_REPORT_CODE from PriraVikShipping dataBase.It can be use for many scenarios you need Report Codes
	/// </remarks>
	public enum ReportCodes
	{
		#region Repository related attributes,  Member Description
		/// <summary>
		/// Member Description
		/// </summary>
		[Description("")]
		#endregion Member Description
		NONE = 0,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_SHIPMENT (Primary database enum value="1")
		/// </remarks>
		[FSMSEnumValue("001"), Description("U.S. Shipment Report")]
		#endregion Member Reference
		USShipmentReport = 1,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_COURIER (Primary database enum value="2")
		/// </remarks>
		[FSMSEnumValue("002"), Description("U.S. Courier Report")]
		#endregion Member Reference
		USCourierReport = 2,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_INVOICE (Primary database enum value="3")
		/// </remarks>
		[FSMSEnumValue("003"), Description("U.S. Invoice")]
		#endregion Member Reference
		USInvoice = 3,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_INTL_SHIPMENT (Primary database enum value="4")
		/// </remarks>
		[FSMSEnumValue("004"), Description("U.S. International Shipment Report")]
		#endregion Member Reference
		USInternationalShipmentReport = 4,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_INTL_COURIER (Primary database enum value="5")
		/// </remarks>
		[FSMSEnumValue("005"), Description("U.S. International Courier Report")]
		#endregion Member Reference
		USInternationalCourierReport = 5,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_INTL_CI (Primary database enum value="6")
		/// </remarks>
		[FSMSEnumValue("006"), Description("U.S. International Commercial Invoice")]
		#endregion Member Reference
		USInternationalCommercialInvoice = 6,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_INTL_VISA (Primary database enum value="7")
		/// </remarks>
		[FSMSEnumValue("007"), Description("U.S. International VISA Manifest Report")]
		#endregion Member Reference
		USInternationalVISAManifestReport = 7,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_INTL_INVOICE (Primary database enum value="8")
		/// </remarks>
		[FSMSEnumValue("008"), Description("U.S. International Invoice")]
		#endregion Member Reference
		USInternationalInvoice = 8,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_INTL_SUMMARY (Primary database enum value="9")
		/// </remarks>
		[FSMSEnumValue("009"), Description("U.S. International Shipping Summary")]
		#endregion Member Reference
		USInternationalShippingSummary = 9,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// IPD_CRN (Primary database enum value="10")
		/// </remarks>
		[FSMSEnumValue("010"), Description("IPD CRN Report")]
		#endregion Member Reference
		IPDCRNReport = 10,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// IPD_CPL (Primary database enum value="11")
		/// </remarks>
		[FSMSEnumValue("011"), Description("IPD Customs Packing List")]
		#endregion Member Reference
		IPDCustomsPackingList = 11,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// IPD_CCI (Primary database enum value="12")
		/// </remarks>
		[FSMSEnumValue("012"), Description("IPD CCI")]
		#endregion Member Reference
		IPDCCI = 12,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// IPD_VISA (Primary database enum value="13")
		/// </remarks>
		[FSMSEnumValue("013"), Description("IPD VISA Manifest")]
		#endregion Member Reference
		IPDVISAManifest = 13,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// IDF_CRN (Primary database enum value="14")
		/// </remarks>
		[FSMSEnumValue("014"), Description("IDF CRN Report")]
		#endregion Member Reference
		IDFCRNReport = 14,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// IDF_CPL (Primary database enum value="15")
		/// </remarks>
		[FSMSEnumValue("015"), Description("IDF Customs Packing List")]
		#endregion Member Reference
		IDFCustomsPackingList = 15,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// IDF_CCI (Primary database enum value="16")
		/// </remarks>
		[FSMSEnumValue("016"), Description("IDF CCI")]
		#endregion Member Reference
		IDFCCI = 16,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// IDF_VISA (Primary database enum value="17")
		/// </remarks>
		[FSMSEnumValue("017"), Description("IDF VISA Manifest")]
		#endregion Member Reference
		IDFVISAManifest = 17,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// IDD_SURFACE_PAPS (Primary database enum value="18")
		/// </remarks>
		[FSMSEnumValue("018"), Description("IDD Surface PAPS Manifest")]
		#endregion Member Reference
		IDDSurfacePAPSManifest = 18,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// IDD_SURFACE_CCI (Primary database enum value="19")
		/// </remarks>
		[FSMSEnumValue("019"), Description("IDD Surface CCI")]
		#endregion Member Reference
		IDDSurfaceCCI = 19,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// IDD_SURFACE_CI_EXPRESS_GROUND (Primary database enum value="20")
		/// </remarks>
		[FSMSEnumValue("020"), Description("IDD Surface CI for PriraVik Express/PriraVik Ground")]
		#endregion Member Reference
		IDDSurfaceCIExpressGround = 20,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// IDD_SURFACE_COURIER (Primary database enum value="21")
		/// </remarks>
		[FSMSEnumValue("021"), Description("IDD Surface Domestic Express Courier Report")]
		#endregion Member Reference
		IDDSurfaceDomesticExpressCourierReport = 21,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// IDD_SURFACE_INVOICE (Primary database enum value="22")
		/// </remarks>
		[FSMSEnumValue("022"), Description("DD Surface International Invoice")]
		#endregion Member Reference
		IDDSurfaceInternationalInvoice = 22,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// IDD_SURFACE_GROUND (Primary database enum value="23")
		/// </remarks>
		[FSMSEnumValue("023"), Description("IDD Surface Ground Manifest")]
		#endregion Member Reference
		IDDSurfaceGroundManifest = 23,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// CA_US_SHIPMENT (Primary database enum value="24")
		/// </remarks>
		[FSMSEnumValue("024"), Description("CA and MX Domestic Shipment Report")]
		#endregion Member Reference
		CAandMXDomesticShipmentReport = 24,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// CA_US_COURIER (Primary database enum value="25")
		/// </remarks>
		[FSMSEnumValue("025"), Description("CA and MX Domestic Courier Report")]
		#endregion Member Reference
		CAandMXDomesticCourierReport = 25,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// CA_INTL_SHIPMENT (Primary database enum value="26")
		/// </remarks>
		[FSMSEnumValue("026"), Description("CA International Shipment Report")]
		#endregion Member Reference
		CAInternationalShipmentReport = 26,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// CA_INTL_COURIER (Primary database enum value="27")
		/// </remarks>
		[FSMSEnumValue("027"), Description("CA International Courier Report")]
		#endregion Member Reference
		CAInternationalCourierReport = 27,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// CA_INTL_CI (Primary database enum value="28")
		/// </remarks>
		[FSMSEnumValue("028"), Description("CA International Commercial Invoice")]
		#endregion Member Reference
		CAInternationalCommercialInvoice = 28,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// CA_INTL_VISA (Primary database enum value="29")
		/// </remarks>
		[FSMSEnumValue("029"), Description("CA International VISA Manifest Report")]
		#endregion Member Reference
		CAInternationalVISAManifestReport = 29,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// CA_INVOICE_COMBINED (Primary database enum value="30")
		/// </remarks>
		[FSMSEnumValue("030"), Description("CA Invoice Combined Invoice")]
		#endregion Member Reference
		CAInvoiceCombinedInvoice = 30,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// EOD_TRANSOUT (Primary database enum value="31")
		/// </remarks>
		[FSMSEnumValue("031"), Description("EOD Transout")]
		#endregion Member Reference
		EODTransout = 31,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_CA_GROUND_MANIFEST (Primary database enum value="32")
		/// </remarks>
		[FSMSEnumValue("032"), Description("U.S./CA Ground Manifest Report")]
		#endregion Member Reference
		USCAGroundManifestReport = 32,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_CA_GROUND_PACKAGE_DETAIL (Primary database enum value="33")
		/// </remarks>
		[FSMSEnumValue("033"), Description("U.S./CA Ground Multiweight Package Detail")]
		#endregion Member Reference
		USCAGroundMultiweightPackageDetail = 33,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_CA_GROUND_POSTAL_DETAIL (Primary database enum value="34")
		/// </remarks>
		[FSMSEnumValue("034"), Description("U.S./CA Ground Multiweight Shipment Detail by Postal Code")]
		#endregion Member Reference
		USCAGroundMultiweightShipmentDetailByPostalCode = 34,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_CA_GROUND_ZONE_DETAIL (Primary database enum value="35")
		/// </remarks>
		[FSMSEnumValue("035"), Description("U.S./CA Ground Multiweight Shipment Detail by Zone")]
		#endregion Member Reference
		USCAGroundMultiweightShipmentDetailByZone = 35,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_CA_GROUND_DCV (Primary database enum value="36")
		/// </remarks>
		[FSMSEnumValue("036"), Description("U.S./CA Ground Multiweight DCV")]
		#endregion Member Reference
		USCAGroundMultiweightDCV = 36,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_CA_GROUND_COD (Primary database enum value="37")
		/// </remarks>
		[FSMSEnumValue("037"), Description("U.S./CA Ground Multiweight C.O.D.")]
		#endregion Member Reference
		USCAGroundMultiweightCOD = 37,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_CA_GROUND_COD1 (Primary database enum value="38")
		/// </remarks>
		[FSMSEnumValue("038"), Description("U.S./CA Ground C.O.D.")]
		#endregion Member Reference
		USCAGroundCOD = 38,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// US_GROUND_HAZMAT (Primary database enum value="39")
		/// </remarks>
		[FSMSEnumValue("039"), Description("U.S. Ground HazMat Certification")]
		#endregion Member Reference
		USGroundHazMatCertification = 39,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// EXPRESS_1421C (Primary database enum value="40")
		/// </remarks>
		[FSMSEnumValue("040"), Description("Express 1421C")]
		#endregion Member Reference
		Express1421C = 40,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// GROUND_OP900LL (Primary database enum value="41")
		/// </remarks>
		[FSMSEnumValue("041"), Description("Ground OP-900LL")]
		#endregion Member Reference
		GroundOP900LL = 41,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// GROUND_COMMERCIAL_INVOICE (Primary database enum value="42")
		/// </remarks>
		[FSMSEnumValue("042"), Description("Ground Commercial Invoice")]
		#endregion Member Reference
		GroundCommercialInvoice = 42,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// IDD_SURFACE_GROUND_COMMERCIAL_INVOICE (Primary database enum value="43")
		/// </remarks>
		[FSMSEnumValue("043"), Description("IDD Surface Ground Commercial Invoice")]
		#endregion Member Reference
		IDDSurfaceGroundCommercialInvoice = 43,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// INTL_EOD_TRANSOUT (Primary database enum value="47")
		/// </remarks>
		[FSMSEnumValue("047"), Description("INTL EOD Transout")]
		#endregion Member Reference
		INTLEODTransout = 44,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// CAINTL_EOD_TRANSOUT (Primary database enum value="48")
		/// </remarks>
		[FSMSEnumValue("048"), Description("CA INTL EOD Transout")]
		#endregion Member Reference
		CAINTLEODTransout = 45,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// CA_US_DOMESTIC_EOD_TRANSOUT (Primary database enum value="49")
		/// </remarks>
		[FSMSEnumValue("049"), Description("CA and MX Domestic EOD Transout")]
		#endregion Member Reference
		CAandMXDomesticEODTransout = 46,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// PRIRAVIK_EXPRESS_PROFORMA (Primary database enum value="50")
		/// </remarks>
		[FSMSEnumValue("050"), Description("PriraVik Express Pro Forma Invoice")]
		#endregion Member Reference
		PriraVikExpressProFormaInvoice = 47,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// PRIRAVIK_EXPRESS_COO (Primary database enum value="51")
		/// </remarks>
		[FSMSEnumValue("051"), Description("PriraVik Express Certificate of Origin")]
		#endregion Member Reference
		PriraVikExpressCertificateOfOrigin = 48,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// PRIRAVIK_EXPRESS_SHIPMENT (Primary database enum value="52")
		/// </remarks>
		[FSMSEnumValue("052"), Description("PriraVik Express Shipment Detail")]
		#endregion Member Reference
		PriraVikExpressShipmentDetail = 49,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// GROUND_COO (Primary database enum value="53")
		/// </remarks>
		[FSMSEnumValue("053"), Description("Ground Certificate of Origin")]
		#endregion Member Reference
		GroundCertificateOfOrigin = 50,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// GROUND_SHIPMENT (Primary database enum value="54")
		/// </remarks>
		[FSMSEnumValue("054"), Description("Ground Shipment Detail")]
		#endregion Member Reference
		GroundShipmentDetail = 51,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// UNIFORM_BOL (Primary database enum value="55")
		/// </remarks>
		[FSMSEnumValue("055"), Description("Straight (Uniform) BOL")]
		#endregion Member Reference
		UniformBOL = 52,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// SHIPMENT_SUMMARY (Primary database enum value="56")
		/// </remarks>
		[FSMSEnumValue("056"), Description("Shipment Summary Report")]
		#endregion Member Reference
		ShipmentSummaryReport = 53,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// INTERNATIONAL_GROUND_IGD_CCI (Primary database enum value="57")
		/// </remarks>
		[FSMSEnumValue("057"), Description("International Ground, IGD, CCI")]
		#endregion Member Reference
		InternationalGroundIGDCCI = 54,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// NAFTA_COO (Primary database enum value="58")
		/// </remarks>
		[FSMSEnumValue("058"), Description("NAFTA COO")]
		#endregion Member Reference
		NAFTACOO = 55,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// GAAF (Primary database enum value="59")
		/// </remarks>
		[FSMSEnumValue("059"), Description("GAA Form")]
		#endregion Member Reference
		GAAForm = 56,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// GROUND_MULTIWEIGHT_DELIVERY (Primary database enum value="62")
		/// </remarks>
		[FSMSEnumValue("062"), Description("Ground Multiweight Delivery Details")]
		#endregion Member Reference
		GroundMultiweightDeliveryDetails = 57,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// VICS_BOL (Primary database enum value="63")
		/// </remarks>
		[FSMSEnumValue("063"), Description("VICS BOL")]
		#endregion Member Reference
		VICSBOL = 58,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// PRIRAVIK_SMARTPOST_DETAIL_REPORT (Primary database enum value="67")
		/// </remarks>
		[FSMSEnumValue("067"), Description("PriraVik SmartPost Detail Report")]
		#endregion Member Reference
		PriraVikSmartPostDetailReport = 59,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// PRIRAVIK_SMARTPOST_(Primary database enum value="68")
		/// </remarks>
		[FSMSEnumValue("068"), Description("PriraVik SmartPost Returns")]
		#endregion Member Reference
		PriraVikSmartPostReturns = 60,
		#region Repository related attributes,  Member Reference
		/// <remarks>
		/// PRIRAVIK_SMARTPOST__MANIFEST_REPORT (Primary database enum value="69")
		/// </remarks>
		[FSMSEnumValue("069"), Description("PriraVik SmartPost Manifest Report")]
		#endregion Member Reference
		PriraVikSmartPostManifestReport = 61,

		#region PriraVik Express Global Returns
		/// <remarks>
		/// PRIRAVIK_EXPRESS_RETURNS_REPORT (Primary database enum value="70")
		/// </remarks>
		[FSMSEnumValue("070"), Description("PriraVik Express Global Returns Report")]
		PriraVikExpressGlobalReturnsReport = 62,
		#endregion

		#region PriraVik Ground Global Returns
		/// <remarks>
		/// PRIRAVIK_GROUND_RETURNS_REPORT (Primary database enum value="IND_OUTBD_RTN_EXPRT_TAG")
		/// </remarks>
		[FSMSEnumValue("071"), Description("PriraVik Ground Global Returns Report")]
		PriraVikGroundGlobalReturnsReport = 63,
		#endregion

		#region Freight                
		/// <remarks>
		/// FREIGHT_UNIVERSAL_COMMERCIAL_INVOICE (Primary database enum value="FREIGHT_UNIVERSAL_COMMERCIAL_INVOICE")
		/// </remarks>
		[FSMSEnumValue("072"), Description("Freight Universal Commercial Invoice")]
		FreightUniversalCommercialInvoice = 64,
		#endregion

		#region Freight
		/// <remarks>
		/// FREIGHT_CERT_OF_ORIGIN (Primary database enum value="FREIGHT_CERT_OF_ORIGIN")
		/// </remarks>
		[FSMSEnumValue("073"), Description("Freight Certificate of Origin")]
		FreightCertificateOfOrigin = 65,
		#endregion

		#region Freight
		/// <remarks>
		/// FREIGHT_NAFTA_CERT_OF_ORIGIN (Primary database enum value="FREIGHT_NAFTA_CERT_OF_ORIGIN")
		/// </remarks>
		[FSMSEnumValue("074"), Description("Freight NAFTA Certificate of Origin")]
		FreightNAFTACertificateOfOrigin = 66,
		#endregion

		#region ADR
		/// <remarks>
		/// ADR_SHIPPERS_DECLARATION   (Primary database enum value="ADR_SHIPPERS_DECLARATION")
		/// </remarks>
		[FSMSEnumValue("075"), Description("ADR Shippers Declaration")]
		ADRShippersDeclaration = 67,
		#endregion

		#region Multiweight Option
		/// <remarks>
		/// DETAILED_DELIVERY_MANIFEST   (Primary database enum value="DETAILED_DELIVERY_MANIFEST")
		/// </remarks>
		[FSMSEnumValue("076"), Description("Detailed Delivery Manifest")]
		DetailedDeliveryManifest = 68,
		#endregion

		#region PriraVik Domestic Returns
		/// <remarks>
		/// PriraVik Domestic Returns (Primary database enum value="077")
		/// </remarks>
		[FSMSEnumValue("077"), Description("PriraVik Domestic Returns")]
		PriraVikDomesticReturns = 69,
		#endregion

		#region PriraVik Domestic Returns
		/// <remarks>
		/// PRIRAVIK_DOMESTIC_RETURNS_REPORT (Primary database enum value="078")
		/// </remarks>
		[FSMSEnumValue("078"), Description("PriraVik Ground Domestic Returns")]
		PriraVikGroundDomesticReturns = 70,
		#endregion

		#region Op900
		/// <remarks>
		/// OP_900_PDF (Primary database enum value="079")
		/// </remarks>
		[FSMSEnumValue("079"), Description("OP-900LG")]
		OP900LG = 71
		#endregion
	}
	#endregion ReportCodes
}
