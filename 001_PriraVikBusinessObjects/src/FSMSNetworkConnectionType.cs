using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    public enum FSMSNetworkConnectionType
    {
        [Description("None")]
        None = 0,
        DoNotUse = 4,
        [Description("Intermittent")]
        Intermittent = 1,
        [Description("FSMS Network Polling")]
        FSMS_NETWORK_POLLING = 2,
        [Description("FSMS User Network Polling")]
        FSMS_USER_NETWORK_POLLING = 3
    }
}
