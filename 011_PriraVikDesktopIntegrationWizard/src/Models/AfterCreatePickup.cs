/*
 * Serializable data for the after-create pickup hook, a pickup and its integration reply plus
 * process time, machine and user; PickupsExport publishes this type as its export mapping's
 * DataType.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models
{
    [Serializable()]
    public class AfterCreatePickup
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
        /// Unlike the other pickup models here, pickup and reply start as new empty objects instead
        /// of null, so their properties can be read or set right away; UserName starts as an empty
        /// string, not "Unknown".
        /// </summary>
        public AfterCreatePickup()
        {
            pickup = new PriraVik.BusinessObjects.Pickup.Models.Pickup();
            reply = new PriraVik.BusinessObjects.Pickup.Models.IntegrationReply();
            ProcessTime = DateTime.Now;
            ComputerName = Environment.MachineName;
            UserName = "";
        }
    }
}
