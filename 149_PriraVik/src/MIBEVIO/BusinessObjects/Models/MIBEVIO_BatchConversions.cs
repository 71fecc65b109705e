/*
 * Holds a flat set of string settings, one per shipping option named by its property, plus a
 * single bool flag, ConvertInsightServiceCodes. The constructor sets every string to empty and the
 * flag to false, so a new instance reads as having no values set. Each property is a plain get and
 * set over its own private field, with no checks, no links between properties and no shared state,
 * so callers may set them in any order and may store null or any text.
 */
namespace PriraVik.MIBEVIO.BusinessObjects.Models
{
    /// <summary>
    /// No base class and no methods; the class is only the constructor and the property pairs
    /// below.
    /// </summary>
    public class MIBEVIO_BatchConversions
    {
        /// <summary>
        /// Backing fields for the service group; in this class each one is read and written only
        /// through its matching property.
        /// </summary>
        private string _ConvertServiceFirstOvernight;
        private string _ConvertServicePriorityOvernight;
        private string _ConvertServicStandardOvernight;
        private string _ConvertService2Day;
        private string _ConvertService2DayAM;
        private string _ConvertServiceExpressSaver;
        private string _ConvertServiceGround;
        private string _ConvertServiceHomeDelivery;
        private string _ConvertServiceFirstOvernightFreight;
        private string _ConvertService1DayFreight;
        private string _ConvertService2DayFreight;
        private string _ConvertService3DayFreight;
        private string _ConvertServicePriraVikFreight;
        private string _ConvertServicePriraVikNationalLTL;
        private string _ConvertServiceSmartPost;
        private string _ConvertServiceIntlFirst;
        private string _ConvertServiceEuropeFirst;
        private string _ConvertServiceIntlPriority;
        private string _ConvertServiceIntlEconomy;
        private string _ConvertServiceIntlGround;
        private string _ConvertServiceIntlPriorityFreight;
        private string _ConvertServiceIntlEconomyFreight;
        /// <summary>
        /// The only bool in the class; all other settings are strings.
        /// </summary>
        private bool _ConvertInsightServiceCodes;

        /// <summary>
        /// Five package fields, one per package property further down.
        /// </summary>
        private string _ConvertPackageEnvelope;
        private string _ConvertPackagePak;
        private string _ConvertPackageTube;
        private string _ConvertPackageBox;
        private string _ConvertPackageYourPackaging;

        /// <summary>
        /// Six LTL skid type fields, kept apart from the package fields and set on their own.
        /// </summary>
        private string _ConvertLTLSkidTypeSkid;
        private string _ConvertLTLSkidTypeCrate;
        private string _ConvertLTLSkidTypeDrum;
        private string _ConvertLTLSkidTypeBundle;
        private string _ConvertLTLSkidTypeCartons;
        private string _ConvertLTLSkidTypeOther;

        /// <summary>
        /// Four signature fields, one per signature property.
        /// </summary>
        private string _ConvertSignatureNOne;
        private string _ConvertSignatureIndirect;
        private string _ConvertSignatureDirect;
        private string _ConvertSignatureAdult;

        /// <summary>
        /// A single field covers the address type; there is no matching field for other address
        /// kinds.
        /// </summary>
        private string _ConvertResidential;

        /// <summary>
        /// Saturday delivery and dry ice are the two general accessorial fields, independent of the
        /// LTL accessorial fields below.
        /// </summary>
        private string _Convert_SaturdayDelivery;
        private string _DryIceConvert;

        /// <summary>
        /// Three dangerous goods fields; _Convert_DG_HazMat and _Convert_LTLHazmat are separate, so
        /// setting one leaves the other unchanged.
        /// </summary>
        private string _Convert_DG_Inaccessible;
        private string _Convert_DG_Accessible;
        private string _Convert_DG_HazMat;

        /// <summary>
        /// Three home delivery fields, each set on its own.
        /// </summary>
        private string _Convert_HomeDelivery_Appointment;
        private string _Convert_HomeDelivery_DateCertain;
        private string _Convert_HomeDelivery_Evening;

