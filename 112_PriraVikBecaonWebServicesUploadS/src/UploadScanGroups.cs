// Group types of the carrier's scan upload schema that the MasterList, enhancement and group
// classes name as member types but no file holds. No schema is in the repository, and no caller
// reads their members: each is an element of its own type, with no members.
namespace PriraVik.Becaon.WebServices.UploadScan
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class Assoctrackingnumbergrp
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class Businessentitiesgrp
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class ContractEnhancementAwbcommoditylineitemmd
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class ContractEnhancementCustcontactmd
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class ContractEnhancementCustomerpogroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class Dangerousgoodslineitemgrp
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class DocumentEnhancement
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementArrivalscangroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementAssoctrackingnumbermd
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementCommentscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementCommitreceivedgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementCommonpickup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementConsscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementDangdgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementDangerousgoodsgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementDeliveryplangroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementEccoscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementExceptionscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementExpeditescan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementHalscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementHipscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementHopscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementInboundscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementLabelscangroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementLparbeg
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementLparmanifestgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementMetergroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementMissortscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementOdascan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementOrbitgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementOutboundscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementPaascan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementPaymenttypegroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementPickupgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementPodscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementPofevent
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementPupscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementPuxscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementRevscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementRexscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementRipscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementRopscan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class LPAREnhancementTdescan
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class Lastknownsortlocationgrp
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class Lastknowntracklocationgrp
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListAlternateemergedestinationlocations
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListArrivalscangroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListBilltoaddressgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListBinarygroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListBrokeraddressgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListBrokerdetailgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListBusinessentitygrpmd
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListChargeablecodesmd
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListCodremitrecipientaddressgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListCommitadjustmentgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListCommitreceivedgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListCommittracegroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListCommoditylineitemmd
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListConsdetailtracegroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListConsscangroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListCustomerlineitemmd
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListCustomernotificationtypecdarray
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListCustomerreceivinginfogroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListDeliveryplangroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListDocumentdetailgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListDocumentfoldergroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListDocumenttypegroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListDocumentuniquegroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListEventinfogroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListFreightshipmentdescriptiongroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListLabelscangroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListMetergroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListMsgtraceauditgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListPickupgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListRecipientaddressgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListRejectqueueerrorcodemd
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListReturnreasongroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListRouteleggroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListSepnedfunctioncodearray
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListShipmentdeliverygroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListShipmentinfogroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListShipmentlabelcontentgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListShipperaddressgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListShprrefnotesgroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListSpecialhandlingcddescrgrp
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListSpecialhandlingservicespayergroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListTestgroupmd
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListTrackitembarcodegroup
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListUldpositiondetailmd
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MovementEnhancement
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class POFEnhancementPreviousspecialhandlingcdarray
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class Returnreasongrp
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class Shipmentlabelcontentgrp
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class Shipmentstatusgrp
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class Shprrefnotesgrp
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class MasterListSpecialhandlingcodearray
    {
        [System.Xml.Serialization.XmlElementAttribute("Specialhandlingcd")]
        public string[] Specialhandlingcd { get; set; }
    }
}
