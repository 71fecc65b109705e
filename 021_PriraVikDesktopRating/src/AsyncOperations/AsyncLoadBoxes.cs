using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Desktop.Rating.ViewModels;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PriraVik.Desktop.Rating.AsyncOperations
{
    /// <summary>
    /// Loads the saved boxes available to the current user
    /// </summary>
    public class AsyncLoadBoxes : IAsyncLoadBoxes
    {
        IUnityContainer _Container;
        List<Models.RatingPackageBoxItem> RatingPackageList;


        /// <summary>
        /// C'tor
        /// </summary>
        /// <param name="container"></param>
        public AsyncLoadBoxes(Unity.IUnityContainer container)
        {
            _Container = container;
        }

        /// <summary>
        /// Property exposing the newly loaded boxes
        /// </summary>
        public List<Models.RatingPackageBoxItem> _RatingPackageList
        {
            get { return RatingPackageList; }
            set { RatingPackageList = value; }
        }

        public async Task LoadBoxes()
        {
            // Makes sure callers get an empty list instead of null even when the load below fails.
            if (_RatingPackageList == null)
            {
                _RatingPackageList = new List<Models.RatingPackageBoxItem>();
            }

            List<Models.RatingPackageBoxItem> boxes = new List<Models.RatingPackageBoxItem>();
            try
            {
                // boxes apply to whole site
                bool global = true;
                // Null user id and empty groups mean only site-wide boxes are asked for when
                // nobody is signed in.
                int? UserId = null;
                List<int> groups = new List<int>();

                // if have an authenticated user, get their id for box ownership linking, and get any group ids they are in as well
                IUser user = _Container.Resolve<IUser>();
                if (user != null && user.IsAuthenticated)
                {
                    UserId = user.UserId;
                    foreach (var item in user.Groups)
                    {
                        // Groups without an id are skipped because the provider takes plain ints.
                        if (item.GroupId.HasValue)
                            groups.Add(item.GroupId.Value);
                    }
                }

                List<BoxItem> items = new List<BoxItem>();

                // perform the load on a separate thread
                await Task.Factory.StartNew(() =>
                    {
                        IBoxProvider boxProvider = _Container.Resolve<IBoxProvider>();
                        if (boxProvider != null)
                        {
                            // Keeps the empty list when no box provider is registered, so only the
                            // manual entry shows.
                            items = boxProvider.Get(UserId, groups, global);
                        }
                    });

                // The manual-dimensions choice is put at index 0 after sorting, so it always heads
                // the list whatever box IDs sort before it.
                var DfltBox = new Models.RatingPackageBoxItem()
                {
                    ID = "Enter Dims Manually",
                };

                // Sort list in alphabetical order
                items = items.OrderBy(k => k.ID).ToList();

                // move boxes filling datastructure
                foreach (BoxItem item in items)
                {
                    boxes.Add(new Models.RatingPackageBoxItem(item));
                }

                // add empty item
                boxes.Insert(0, DfltBox);

                // set the boxes property
                _RatingPackageList = boxes;
            }
            catch (Exception)
            {
            }
        }


    }
}
