using System;
using System.Xml.Serialization;

namespace PriraVik.BusinessObjects.Shipping.DataProviders
{
    /// <summary>
    /// Shipments are keyed here by their tracking number. Every write returns a DatabaseStatus.
    /// </summary>
    public interface IOpenShippingProvider
    {
        /// <summary>
        /// Deletes the open shipment.
        /// </summary>
        /// <param name="openShipment">The open shipment.</param>
        /// <param name="shipDate">The ship date.</param>
        /// <returns></returns>
        DatabaseStatus DeleteOpenShipment(string openShipment, DateTime? shipDate = null);
        /// <summary>
        /// Deletes the specified tracking number.
        /// </summary>
        /// <param name="trackingNumber">The tracking number.</param>
        /// <returns></returns>
        DatabaseStatus Delete(string trackingNumber);
        /// <summary>
        /// Inserts the specified tracking number.
        /// </summary>
        /// <param name="TrackingNumber">The tracking number.</param>
        /// <param name="OpenShipmentID">The open shipment identifier.</param>
        /// <param name="shipment">The shipment.</param>
        /// <returns></returns>
        DatabaseStatus Insert(string TrackingNumber, string OpenShipmentID, Shipment shipment);
        /// <summary>
        /// Gets the specified tracking number.
        /// </summary>
        /// <param name="trackingNumber">The tracking number.</param>
        /// <returns></returns>
        Shipment Get(string trackingNumber);
    }
}
