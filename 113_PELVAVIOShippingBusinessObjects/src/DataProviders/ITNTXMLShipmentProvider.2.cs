/*
 * Declares asynchronous storage of whole Shipment objects keyed by integer id, with
 * DatabaseMessage results; insert and update also take a ShipmentType, while get and delete need
 * only the id.
 */
using BusinessObjects;
using BusinessObjects.Properties;
using System.Data.Common;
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
