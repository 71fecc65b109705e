/*
 * A two-way choice, All (0) or None (1), each with a matching Description.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum EstimatedDutiesAndTaxesType
    {
        [Description("All")]
        All,
        [Description("None")]
        None
    }
}
