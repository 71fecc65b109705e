using System;

namespace PriraVik.Desktop.BackupRestore.Models
{
    [Serializable()]
    public class SmartPostHubBackup
    {
        /// <summary>
        /// ID associated with the SmartPost hub
        /// </summary>
        public int HubID { get; set; }
        /// <summary>
        /// Name associated with the hub
        /// </summary>
        public string HubName { get; set; }

        /// <summary>
        /// HubID starts at 0 and HubName starts empty rather than null.
        /// </summary>
        public SmartPostHubBackup()
        {
            HubID = 0;
            HubName = "";
        }
    }

}
