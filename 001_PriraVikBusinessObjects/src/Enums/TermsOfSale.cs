/*
 * Terms of sale, each display text led by the number that equals its value, 1 to 6, with NONE at 0
 * as the default; CIP_CIF and FCA_FOB each stand for two named terms sharing one value.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum TermsOfSale
    {
        [Description("None")]
        NONE = 0,
        [Description("1 - Free Carrier/Free On Board")]
        FCA_FOB = 1,
        [Description("2 - Carriage and insurance paid to/costs, insurance, and freight")]
        CIP_CIF = 2,
        [Description("3-  Carriage paid to/costs & freight")]
        CFR_CPT = 3,
        [Description("4 - Ex Works")]
        EXW = 4,
        [Description("5 - Delivered duty unpaid")]
        DDU = 5,
        [Description("6 - Delivered duty paid")]
        DDP = 6
    }
}