        /// <summary>
        /// Three return shipment fields, one per return property.
        /// </summary>
        private string _Convert_ReturnShipment_ReturnTag;
        private string _Convert_ReturnShipment_EmailLabel;
        private string _Convert_ReturnShipment_PrintedLabel;

        /// <summary>
        /// Four broker fields: two base options and a non-resident-importer variant of each.
        /// </summary>
        private string _Convert_Broker_Inclusive;
        private string _Convert_Broker_Inclusive_Non_Resident_Importer;
        private string _Convert_Broker_Select;
        private string _Convert_Broker_Select_Non_Resident_Importer;

        //LTLRole
        private string _ConvertLTLRoleShipper;
        /// <summary>
        /// Each role has its own field, so nothing stops more than one role holding a value at
        /// once.
        /// </summary>
        private string _ConvertLTLRoleConsignee;
        private string _ConvertLTLRoleThirdParty;

        //LTLPaymentType
        private string _ConvertLTLPaymentTypePrepaid;
        /// <summary>
        /// Prepaid and collect are separate strings; nothing here makes them exclusive.
        /// </summary>
        private string _ConvertLTLPaymentTypeCollect;

        //LTLAccessorialCodes
        private string _Convert_GuaranteedMorning;
        /// <summary>
        /// Twelve LTL accessorial fields, running to _Convert_LTLExtremeLength.
        /// </summary>
        private string _Convert_GuaranteedDate;
        private string _Convert_LTLInsideDelivery;
        private string _Convert_LTLInsidePickup;
        private string _Convert_LTLHazmat;
        private string _Convert_LTLFreezable;
        private string _Convert_LTLCallBefore;
        private string _Convert_LTLLiftGatePickup;
        private string _Convert_LTLLiftGateDelivery;
        private string _Convert_LTLLimitedAccessPickup;
        private string _Convert_LTLLimitedAccessDelivery;
        private string _Convert_LTLExtremeLength;








