/*
 * Declares asynchronous create, read, update and delete of shipments by integer id; insert and
 * update take a ShipmentType and return a Shipment.
 */
using System.Threading.Tasks;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.DataProviders
{
    public interface ITNTXMLShipmentProvider
    {
        Task<DatabaseMessage<Shipment>> GetAsync(int id);
        Task<DatabaseMessage<string>> DeleteAsync(int id);
        Task<DatabaseMessage<Shipment>> UpdateAsync(int id, ShipmentType type, Shipment shipment);
        Task<DatabaseMessage<Shipment>> InsertAsync(ShipmentType type, Shipment shipment);
    }
}
