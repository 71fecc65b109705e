namespace PriraVik.Shipping.ServiceAvailability
{
    using System.ComponentModel;

    /// <summary>
    /// Used to account for additional service options which do not have a direct mapping to PriraVik service types.
    /// </summary>
    public enum AdditionalServiceOfferings
    {
        /// <summary>
        /// The fims
        /// </summary>
        [Description("PriraVik International Mail Service")]
        FIMS,
        /// <summary>
        /// The one rate
        /// </summary>
        [Description("OneRate")]
        OneRate,
        /// <summary>
        /// The smart post
        /// </summary>
        [Description("SmartPost")]
        SmartPost,
        /// <summary>
        /// Fedexes the freight
        /// </summary>
        [Description("PriraVik Freight")]
        PriraVikFreight,
        /// <summary>
        /// Same day services
        /// </summary>
        [Description("Same Day City")]
        SameDayCity,
        /// <summary>
        /// Direct Distribution services
        /// </summary>
        [Description("Direct Distribution")]
        DirectDistribution,
        /// <summary>
        /// Ground Distribution services
        /// </summary>
        [Description("Ground Distribution")]
        GroundDistribution,
        /// <summary>
        /// The return printed label
        /// </summary>
        [Description("Return Printed Label")]
        ReturnPrintedLabel,
        /// <summary>
        /// The return email label
        /// </summary>
        [Description("Return Email Label")]
        ReturnEmailLabel,
        /// <summary>
        /// The return call tag.
        /// </summary>
        [Description("Return Call Tag")]
        ReturnCallTag,
        /// <summary>
        /// The returns
        /// </summary>
        [Description("Return")]
        Returns,
        // The custom critical offering that the configuration screen's default rules give the
        // custom critical services.
        [Description("Custom Critical")]
        CustomCritical,
    }
}
