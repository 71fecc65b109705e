/*
 * Contract for return tags: create, delete and check availability, using web service settings that
 * the caller assigns.
 */
using PriraVik.Client.Infrastructure.Settings;
namespace PriraVik.BusinessObjects.Shipping
{
    public interface IReturnTag
    {
        WSSettings WebServiceSettings { get; set; }
        
        ShipmentReply CreateTag(Shipment s);
        DeleteReply DeleteTag(DeleteShipment s);
        TagAvailablityReply Availability(TagAvailabilityRequest p);
    }
}
