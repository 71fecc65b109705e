using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Servers the user may use; LastReadDatabaseID is the database id of the saved server order
    /// ("FSMSDefaultList") the last read found, null when none.
    /// </summary>
    public interface IFSMSServerLists
    {
        /// <summary>
        /// Gets the allowed servers.
        /// </summary>
        /// <returns></returns>
        List<FSMSServer> GetAllowedServers();

        /// <summary>
        /// Gets the last read database ID.
        /// </summary>
        /// <value>The last read database ID.</value>
        int? LastReadDatabaseID { get; }
    }
}
