/*
 * Lists the transaction kinds as request and reply pairs, each tagged with a three-digit code in a
 * Description attribute that reflection can read.
 */
namespace PriraVik.Desktop.RateValidation.Models
{
    public enum TransacationTypes
    {
        [System.ComponentModel.Description("020")]
        ShipRequest,
        /// <summary>
        /// Each reply's code is its request's code plus 100, as 020 for ShipRequest and 120 for
        /// ShipReply; keep that step when adding a new pair.
        /// </summary>
        [System.ComponentModel.Description("120")]
        ShipReply,

        [System.ComponentModel.Description("004")]
        TrackingNumberRequest,
        [System.ComponentModel.Description("104")]
        TrackingNumberReply,

        [System.ComponentModel.Description("007")]
        CloseRequest,
        [System.ComponentModel.Description("107")]
        CloseReply,

        [System.ComponentModel.Description("023")]
        DeleteRequest,
        [System.ComponentModel.Description("123")]
        DeleteReply,

        [System.ComponentModel.Description("024")]
        ShipmentQueryRequest,
        [System.ComponentModel.Description("124")]
        ShipmentQueryReply,

        [System.ComponentModel.Description("025")]
        RateAvailableServicesRequest,
        [System.ComponentModel.Description("125")]
        RateAvailableServicesReply,

        [System.ComponentModel.Description("050")]
        ServiceTypeRequests,
        [System.ComponentModel.Description("150")]
        ServiceTypeReply,

        [System.ComponentModel.Description("095")]
        LabelReprintRequest,
        [System.ComponentModel.Description("195")]
        LabelReprintReply,

        [System.ComponentModel.Description("057")]
        DemandDownloadRequest,
        [System.ComponentModel.Description("157")]
        DemandDownloadReply,

        [System.ComponentModel.Description("060")]
        LTLCreateBOLRequest,
        [System.ComponentModel.Description("160")]
        LTLCreateBOLReply,

        [System.ComponentModel.Description("070")]
        MeterConfigureRequest,
        [System.ComponentModel.Description("170")]
        MeterConfigureReply,

        /// <summary>
        /// The name lacks a Request suffix, but the pairing still holds: 035 here and 135 for the
        /// reply.
        /// </summary>
        [System.ComponentModel.Description("035")]
        ChildMeterRegistration,
        [System.ComponentModel.Description("135")]
        ChildMeterRegistrationReply,

        /// <summary>
        /// Unknown comes last, so its numeric value is 22 and not zero. As a result,
        /// default(TransacationTypes) is ShipRequest, not Unknown.
        /// </summary>
        [System.ComponentModel.Description("000")]
        Unknown,
    }
}
