using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Xml.Serialization;

namespace PriraVik.BusinessObjects.Shipping.DataProviders
{
    /// <summary>
    /// interface for shipment providers
    /// </summary>
    public interface IShipmentProvider
    {
        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <value>The connection.</value>
        DbConnection Connection { get; }

        /// <summary>
        /// Deletes the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        void Delete(int id);
        /// <summary>
        /// Gets the open.
        /// </summary>
        /// <param name="openShipID">The open ship identifier.</param>
        /// <returns></returns>
        List<ShipmentWriteBackInformation> GetOpen(string openShipID);
        /// <summary>
        /// Deletes the specified tracking number.
        /// </summary>
        /// <param name="trackingNumber">The tracking number.</param>
        /// <returns></returns>
        DatabaseStatus Delete(string trackingNumber);
        /// <summary>
        /// Deletes the open ship identifier.
        /// </summary>
        /// <param name="openShipID">The open ship identifier.</param>
        /// <returns></returns>
        DatabaseStatus DeleteOpenShipID(string openShipID);
        /// <summary>
        /// Deletes the specified user.
        /// </summary>
        /// <param name="User">The user.</param>
        /// <param name="Group">The group.</param>
        /// <param name="Global">if set to <c>true</c> [global].</param>
        void Delete(int? User, int? Group, bool Global);
        /// <summary>
        /// Gets the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        ShipmentWriteBackInformation Get(int id);
        /// <summary>
        /// Gets the specified criteria.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <returns></returns>
        List<ShipmentWriteBackInformation> Get(List<ShipmentSearchCriteria> criteria);
        /// <summary>
        /// Gets the specified user.
        /// </summary>
        /// <param name="User">The user.</param>
        /// <param name="Groups">The groups.</param>
        /// <param name="returnGlobals">if set to <c>true</c> [return globals].</param>
        /// <returns></returns>
        List<ShipmentWriteBackInformation> Get(int? User, List<int> Groups, bool returnGlobals);
        /// <summary>
        /// Gets the specified criteria.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <param name="User">The user.</param>
        /// <param name="Groups">The groups.</param>
        /// <param name="returnGlobals">if set to <c>true</c> [return globals].</param>
        /// <returns></returns>
        List<ShipmentWriteBackInformation> Get(List<ShipmentSearchCriteria> criteria, int? User, List<int> Groups, bool returnGlobals);
        /// <summary>
        /// Inserts the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="user">The user.</param>
        /// <param name="group">The group.</param>
        /// <returns></returns>
        DatabaseStatus Insert(ShipmentWriteBackInformation item, int? user, int? group);
        /// <summary>
        /// Updates the specified tracking number.
        /// </summary>
        /// <param name="TrackingNumber">The tracking number.</param>
        /// <param name="newStatus">The new status.</param>
        /// <param name="codTrackingNumber">The cod tracking number.</param>
        /// <returns></returns>
        DatabaseStatus Update(string TrackingNumber, ShipmentStatus newStatus, string codTrackingNumber);

        /// <summary>
        /// Updates the specified open ship identifier.
        /// </summary>
        /// <param name="OpenShipID">The open ship identifier.</param>
        /// <param name="newStatus">The new status.</param>
        /// <param name="shipmentDate">The shipment date.</param>
        /// <returns></returns>
        DatabaseStatus Update(string OpenShipID, ShipmentStatus newStatus, DateTime shipmentDate);
        /// <summary>
        /// Updates the shipment status.
        /// </summary>
        /// <param name="OpenShipmentID">The open shipment identifier.</param>
        /// <param name="newStatus">The new status.</param>
        /// <param name="shipDate">The ship date.</param>
        /// <param name="codTrackingNumber">The cod tracking number.</param>
        /// <returns></returns>
        DatabaseStatus UpdateShipmentStatus(string OpenShipmentID, ShipmentStatus newStatus, DateTime? shipDate, string codTrackingNumber);
        /// <summary>
        /// Gets the specified tracking number.
        /// </summary>
        /// <param name="TrackingNumber">The tracking number.</param>
        /// <returns></returns>
        ShipmentWriteBackInformation Get(string TrackingNumber);
        /// <summary>
        /// Updates the by master.
        /// </summary>
        /// <param name="masterTrackingNumber">The master tracking number.</param>
        /// <param name="newStatus">The new status.</param>
        /// <returns></returns>
        DatabaseStatus UpdateByMaster(string masterTrackingNumber, ShipmentStatus newStatus);
    }
}
