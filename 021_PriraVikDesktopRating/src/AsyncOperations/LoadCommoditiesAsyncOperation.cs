/*
 * Loads the commodities visible to the current user. LoadCommodities collects the authenticated
 * user's ID and group IDs on the calling thread. It then queries the commodity provider on a
 * background task and stores the results, ordered by ID, in Commodities.
 */
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PriraVik.Desktop.Rating.AsyncOperations
{
    public class LoadCommoditiesAsyncOperation : ILoadCommoditiesAsyncOperation
    {
        private IUnityContainer container;
        readonly IUser user;
        private List<BusinessObjects.Commodity> commodities;
        public LoadCommoditiesAsyncOperation(IUnityContainer container)
        {
            this.container = container;
            user = container.Resolve<IUser>();
        }
        public List<BusinessObjects.Commodity> Commodities
        {
            get { return commodities; }
            set { commodities = value; }
        }
        public async Task LoadCommodities()
        {
            // Commodities is reset to an empty list before the query, so readers see an empty list
            // while loading.
            Commodities = new List<BusinessObjects.Commodity>();
            int? UserId = null;
            List<int> groups = new List<int>();
            // If the user is absent or not authenticated, UserId stays null and the group list
            // stays empty; groups without an ID are skipped.
            if (user != null)
            {
                if (user.IsAuthenticated)
                {
                    UserId = user.UserId;
                    foreach (Group group in user.Groups)
                    {
                        if (group.GroupId.HasValue)
                        {
                            groups.Add(group.GroupId.Value);
                        }
                    }
                }
            }
            List<BusinessObjects.Commodity> results = new List<BusinessObjects.Commodity>();
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    ICommodityProvider db = container.Resolve<ICommodityProvider>();
                    if (db != null)
                    {
                        results = db.Get(UserId, groups, true).OrderBy(k => k.ID).ToList();
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
            });
            commodities = results;
        }
    }
}
