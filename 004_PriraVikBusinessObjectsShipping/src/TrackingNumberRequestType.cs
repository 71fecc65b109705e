
/*
 * Lists fourteen tracking number request kinds, numbered 0 to 13 by declaration order, each tagged
 * with an FSMSEnumValue code string that differs from its integer value.
 */
namespace PriraVik.BusinessObjects.Shipping
{
    public enum TrackingNumberRequestType
    {
        [FSMSEnumValue("1")]
        Express_Domestic,
        [FSMSEnumValue("2")]
        Express_International,
        [FSMSEnumValue("3")]
        Express_International_LANNEVEL,
        [FSMSEnumValue("4")]
        Master_COD,
        [FSMSEnumValue("5")]
        LANNEVEL_COD,
        /// <summary>
        /// Code "6" is not used, so Express_Canada is 5 but "7", and further on SmartPost is 10 but
        /// "17"; casting a member to int never gives its code.
        /// </summary>
        [FSMSEnumValue("7")]
        Express_Canada,
        [FSMSEnumValue("8")]
        Express_PriorityAlert,
        [FSMSEnumValue("9")]
        Ground_OR_Home,
        [FSMSEnumValue("10")]
        TransBorderDistribution_Master,
        [FSMSEnumValue("11")]
        TransBorderDistribution_Child,
        [FSMSEnumValue("17")]
        SmartPost,
        [FSMSEnumValue("18")]
        SmartPost_SmallShipper,
        [FSMSEnumValue("20")]
        ElectronicTradeDocuments,
        [FSMSEnumValue("21")]
        ElectronicTradeDocuments_ThirdPartyConsignee
    }
}
