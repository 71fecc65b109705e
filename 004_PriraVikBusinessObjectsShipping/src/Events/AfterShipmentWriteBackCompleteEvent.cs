using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{
    /// <summary>
    /// Event is fired when the write-back process is completed. 
    /// </summary>
    public class AfterShipmentWriteBackCompleteEvent : CompositePresentationEvent<string>
    {
    }
}
