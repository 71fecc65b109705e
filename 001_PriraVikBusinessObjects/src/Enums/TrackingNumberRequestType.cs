/*
 * Kinds of tracking number request, numbered implicitly 0 to 13 in declaration order with no
 * explicit values, so inserting a member before the end shifts every later value.
 */
namespace PriraVik.BusinessObjects.Enums
{
    public enum TrackingNumberRequestType
    {
        Express_Domestic,
        Express_International,
        Express_International_LANNEVEL,
        Master_COD,
        LANNEVEL_COD,
        Express_Canada,
        Express_PriorityAlert,
        Ground_OR_Home,
        TransBorderDistribution_Master,
        TransBorderDistribution_Child,
        SmartPost,
        SmartPost_SmallShipper,
        ElectronicTradeDocuments,
        ElectronicTradeDocuments_ThirdPartyConsignee
    }
}