        /// <summary>
        /// Assigns through the properties; because the setters only store the value, the result
        /// matches writing the fields directly.
        /// </summary>
        public MIBEVIO_BatchConversions() {
            // After this block every service string is empty rather than null, so callers can read
            // Length or call Trim before setting a value themselves.
            ConvertServiceFirstOvernight = string.Empty;
            ConvertServicePriorityOvernight = string.Empty;
            ConvertServicStandardOvernight = string.Empty;
            ConvertService2Day = string.Empty;
            ConvertService2DayAM = string.Empty;
            ConvertServiceExpressSaver = string.Empty;
            ConvertServiceGround = string.Empty;
            ConvertServiceHomeDelivery = string.Empty;
            ConvertServiceFirstOvernightFreight = string.Empty;
            ConvertService1DayFreight = string.Empty;
            ConvertService2DayFreight = string.Empty;
            ConvertService3DayFreight = string.Empty;
            ConvertServicePriraVikFreight = string.Empty;
            ConvertServicePriraVikNationalLTL = string.Empty;
            ConvertServiceSmartPost = string.Empty;
            ConvertServiceIntlFirst = string.Empty;
            ConvertServiceEuropeFirst = string.Empty;
            ConvertServiceIntlPriority = string.Empty;
            ConvertServiceIntlEconomy = string.Empty;
            ConvertServiceIntlGround = string.Empty;
            ConvertServiceIntlPriorityFreight = string.Empty;
            ConvertServiceIntlEconomyFreight = string.Empty;
            // The flag starts false; nothing in this class sets it true.
            ConvertInsightServiceCodes = false;

            // Package strings start empty like the service strings.
            ConvertPackageEnvelope = string.Empty;
            ConvertPackagePak = string.Empty;
            ConvertPackageTube = string.Empty;
            ConvertPackageBox = string.Empty;
            ConvertPackageYourPackaging = string.Empty;

            // Skid type strings start empty; they are set apart from the package strings.
            ConvertLTLSkidTypeSkid = string.Empty;
            ConvertLTLSkidTypeCrate = string.Empty;
            ConvertLTLSkidTypeDrum = string.Empty;
            ConvertLTLSkidTypeBundle = string.Empty;
            ConvertLTLSkidTypeCartons = string.Empty;
            ConvertLTLSkidTypeOther = string.Empty;


            // Signature strings start empty.
            ConvertSignatureNOne = string.Empty;
            ConvertSignatureIndirect = string.Empty;
            ConvertSignatureDirect = string.Empty;
            ConvertSignatureAdult = string.Empty;

            // The address type string starts empty.
            ConvertResidential = string.Empty;

            // Both general accessorial strings start empty.
            Convert_SaturdayDelivery = string.Empty;
            DryIceConvert = string.Empty;

            // Dangerous goods strings start empty.
            Convert_DG_Inaccessible = string.Empty;
            Convert_DG_Accessible = string.Empty;
            Convert_DG_HazMat = string.Empty;

            // Home delivery strings start empty.
            Convert_HomeDelivery_Appointment = string.Empty;
            Convert_HomeDelivery_DateCertain = string.Empty;
            Convert_HomeDelivery_Evening = string.Empty;

            // Return shipment strings start empty.
            Convert_ReturnShipment_ReturnTag = string.Empty;
            Convert_ReturnShipment_EmailLabel = string.Empty;
            Convert_ReturnShipment_PrintedLabel = string.Empty;

            // All four broker strings start empty.
            Convert_Broker_Inclusive = string.Empty;
            Convert_Broker_Inclusive_Non_Resident_Importer = string.Empty;
            Convert_Broker_Select = string.Empty;
            Convert_Broker_Select_Non_Resident_Importer = string.Empty;

            // All three role strings start empty.
            ConvertLTLRoleShipper = string.Empty;
            ConvertLTLRoleConsignee = string.Empty;
            ConvertLTLRoleThirdParty = string.Empty;

            // Collect is set before prepaid, the reverse of the field order; this is harmless
            // because each setter touches only its own field.
            ConvertLTLPaymentTypeCollect = string.Empty;
            ConvertLTLPaymentTypePrepaid = string.Empty;

            // The LTL accessorial defaults run on past the blank lines below until the last field
            // is set.
            Convert_GuaranteedMorning = string.Empty;
            Convert_GuaranteedDate = string.Empty;
            Convert_LTLInsideDelivery = string.Empty;
            Convert_LTLInsidePickup = string.Empty;
            Convert_LTLHazmat = string.Empty;
            Convert_LTLFreezable = string.Empty;
            Convert_LTLCallBefore = string.Empty;
            

            Convert_LTLLiftGatePickup = string.Empty;
            Convert_LTLLiftGateDelivery = string.Empty;
            Convert_LTLLimitedAccessPickup = string.Empty;
            Convert_LTLLimitedAccessDelivery = string.Empty;
            // Last assignment; after it no string property holds null.
            Convert_LTLExtremeLength = string.Empty;
        }


