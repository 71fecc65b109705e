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
    /// everyone may use, in the order last saved for them.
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
            // The order saved by the FSMS Servers popup (its "FSMSDefaultList" file, the user's
            // before a group's before the global one) puts the allowed servers in that order.
            LastReadDatabaseID = null;
            try
            {
                ISettingsFileStore store = _container.Resolve<ISettingsFileStore>();
                SettingFile file = store.GetFiles(new GetSavedSettingsFiles { SettingType = typeof(List<FSMSServer>).ToString(), SettingSubType = "", UserID = user == null ? null : user.UserId, Groups = groups, SearchGlobal = true })
                    .Where(k => k.Name == "FSMSDefaultList").OrderBy(k => k.UserLevel).FirstOrDefault();
                if (file == null) return servers;
                LastReadDatabaseID = file.DatabaseID;
                List<int?> order = store.Get<List<FSMSServer>>(file).Select(k => k.DatabaseID).ToList();
                servers = servers.OrderBy(k => order.Contains(k.DatabaseID) ? order.IndexOf(k.DatabaseID) : order.Count).ToList();
            }
            catch (System.Exception)
            {
                // Without a readable saved order the database's order stands.
            }
            return servers;
        }
    }
}
