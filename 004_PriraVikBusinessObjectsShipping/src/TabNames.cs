/*
 * Lists thirteen values, 0 for Input through 12 for BatchFailure, numbered by declaration order,
 * each with a Description that spells multiword names with spaces.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum TabNames
    {
        [Description("Input")]
        Input,
        [Description("Ship")]
        Ship,
        [Description("Commodities")]
        Commodities,
        [Description("Document")]
        Document,
        [Description("Customs")]
        Customs,
        [Description("LTL")]
        LTL,
        [Description("Returns")]
        Returns,
        [Description("Shipping List")]
        ShippingList,
        [Description("Shipping List Processed")]
        ShippingListProcessed,
        [Description("Shipping List Hold")]
        ShippingListHold,
        [Description("Batch")]
        Batch,
        /// <summary>
        /// The Description is plural, "Batch Successes", while the member name is singular.
        /// </summary>
        [Description("Batch Successes")]
        BatchSuccess,
        [Description("Batch Failures")]
        BatchFailure
    }
}