        //Service Code Conversions
        public string ConvertServiceFirstOvernight { get { return _ConvertServiceFirstOvernight; } set { _ConvertServiceFirstOvernight = value; } }
        /// <summary>
        /// Like every service property, this returns exactly what was last stored, with no mapping
        /// or trimming.
        /// </summary>
        public string ConvertServicePriorityOvernight { get { return _ConvertServicePriorityOvernight; } set { _ConvertServicePriorityOvernight = value; } }
        public string ConvertServicStandardOvernight { get { return _ConvertServicStandardOvernight; } set { _ConvertServicStandardOvernight = value; } }
        public string ConvertService2Day { get { return _ConvertService2Day; } set { _ConvertService2Day = value; } }
        public string ConvertService2DayAM { get { return _ConvertService2DayAM; } set { _ConvertService2DayAM = value; } }
        public string ConvertServiceExpressSaver { get { return _ConvertServiceExpressSaver; } set { _ConvertServiceExpressSaver = value; } }
        public string ConvertServiceGround { get { return _ConvertServiceGround; } set { _ConvertServiceGround = value; } }
        public string ConvertServiceHomeDelivery { get { return _ConvertServiceHomeDelivery; } set { _ConvertServiceHomeDelivery = value; } }
        public string ConvertServiceFirstOvernightFreight { get { return _ConvertServiceFirstOvernightFreight; } set { _ConvertServiceFirstOvernightFreight = value; } }
        public string ConvertService1DayFreight { get { return _ConvertService1DayFreight; } set { _ConvertService1DayFreight = value; } }
        public string ConvertService2DayFreight { get { return _ConvertService2DayFreight; } set { _ConvertService2DayFreight = value; } }
        public string ConvertService3DayFreight { get { return _ConvertService3DayFreight; } set { _ConvertService3DayFreight = value; } }
        public string ConvertServicePriraVikFreight { get { return _ConvertServicePriraVikFreight; } set { _ConvertServicePriraVikFreight = value; } }
        public string ConvertServicePriraVikNationalLTL { get { return _ConvertServicePriraVikNationalLTL; } set { _ConvertServicePriraVikNationalLTL = value; } }
        public string ConvertServiceSmartPost { get { return _ConvertServiceSmartPost; } set { _ConvertServiceSmartPost = value; } }
        public string ConvertServiceIntlFirst { get { return _ConvertServiceIntlFirst; } set { _ConvertServiceIntlFirst = value; } }
        public string ConvertServiceEuropeFirst { get { return _ConvertServiceEuropeFirst; } set { _ConvertServiceEuropeFirst = value; } }
        public string ConvertServiceIntlPriority { get { return _ConvertServiceIntlPriority; } set { _ConvertServiceIntlPriority = value; } }
        public string ConvertServiceIntlEconomy { get { return _ConvertServiceIntlEconomy; } set { _ConvertServiceIntlEconomy = value; } }
        public string ConvertServiceIntlGround { get { return _ConvertServiceIntlGround; } set { _ConvertServiceIntlGround = value; } }
        public string ConvertServiceIntlPriorityFreight { get { return _ConvertServiceIntlPriorityFreight; } set { _ConvertServiceIntlPriorityFreight = value; } }
        public string ConvertServiceIntlEconomyFreight { get { return _ConvertServiceIntlEconomyFreight; } set { _ConvertServiceIntlEconomyFreight = value; } }
        /// <summary>
        /// Stored as given; this class never reads the flag or changes any string because of it.
        /// </summary>
        public bool ConvertInsightServiceCodes { get { return _ConvertInsightServiceCodes; } set { _ConvertInsightServiceCodes = value; } }

        //Package Codes
        public string ConvertPackageEnvelope { get { return _ConvertPackageEnvelope; } set { _ConvertPackageEnvelope = value; } }
        /// <summary>
        /// Package properties share the same plain pattern and do not check the package group for a
        /// single value.
        /// </summary>
        public string ConvertPackagePak { get { return _ConvertPackagePak; } set { _ConvertPackagePak = value; } }
        public string ConvertPackageTube { get { return _ConvertPackageTube; } set { _ConvertPackageTube = value; } }
        public string ConvertPackageBox { get { return _ConvertPackageBox; } set { _ConvertPackageBox = value; } }
        public string ConvertPackageYourPackaging { get { return _ConvertPackageYourPackaging; } set { _ConvertPackageYourPackaging = value; } }

