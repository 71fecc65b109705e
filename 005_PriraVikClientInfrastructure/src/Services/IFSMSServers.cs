using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Registered servers. SetServers replaces the list, and ClearServers empties it.
    /// </summary>
    public interface IFSMSServers
    {
        /// <summary>
        /// Gets the servers.
        /// </summary>
        /// <value>The items.</value>
        FSMSServer[] Servers { get; }

        /// <summary>
        /// Sets the servers.
        /// </summary>
        /// <param name="s">The s.</param>
        void SetServers(List<FSMSServer> s);

        /// <summary>
        /// The server used when none is chosen.
        /// </summary>
        FSMSServer DefaultServer { get; set; }

        /// <summary>
        /// Clears the servers.
        /// </summary>
        void ClearServers();

        /// <summary>
        /// returns blank if the server was connected else the server name
        /// </summary>
        /// <returns></returns>
        string ActivateDefaultServersNetworkConnection();
    }
}
