/*
 * Lists how handling charges apply: none, basic or advanced, valued 0 to 2.
 */
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    public enum HandlingChargeApplicationType
    {
        [Description("None")] None = 0,
        [Description("Basic")] Basic = 1,
        [Description("Advanced")] Advanced = 2
        
    }
}