        /// <summary>
        /// Skid type properties are grouped with the package properties but read and write only
        /// their own fields.
        /// </summary>
        public string ConvertLTLSkidTypeSkid { get { return _ConvertLTLSkidTypeSkid; } set { _ConvertLTLSkidTypeSkid = value; } }
        public string ConvertLTLSkidTypeCrate { get { return _ConvertLTLSkidTypeCrate; } set { _ConvertLTLSkidTypeCrate = value; } }
        public string ConvertLTLSkidTypeDrum { get { return _ConvertLTLSkidTypeDrum; } set { _ConvertLTLSkidTypeDrum = value; } }
        public string ConvertLTLSkidTypeBundle { get { return _ConvertLTLSkidTypeBundle; } set { _ConvertLTLSkidTypeBundle = value; } }
        public string ConvertLTLSkidTypeCartons { get { return _ConvertLTLSkidTypeCartons; } set { _ConvertLTLSkidTypeCartons = value; } }
        public string ConvertLTLSkidTypeOther { get { return _ConvertLTLSkidTypeOther; } set { _ConvertLTLSkidTypeOther = value; } }



        //Signature Option Codes
        public string ConvertSignatureNOne { get { return _ConvertSignatureNOne; } set { _ConvertSignatureNOne = value; } }
        /// <summary>
        /// Signature properties store any string, including null, with no check on the value.
        /// </summary>
        public string ConvertSignatureIndirect { get { return _ConvertSignatureIndirect; } set { _ConvertSignatureIndirect = value; } }
        public string ConvertSignatureDirect { get { return _ConvertSignatureDirect; } set { _ConvertSignatureDirect = value; } }
        public string ConvertSignatureAdult { get { return _ConvertSignatureAdult; } set { _ConvertSignatureAdult = value; } }

        //AddressType
        public string ConvertResidential { get { return _ConvertResidential; } set { _ConvertResidential = value; } }

        //AccessorialCodes
        public string Convert_SaturdayDelivery { get { return _Convert_SaturdayDelivery; } set { _Convert_SaturdayDelivery = value; } }
        /// <summary>
        /// Named differently from its neighbor but stored and read the same way.
        /// </summary>
        public string DryIceConvert { get { return _DryIceConvert; } set { _DryIceConvert = value; } }

        //DangerousGoods
        public string Convert_DG_Inaccessible { get { return _Convert_DG_Inaccessible; } set { _Convert_DG_Inaccessible = value; } }
        /// <summary>
        /// Independent of Convert_LTLHazmat further down.
        /// </summary>
        public string Convert_DG_Accessible { get { return _Convert_DG_Accessible; } set { _Convert_DG_Accessible = value; } }
        public string Convert_DG_HazMat { get { return _Convert_DG_HazMat; } set { _Convert_DG_HazMat = value; } }

        //Home Delivery Premium
        public string Convert_HomeDelivery_Appointment { get { return _Convert_HomeDelivery_Appointment; } set { _Convert_HomeDelivery_Appointment = value; } }
        /// <summary>
        /// Each home delivery property can hold a value at the same time as the others.
        /// </summary>
        public string Convert_HomeDelivery_DateCertain { get { return _Convert_HomeDelivery_DateCertain; } set { _Convert_HomeDelivery_DateCertain = value; } }
        public string Convert_HomeDelivery_Evening { get { return _Convert_HomeDelivery_Evening; } set { _Convert_HomeDelivery_Evening = value; } }

        //Return Shipment
        public string Convert_ReturnShipment_ReturnTag { get { return _Convert_ReturnShipment_ReturnTag; } set { _Convert_ReturnShipment_ReturnTag = value; } }
        /// <summary>
        /// Return properties are separate, so several return settings can hold values at once.
        /// </summary>
        public string Convert_ReturnShipment_EmailLabel { get { return _Convert_ReturnShipment_EmailLabel; } set { _Convert_ReturnShipment_EmailLabel = value; } }
        public string Convert_ReturnShipment_PrintedLabel { get { return _Convert_ReturnShipment_PrintedLabel; } set { _Convert_ReturnShipment_PrintedLabel = value; } }

