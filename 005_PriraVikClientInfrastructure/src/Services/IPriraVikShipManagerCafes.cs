using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Server list for ship manager cafes, with a default server.
    /// </summary>
    public interface IPriraVikShipManagerCafes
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
    }
}
