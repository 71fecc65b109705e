/*
 * Lists how scan data is obtained, with NONE as the unset Select choice.
 */
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    public enum ReadType
    {
        [Description("Select")] NONE = 0,
        [Description("Select File")] READ_FILE = 5,
        [Description("Read Device")] POLL_Device = 10
    }
}
