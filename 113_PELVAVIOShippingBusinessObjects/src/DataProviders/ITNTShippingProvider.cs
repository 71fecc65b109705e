/*
 * Declares the shipment store's operations; every method returns a Task wrapping its result in
 * DatabaseMessage<T>. Shipments are read as ShipmentWriteBackInformation or Shipment and found by
 * id, tracking number, manifest ID, consignment number or search criteria. List reads filter by an
 * optional user, a group list and whether global records are included. Manifest ID and status are
 * updated in bulk, keyed by consignment numbers, ids or a manifest ID.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.DataProviders
{
    public interface ITNTShippingProvider
    {
        /// <summary>
        /// The underlying DbConnection is exposed beside the task-based methods.
        /// </summary>
        DbConnection Connection { get; }
        Task<DatabaseMessage<string>> DeleteAsync(int? User, int? Group, bool Global);
        Task<DatabaseMessage<string>> DeleteAsync(int id);
        Task<DatabaseMessage<List<string>>> GetConsignmentNumbers(string manifestID);
        Task<DatabaseMessage<bool>> ConsignmentNumberExists(string consignmentNumber);
        Task<DatabaseMessage<List<string>>> GetManifestIDs(DateTime shipDateStart, DateTime shipDateEnd,
            ShipmentStatus status);
        /// <summary>
        /// removeXML defaults to true, so a caller that omits it passes true.
        /// </summary>
        Task<DatabaseMessage<List<ShipmentWriteBackInformation>>> GetAsync(List<ShipmentSearchCriteria> criteria,
            int? User, List<int> Groups, bool returnGlobals, bool removeXML = true);
        Task<DatabaseMessage<List<ShipmentWriteBackInformation>>> GetAsync(int? User, List<int> Groups,
            bool returnGlobals);
        Task<DatabaseMessage<ShipmentWriteBackInformation>> GetAsync(int id);
        Task<DatabaseMessage<ShipmentWriteBackInformation>> GetAsync(string TrackingNumber);
        Task<DatabaseMessage<List<Shipment>>> GetConsolidateAsync(string senderID,Address receiver,DateTime shipDate,string service);
        /// <summary>
        /// noXML defaults to false here and in UpdateAsync, so XML handling stays on unless a
        /// caller opts out.
        /// </summary>
        Task<DatabaseMessage<string>> InsertAsync(Shipment shipment, int? user, int? group, bool noXML = false);
        Task<DatabaseMessage<string>> UpdateAsync(int ID, Shipment shipment, bool noXML = false);
        /// <summary>
        /// The bulk updates take lists, so one call covers many shipments.
        /// </summary>
        Task<DatabaseMessage<string>> UpdateManifestID(List<string> consignmentNumbers, string manifestID);
        Task<DatabaseMessage<string>> UpdateStatus(List<string> consignmentNumbers, ShipmentStatus status);
        Task<DatabaseMessage<string>> UpdateStatus(List<int> ids, ShipmentStatus status);
        Task<DatabaseMessage<string>> UpdateStatus(string manifestID, ShipmentStatus status);
        Task<DatabaseMessage<string>> PurgeXML();
        Task<DatabaseMessage<string>> ImportAsync(object a, int? user, int? group);
        Task<DatabaseMessage<string>> PurgeSourceAsync(int? user, int? group);
    }
}
