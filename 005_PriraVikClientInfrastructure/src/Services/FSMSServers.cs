using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using Unity;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// The FSMS servers the user may use, loaded by the shell at sign-in, and the one in use.
    /// </summary>
    public class FSMSServers : IFSMSServers
    {
        private readonly IUnityContainer _container;
        private List<FSMSServer> _servers = new List<FSMSServer>();

        public FSMSServers(IUnityContainer container)
        {
            _container = container;
        }

        public FSMSServer[] Servers { get { return _servers.ToArray(); } }

        /// <summary>
        /// The server marked DefaultServer becomes the default, else the first one.
        /// </summary>
        public void SetServers(List<FSMSServer> s)
        {
            _servers = s == null ? new List<FSMSServer>() : new List<FSMSServer>(s);
            DefaultServer = _servers.FirstOrDefault(k => k.DefaultServer) ?? _servers.FirstOrDefault();
        }

        public FSMSServer DefaultServer { get; set; }

        public void ClearServers()
        {
            _servers = new List<FSMSServer>();
            DefaultServer = null;
        }

        /// <summary>
        /// Connects the network share of the default server with its network credentials. Returns
        /// "" when connected, else the error.
        /// </summary>
        public string ActivateDefaultServersNetworkConnection()
        {
            if (DefaultServer == null) return "No default FSMS server is set.";
            try
            {
                var network = _container.Resolve<INetworkPaths>();
                string unc = network.UNCFromComputerName(DefaultServer.Address);
                FSMSNetwork n = DefaultServer.NetworkFolders;
                if (n != null && !string.IsNullOrEmpty(n.UserName))
                    network.ActivateUNC(n.UserName, n.UserPassword, false, unc);
                else
                    network.ConnectToNetwork(unc);
                return network.NetworkUNCAccessible(unc) ? "" : "The FSMS server share " + unc + " is not accessible.";
            }
            catch (System.Exception ex)
            {
                return "Unable to connect to the FSMS server " + DefaultServer.DisplayName + ": " + ex.Message;
            }
        }
    }
}
