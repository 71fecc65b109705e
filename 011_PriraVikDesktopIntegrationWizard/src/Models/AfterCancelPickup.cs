/*
 * Data for the after-cancel pickup hook: the cancel request and cancel reply plus process time,
 * machine name and user name, each labelled through a Description attribute.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models
{
    public class AfterCancelPickup
    {
        [Description("Pickup")]
        public PriraVik.BusinessObjects.Pickup.CancelPickupRequest pickup { get; set; }
        [Description("Reply")]
        public PriraVik.BusinessObjects.Pickup.CancelPickupReply reply { get; set; }

        [Description("Process Time")]
        public DateTime ProcessTime { get; set; }
        [Description("Computer Name")]
        public string ComputerName { get; set; }
        [Description("User Name")]
        public string UserName { get; set; }

        /// <summary>
        /// Request and reply start null, so a reader has to handle them being unset; ProcessTime is
        /// local time at construction and UserName defaults to "Unknown".
        /// </summary>
        public AfterCancelPickup()
        {
            pickup = null;
            reply = null;
            ProcessTime = DateTime.Now;
            UserName = "Unknown";
            ComputerName = Environment.MachineName;
        }
    }
}
