using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// The PriraVik Ship Manager software servers the shell loads at sign-in, and the default one.
    /// </summary>
    public class PriraVikShipManagerCafes : IPriraVikShipManagerCafes
    {
        private List<FSMSServer> _servers = new List<FSMSServer>();

        public FSMSServer[] Servers { get { return _servers.ToArray(); } }

        public void SetServers(List<FSMSServer> s)
        {
            _servers = s == null ? new List<FSMSServer>() : new List<FSMSServer>(s);
        }

        public FSMSServer DefaultServer { get; set; }
    }
}
