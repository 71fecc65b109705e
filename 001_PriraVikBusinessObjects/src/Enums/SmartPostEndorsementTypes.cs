/*
 * Endorsement choices for SmartPost items, valued 0 to 5 without gaps, each with display text;
 * NONE at 0 is the default and displays as "None".
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum SmartPostEndorsementTypes
    {
        [Description("None")]
        NONE = 0,
        [Description("Carrier Leave If No Response")]
        CarrierLeaveIfNoResponse = 1,
        [Description("Address Service Requested")]
        AddressServiceRequested = 2,
        [Description("Forwarding Service Requested")]
        ForwardingServiceRequested = 3,
        [Description("Return Service Requested")]
        ReturnServiceRequested = 4,
        [Description("Change Service Requested")]
        ChangeServiceRequested = 5
    }
}
