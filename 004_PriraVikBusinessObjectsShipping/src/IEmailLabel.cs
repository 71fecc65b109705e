/*
 * Contract for creating and deleting email labels, using web service settings that the caller
 * assigns.
 */
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.BusinessObjects.Shipping
{
    public interface IEmailLabel
    {
        WSSettings WebServiceSettings { get; set; }

        ShipmentReply CreateEmailLabel(Shipment s);
        DeleteReply DeleteEmailLabel(DeleteShipment s);
    }
}
