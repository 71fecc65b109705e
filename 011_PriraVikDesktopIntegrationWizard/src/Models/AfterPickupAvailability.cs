/*
 * Serializable data for a pickup availability step: the availability request and reply plus
 * process time, machine name and user name, each labelled with a Description attribute.
 */
using System;
using System.ComponentModel;


namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models
{
   [Serializable()]
    public class AfterPickupAvailability
    {
        [Description("Pickup")]
        public PriraVik.BusinessObjects.Pickup.PickupAvailabilityRequest pickup { get; set; }
        [Description("Reply")]
        public PriraVik.BusinessObjects.Pickup.PickupAvailabilityReply reply { get; set; }

        [Description("Process Time")]
        public DateTime ProcessTime { get; set; }
        [Description("Computer Name")]
        public string ComputerName { get; set; }
        [Description("User Name")]
        public string UserName { get; set; }
        /// <summary>
        /// Request and reply begin as null; ProcessTime is the local time at construction and
        /// UserName starts empty until filled in.
        /// </summary>
        public AfterPickupAvailability()
        {
            pickup = null;
            reply = null;
            ProcessTime = DateTime.Now;
            ComputerName = Environment.MachineName;
            UserName = "";
        }
}
}
