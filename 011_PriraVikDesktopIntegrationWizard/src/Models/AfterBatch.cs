/*
 * Data carried by an after-batch pickup hook: the pickup, the integration reply and when, where
 * and by whom the work ran, each property labelled with a readable Description attribute.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models
{
    public class AfterBatch
    {
        [Description("Pickup")]
        public PriraVik.BusinessObjects.Pickup.Models.Pickup pickup { get; set; }
        [Description("Reply")]
        public PriraVik.BusinessObjects.Pickup.Models.IntegrationReply reply { get; set; }

        [Description("Process Time")]
        public DateTime ProcessTime { get; set; }
        [Description("Computer Name")]
        public string ComputerName { get; set; }
        [Description("User Name")]
        public string UserName { get; set; }

        /// <summary>
        /// Pickup and reply start as null; ProcessTime is the local time when the object is built,
        /// not when the batch ran, and UserName stays "Unknown" until a caller sets it.
        /// </summary>
        public AfterBatch()
        {
            pickup = null;
            reply = null;
            ProcessTime = DateTime.Now;
            UserName = "Unknown";
            ComputerName = Environment.MachineName;
        }
    }
}
