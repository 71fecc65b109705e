/*
 * Defines a Prism event carrying a ChangeServicePayload: the chosen service, the One Rate and
 * Saturday Delivery flags, and an error text.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{
    public class ChangeServiceEvent : CompositePresentationEvent<ChangeServicePayload>
    { }

    public class ChangeServicePayload
    {
        public ServiceType ServiceType { get; set; }
        public bool OneRate { get; set; }
        public bool SaturdayDelivery { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Starts at NONE with both flags off and an empty message that is not null.
        /// </summary>
        public ChangeServicePayload()
        {
            this.ServiceType = ServiceType.NONE;
            this.OneRate = false;
            this.SaturdayDelivery = false;
            this.ErrorMessage = "";
        }
    }
}
