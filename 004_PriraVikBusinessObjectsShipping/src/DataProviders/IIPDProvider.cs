using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PriraVik.BusinessObjects.Shipping.DataProviders
{
    /// <seealso cref="PriraVik.BusinessObjects.Shipping.ShipmentStatus" />
    /// <seealso cref="PriraVik.BusinessObjects.Shipping.IPD" />
    public interface IIPDProvider
    {
        /// <summary>
        /// Deletes all entries in the IPD table
        /// </summary>
        void Delete();
        /// <summary>
        /// Deletes an entry in the IPD table
        /// </summary>
        void Delete(string trackingNumber);
        /// <summary>
        /// Retrieves all entries from the IPD table
        /// </summary>
        /// <returns></returns>
        List<IPD> Get();
        /// <summary>
        /// Retrieves one item based on the tracking number
        /// </summary>
        /// <returns></returns>
        IPD Get(string trackingNumber);
        /// <summary>
        /// Gets the specified item based on the IORCode
        /// </summary>
        /// <param name="IORCode"></param>
        /// <returns></returns>
        IPD GetIOR(string IORCode);
        /// <summary>
        /// Gets the latest ior.
        /// </summary>
        /// <returns>List&lt;IPD&gt;</returns>
        List<IPD> GetLatestIORs();
        /// <summary>
        /// Inserts an item into the IPD Table
        /// </summary>
        void Insert(IPD ipd);
        /// <summary>
        /// Updates an entry in the IPD table
        /// </summary>
        void Update(IPD ipd);
        /// <summary>
        /// Gets the date rarnge
        /// </summary>
        /// <param name="ShipDate1"></param>
        /// <param name="ShipDate2"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        List<IPD> Get(DateTime ShipDate1, DateTime ShipDate2, ShipmentStatus status = ShipmentStatus.Open);
    }
}
