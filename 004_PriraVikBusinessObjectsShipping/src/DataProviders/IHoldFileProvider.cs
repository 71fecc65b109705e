using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects.Shipping.Enums;

namespace PriraVik.BusinessObjects.Shipping.DataProviders
{
    /// <summary>
    /// This interface and supporting classes implement a basic provider patter to manage
    /// all data transactions for this section of the application
    /// The process is as follows:
    /// Create the Interface called IinterfaceName
    /// Create a concrete class called Type-Specific Class Provider that inherits from the interface
    /// Create a Partial class to implement a default factory.
    /// Implement the functions
    /// </summary>
    /// <seealso cref="PriraVik.BusinessObjects.Shipping.HoldFileShipment" />
    /// <seealso cref="PriraVik.BusinessObjects.Shipping.ShipmentSearchCriteria" />
    /// <seealso cref="PriraVik.BusinessObjects.Shipping.Enums.HoldFileStatus" />
    public interface IHoldFileProvider
    {
        /// <summary>
        /// Inserts the specified shipment.
        /// </summary>
        /// <param name="shipment">The shipment.</param>
        /// <param name="user">The user.</param>
        /// <param name="group">The group.</param>
        /// <returns></returns>
        DatabaseStatus Insert(Shipment shipment, int? user, int? group);
        /// <summary>
        /// Deletes the specified user.
        /// </summary>
        /// <param name="User">The user.</param>
        /// <param name="Group">The group.</param>
        /// <param name="Global">if set to <c>true</c> [global].</param>
        void Delete(int? User, int? Group, bool Global);
        /// <summary>
        /// Deletes the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        void Delete(int id);
        /// <summary>
        /// Gets the specified user.
        /// </summary>
        /// <param name="User">The user.</param>
        /// <param name="Groups">The groups.</param>
        /// <param name="returnGlobals">if set to <c>true</c> [return globals].</param>
        /// <returns></returns>
        List<HoldFileShipment> Get(int? User, List<int> Groups, bool returnGlobals);
        /// <summary>
        /// Gets the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        HoldFileShipment Get(int id);
        /// <summary>
        /// Gets the specified criteria.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <param name="User">The user.</param>
        /// <param name="Groups">The groups.</param>
        /// <param name="returnGlobals">if set to <c>true</c> [return globals].</param>
        /// <returns></returns>
        List<HoldFileShipment> Get(List<ShipmentSearchCriteria> criteria, int? User, List<int> Groups, bool returnGlobals);
        /// <summary>
        /// Updates the status.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="statusHoldItem">The status hold item.</param>
        /// <param name="comment">The comment.</param>
        /// <returns></returns>
        DatabaseStatus UpdateStatus(int id, HoldFileStatus statusHoldItem, string comment);
    }
}
