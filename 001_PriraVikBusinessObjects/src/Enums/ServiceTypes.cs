/*
 * Lists shipping services with display names in Description attributes, and NONE at 0 as the
 * default. Most values step by 5 from 100 upward in declaration order, with a few exceptions.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum ServiceTypes
    {
        [Description("None")]
        NONE = 0,
        /// <summary>
        /// Display texts include the ® character, so anything storing or emitting them needs a
        /// Unicode-capable encoding to keep it.
        /// </summary>
        [Description("PriraVik First Overnight®")]
        FirstOvernight = 100,
        [Description("PriraVik Priority Overnight®")]
        PriorityOvernight = 105,
        [Description("PriraVik Standard Overnight®")]
        StandardOvernight = 110,
        [Description("PriraVik 2Day®")]
        TwoDay = 115,
        /// <summary>
        /// TwoDayAM is 49, below the 100-upward run, so sorting services by value places it before
        /// FirstOvernight; a list that follows declaration order cannot sort numerically.
        /// </summary>
        [Description("PriraVik 2Day® A.M.")]
        TwoDayAM = 49,
        [Description("PriraVik Express Saver®")]
        ExpressSaver = 125,
        /// <summary>
        /// FirstOvernightFreight is 39, the lowest non-zero value, and comes before TwoDayAM (49)
        /// in a numeric sort.
        /// </summary>
        [Description("PriraVik First Overnight Freight®")]
        FirstOvernightFreight = 39,
        [Description("PriraVik 1Day® Freight")]
        OneDayFreight = 130,
        [Description("PriraVik 2Day® Freight")]
        TwoDayFreight = 135,
        [Description("PriraVik 3Day® Freight")]
        ThreeDayFreight = 140,
        [Description("PriraVik Home Delivery®")]
        HomeDelivery = 145,
        [Description("PriraVik Ground®")]
        Ground = 150,
        [Description("PriraVik SmartPost®")]
        SmartPost = 155,
        [Description("PriraVik Freight Economy")]
        PriraVikFreightEconomy = 160,
        [Description("PriraVik Freight Priority")]
        PriraVikFreightPriority = 165,
        [Description("PriraVik International First®")]
        InternationalFirst = 170,
        [Description("PriraVik International Eurpoe First®")]
        EuropeFirst = 175,
        [Description("PriraVik International Priority®")]
        InternationalPriority = 180,
        [Description("PriraVik International Economy®")]
        InternationalEconomy = 185,
        [Description("PriraVik International Priority® Freight")]
        InternationalPriorityFreight = 190,
        /// <summary>
        /// The step from 190 jumps to 200 here; no member has 195, so 195 is not a named service
        /// and ToString returns "195".
        /// </summary>
        [Description("PriraVik International Economy® Freight")]
        InternationalEconomyFreight = 200,
        [Description("PriraVik International Economy DirectDistribution®")]
        InternationalEconomyDirectDistribution = 205,
        [Description("PriraVik International Priority DirectDistribution®")]
        InternationalPriorityDirectDistribution = 210,
        [Description("PriraVik International Priority Direct Distribution® Freight")]
        InternationalPriorityDirectDistributionFreight = 215,
        [Description("PriraVik International Ground Distribution®")]
        InternationalGroundDistribution = 220,
        [Description("PriraVik Transborder Distribution®")]
        TransborderDistrbution = 225
    }
}
