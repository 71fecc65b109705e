using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    public enum HazIdentificationType
    {
        [Description("None")]
        NONE = 0,
        [Description("UN")]
        UN = 1,
        [Description("NA")]
        NA = 2,
        [Description("NA (IRG)")]
        NAIRG = 3
    }
}
