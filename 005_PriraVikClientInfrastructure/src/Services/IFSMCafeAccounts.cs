using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Credentials for cafe meters; SetCredentials replaces the whole list, while Add appends a
    /// single entry.
    /// </summary>
    public interface IFSMCafeAccounts
    {
        /// <summary>
        /// Gets the credentials.
        /// </summary>
        /// <value>The credentials.</value>
        List<CafeMeter> Credentials { get; }

        /// <summary>
        /// Sets the credentials.
        /// </summary>
        /// <param name="c">The credentials.</param>
        void SetCredentials(List<CafeMeter> c);

        /// <summary>
        /// Adds the specified credentials.
        /// </summary>
        /// <param name="c">The credentials.</param>
        void Add(CafeMeter c);
    }
}
