/*
 * Enumerations whose Description attributes carry display text for connection types and the
 * three-digit code of each FSMS transaction type.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.TransEdit.Models
{
    public enum ConnectionType
    {
        [Description("FSM Cafe")]
        Cafe,
        [Description("FSM Server")]
        FXRS,
        /// <summary>
        /// NONE has no Description attribute, so looking up the attribute finds nothing for it.
        /// </summary>
        NONE
    }


    /// <summary>
    /// All the different type of transactions allowed by the FSMS.
    /// </summary>
    public enum TransactionTypes
    {
        /// <summary>
        /// Each reply code is its request code plus 100, for example 020 and 120, and Unknown uses
        /// 000. The underlying integers follow declaration order, so reordering members changes
        /// their numeric values.
        /// </summary>
        [Description("020")]
        ShipRequest,
        [Description("120")]
        ShipReply,
        [Description("004")]
        TrackingNumberRequest,
        [Description("104")]
        TrackingNumberReply,
        [Description("007")]
        CloseRequest,
        [Description("107")]
        CloseReply,
        /// <summary>
        /// The attribute still applies to DeleteRequest despite the blank line after it.
        /// </summary>
        [Description("023")]

        DeleteRequest,
        [Description("123")]
        DeleteReply,
        [Description("024")]
        ShipmentQueryRequest,
        [Description("124")]
        ShipmentQueryReply,
        [Description("025")]
        RateAvailableServicesRequest,
        [Description("125")]
        RateAvailableServicesReply,
        [Description("050")]
        ServiceTypeRequests,
        [Description("150")]
        ServiceTypeReply,
        [Description("095")]
        LabelReprintRequest,
        [Description("195")]
        LabelReprintReply,
        [Description("057")]
        DemandDownloadRequest,
        [Description("157")]
        DemandDownloadReply,
        [Description("070")]
        MeterConfigureRequest,
        [Description("170")]
        MeterConfigureReply,
        [Description("000")]
        Unknown
    }
}
