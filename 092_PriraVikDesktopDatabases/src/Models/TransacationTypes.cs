/*
 * Transaction kinds, each tagged through the System.ComponentModel Description attribute with a
 * three-digit code string. Request and reply members come in pairs, and Unknown acts as the
 * fallback member.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Databases.Models
{
    public enum TransacationTypes
    {
        /// <summary>
        /// Each reply's code is its request's code plus 100 (020 to 120, 095 to 195). Keep this
        /// pattern when adding a pair.
        /// </summary>
        [Description("020")] ShipRequest,
        [Description("120")] ShipReply,
        [Description("004")] TrackingNumberRequest,
        [Description("104")] TrackingNumberReply,
        [Description("007")] CloseRequest,
        [Description("107")] CloseReply,
        [Description("023")] DeleteRequest,
        [Description("123")] DeleteReply,
        [Description("024")] ShipmentQueryRequest,
        [Description("124")] ShipmentQueryReply,
        [Description("025")] RateAvailableServicesRequest,
        [Description("125")] RateAvailableServicesReply,
        [Description("050")] ServiceTypeRequests,
        [Description("150")] ServiceTypeReply,
        [Description("095")] LabelReprintRequest,
        [Description("195")] LabelReprintReply,
        [Description("057")] DemandDownloadRequest,
        [Description("157")] DemandDownloadReply,
        [Description("060")] LTLCreateBOLRequest,
        [Description("160")] LTLCreateBOLReply,
        [Description("070")] MeterConfigureRequest,
        [Description("170")] MeterConfigureReply,
        /// <summary>
        /// Unknown uses "000", a code that no request or reply shares.
        /// </summary>
        [Description("000")] Unknown
    }
}