        //Broker Select Option
        public string Convert_Broker_Inclusive { get { return _Convert_Broker_Inclusive; } set { _Convert_Broker_Inclusive = value; } }
        /// <summary>
        /// The non-resident-importer variants are separate from the base broker options and do not
        /// change with them.
        /// </summary>
        public string Convert_Broker_Inclusive_Non_Resident_Importer { get { return _Convert_Broker_Inclusive_Non_Resident_Importer; } set { _Convert_Broker_Inclusive_Non_Resident_Importer = value; } }
        public string Convert_Broker_Select { get { return _Convert_Broker_Select; } set { _Convert_Broker_Select = value; } }
        public string Convert_Broker_Select_Non_Resident_Importer { get { return _Convert_Broker_Select_Non_Resident_Importer; } set { _Convert_Broker_Select_Non_Resident_Importer = value; } }

        // LTLRole
        public string ConvertLTLRoleShipper { get { return _ConvertLTLRoleShipper; } set { _ConvertLTLRoleShipper = value; } }
        /// <summary>
        /// Role properties store their values separately and set no other property.
        /// </summary>
        public string ConvertLTLRoleConsignee { get { return _ConvertLTLRoleConsignee; } set { _ConvertLTLRoleConsignee = value; } }
        public string ConvertLTLRoleThirdParty { get { return _ConvertLTLRoleThirdParty; } set { _ConvertLTLRoleThirdParty = value; } }

        // LTLPaymentType
        public string ConvertLTLPaymentTypePrepaid { get { return _ConvertLTLPaymentTypePrepaid; } set { _ConvertLTLPaymentTypePrepaid = value; } }
        /// <summary>
        /// Setting collect does not clear prepaid, and the reverse holds too.
        /// </summary>
        public string ConvertLTLPaymentTypeCollect { get { return _ConvertLTLPaymentTypeCollect; } set { _ConvertLTLPaymentTypeCollect = value; } }

        // LTLAccessorialCodes
        public string Convert_GuaranteedMorning { get { return _Convert_GuaranteedMorning; } set { _Convert_GuaranteedMorning = value; } }
        /// <summary>
        /// LTL accessorial properties follow the same pattern through to Convert_LTLExtremeLength.
        /// </summary>
        public string Convert_GuaranteedDate { get { return _Convert_GuaranteedDate; } set { _Convert_GuaranteedDate = value; } }
        public string Convert_LTLInsideDelivery { get { return _Convert_LTLInsideDelivery; } set { _Convert_LTLInsideDelivery = value; } }
        public string Convert_LTLInsidePickup { get { return _Convert_LTLInsidePickup; } set { _Convert_LTLInsidePickup = value; } }
        /// <summary>
        /// Reads and writes _Convert_LTLHazmat only, not the dangerous goods HazMat setting.
        /// </summary>
        public string Convert_LTLHazmat { get { return _Convert_LTLHazmat; } set { _Convert_LTLHazmat = value; } }
        public string Convert_LTLFreezable { get { return _Convert_LTLFreezable; } set { _Convert_LTLFreezable = value; } }
        public string Convert_LTLCallBefore { get { return _Convert_LTLCallBefore; } set { _Convert_LTLCallBefore = value; } }
        public string Convert_LTLLiftGatePickup { get { return _Convert_LTLLiftGatePickup; } set { _Convert_LTLLiftGatePickup = value; } }
        public string Convert_LTLLiftGateDelivery { get { return _Convert_LTLLiftGateDelivery; } set { _Convert_LTLLiftGateDelivery = value; } }
        public string Convert_LTLLimitedAccessPickup { get { return _Convert_LTLLimitedAccessPickup; } set { _Convert_LTLLimitedAccessPickup = value; } }
        public string Convert_LTLLimitedAccessDelivery { get { return _Convert_LTLLimitedAccessDelivery; } set { _Convert_LTLLimitedAccessDelivery = value; } }
        /// <summary>
        /// Last property; like the rest it has no checks and no side effects.
        /// </summary>
        public string Convert_LTLExtremeLength { get { return _Convert_LTLExtremeLength; } set { _Convert_LTLExtremeLength = value; } }

    }
}
