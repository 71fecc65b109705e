using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Integration.Business;
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.GUI.Services
{
    /// <summary>
    /// Represents a service which get additional data.
    /// </summary>
    public interface IAdditionalDataService
    {
        /// <summary>
        /// Gets the additional data.
        /// </summary>
        /// <param name="fields">The fields.</param>
        /// <param name="IntegrationID">The integration identifier.</param>
        /// <returns><see cref="Status"/> depends on execution result.</returns>
        Status GetAdditionalData(ref List<AdditionalField> fields, string IntegrationID);
    }
}
