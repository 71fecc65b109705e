using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using Unity;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// The FSMS servers of the server database that the signed-in user, the user's groups or
    /// everyone may use.
    /// </summary>
    public class FSMSServerLists : IFSMSServerLists
    {
        private readonly IUnityContainer _container;

        public FSMSServerLists(IUnityContainer container)
        {
            _container = container;
        }

        public int? LastReadDatabaseID { get; private set; }

        public List<FSMSServer> GetAllowedServers()
        {
            IUser user = _container.Resolve<IUser>();
            List<int> groups = new List<int>();
            if (user != null && user.Groups != null)
                groups.AddRange(user.Groups.Where(k => k.GroupId.HasValue).Select(k => k.GroupId.Value));
            List<FSMSServer> servers = _container.Resolve<IFSMSServerProvider>().Get(user == null ? null : user.UserId, groups, true) ?? new List<FSMSServer>();
            if (servers.Count > 0) LastReadDatabaseID = servers[servers.Count - 1].DatabaseID;
            return servers;
        }
    }
}
