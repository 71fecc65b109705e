/*
 * Lists freight-direct service levels from None at 0 to Premium at 4, each with a display
 * description.
 */
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    public enum FreightDirectType
    {
        [Description("None")] None = 0,
        [Description("Basic")] Basic = 1,
        [Description("Basic by Appointment")] BasicByAppt = 2,
        [Description("Standard")] Standard = 3,
        [Description("Premium")] Premium = 4

    }
}
