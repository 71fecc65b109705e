/*
 * Declares an asynchronous store for shipments in which every operation returns its payload inside
 * a DatabaseMessage wrapper. Shipments are addressed by integer id, tracking number, consignment
 * number or manifest ID. Listings are scoped by an optional user, a list of groups and a flag for
 * global records. The raw DbConnection is exposed alongside the operations.
 */
using BusinessObjects.Properties;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;

namespace PELVAVIO.Shipping.BusinessObjects.DataProviders
{
    ///<summary>
    /// This interface is for shipments
    ///</summary>
    public interface ITNTShippingProvider
    {
        DbConnection Connection { get; }
        Task<DatabaseMessage<string>> DeleteAsync(int? User, int? Group, bool Global);
        Task<DatabaseMessage<string>> DeleteAsync(int id);
        Task<DatabaseMessage<List<string>>> GetConsignmentNumbers(string manifestID);
        Task<DatabaseMessage<bool>> ConsignmentNumberExists(string consignmentNumber);
        /// <summary>
        /// Filters by a ship-date start, a ship-date end and a ShipmentStatus, returning manifest
        /// IDs as strings.
        /// </summary>
        Task<DatabaseMessage<List<string>>> GetManifestIDs(DateTime shipDateStart,DateTime shipDateEnd, ShipmentStatus status);
        /// <summary>
        /// removeXML defaults to true; C# binds optional defaults at each call site, so changing it
        /// here affects callers only once they are recompiled.
        /// </summary>
        Task<DatabaseMessage<List<ShipmentWriteBackInformation>>> GetAsync(List<ShipmentSearchCriteria> criteria, int? User, List<int> Groups, bool returnGlobals, bool removeXML = true);
        Task<DatabaseMessage<List<ShipmentWriteBackInformation>>> GetAsync(int? User, List<int> Groups, bool returnGlobals);
        Task<DatabaseMessage<ShipmentWriteBackInformation>> GetAsync(int id);
        Task<DatabaseMessage<ShipmentWriteBackInformation>> GetAsync(string TrackingNumber);
        Task<DatabaseMessage<List<Shipment>>> GetConsolidateAsync(string senderID, Address receiver, DateTime shipDate, string service);
        /// <summary>
        /// noXML defaults to false here and on UpdateAsync, the opposite of removeXML's default on
        /// GetAsync.
        /// </summary>
        Task<DatabaseMessage<string>> InsertAsync(Shipment shipment, int? user, int? group, bool noXML = false);
        Task<DatabaseMessage<string>> UpdateAsync(int ID, Shipment shipment, bool noXML = false);
        Task<DatabaseMessage<string>> UpdateManifestID(List<string> consignmentNumbers, string manifestID);
        /// <summary>
        /// The three UpdateStatus overloads differ only in how shipments are picked: by consignment
        /// numbers, by integer ids, or by a single manifest ID.
        /// </summary>
        Task<DatabaseMessage<string>> UpdateStatus(List<string> consignmentNumbers, ShipmentStatus status);
        Task<DatabaseMessage<string>> UpdateStatus(List<int> ids, ShipmentStatus status);
        Task<DatabaseMessage<string>> UpdateStatus(string manifestID, ShipmentStatus status);
        Task<DatabaseMessage<string>> PurgeXML();
        Task<DatabaseMessage<string>> PurgeSourceAsync(int? user, int? group);
        Task<DatabaseMessage<string>> ImportAsync(object a, int? user, int? group);
    }
}
