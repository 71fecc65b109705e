using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Shipping.DataProviders
{
    /// <seealso cref="PriraVik.BusinessObjects.Shipping.PortMapping" />
    public interface IPortMappingProvider
    {
        /// <summary>
        /// Deletes this instance.
        /// </summary>
        void Delete();
        /// <summary>
        /// Deletes the specified identifier.
        /// </summary>
        /// <param name="ID">The identifier.</param>
        void Delete( int ID);
        /// <summary>
        /// Gets this instance.
        /// </summary>
        /// <returns></returns>
        List<PortMapping> Get();
        /// <summary>
        /// Gets the specified identifier.
        /// </summary>
        /// <param name="ID">The identifier.</param>
        /// <returns></returns>
        PortMapping Get(int ID);
        /// <summary>
        /// Inserts the specified your object.
        /// </summary>
        /// <param name="YourObject">Your object.</param>
        void Insert(PortMapping YourObject);
        /// <summary>
        /// Updates the specified item to update.
        /// </summary>
        /// <param name="itemToUpdate">The item to update.</param>
        void Update(PortMapping itemToUpdate);
        /// <summary>
        /// Gets the specified country code.
        /// </summary>
        /// <param name="CountryCode">The country code.</param>
        /// <param name="PostalCode">The postal code.</param>
        /// <returns></returns>
        List<PortMapping> Get(string CountryCode, string PostalCode);
        /// <summary>
        /// Gets the specified country code.
        /// </summary>
        /// <param name="CountryCode">The country code.</param>
        /// <returns></returns>
        List<PortMapping> Get(string CountryCode);
    }
}
