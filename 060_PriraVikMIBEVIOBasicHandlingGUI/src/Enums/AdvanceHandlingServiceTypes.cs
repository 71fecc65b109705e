/*
 * Lists the service levels for the advanced handling option. No member has an explicit value, so
 * the numbers start at 0 and follow the order written.
 */
namespace PriraVik.MIBEVIO.BasicHandling.GUI.Enums
{
    /// <summary>
    /// Service Types
    /// </summary>
    public enum AdvanceHandlingServiceTypes
    {
        /// <summary>
        /// Being 0, FirstOvernight is also the value that an unassigned field of this type holds.
        /// </summary>
        FirstOvernight,
        PriorityOvernight,
        StandardOvernight,
        TwoDay,
        TwoDayAM,
        ExpressSaver,
        HomeDelivery,
        Ground,
        GroundMWT,
        SmartPost,
        InternationalFirst,
        InternationalPriority,
        InternationalEconomy,
        InternationalGround,
        EuroupeFirst,
        FirstOvernightFreight,
        OneDayFreight,
        TwoDayFreight,
        ThreeDayFreight,
        InternationalPriorityFreight,
        InternationalEconomyFreight,
        LTLPriority,
        LTLEconomy,
        FreightDirectBasic,
        FreightDirectBasicByAppt,
        FreightDirectStandard,
        /// <summary>
        /// This last member is 26, so adding members after it leaves every earlier number
        /// unchanged.
        /// </summary>
        FreightDirectPremium
    }
}
