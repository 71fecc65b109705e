/*
 * Names a SmartPost hub by numeric ID and name, both marked RequiredField; HubID starts at -1 and
 * DatabaseID starts null.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    public class SmartPostHub
    {
        [RequiredField()]
        [Description("Hub ID")]
        public int HubID { get; set; }

        [Description("Hub Name")]
        [RequiredField()]
        public string HubName { get; set; }

        public int? DatabaseID { get; set; }

        public SmartPostHub()
        {
            this.HubID = -1;
            this.HubName = "";
            this.DatabaseID = null;
        }
    }
}
