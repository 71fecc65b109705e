/*
 * Saves, searches, retrieves and deletes shipments in the hold file through an IHoldFileProvider,
 * which each method resolves afresh from the Unity container. Most methods also resolve the
 * current IUser and scope the work to that user's ID and parent group ID only when the user is
 * authenticated. Otherwise those values stay null or empty and reach the provider as such.
 * Provider failures are rethrown with a fixed message prefix. RetrieveAndDelete is built on
 * Retrieve, so it fails in the same cases.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Shipping.Integration
{
    public class HoldFile
    {

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;

        public HoldFile(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
        }

        /// <summary>
        /// Stamps the shipment with the authenticated user's ID, name and parent group ID, then
        /// inserts it. With no authenticated user, Insert gets whatever UserID and GroupID the
        /// shipment already carries.
        /// </summary>
        public void Save(Shipment s)
        {
            string errors = "";

            IHoldFileProvider provider = _Container.Resolve<IHoldFileProvider>();

            IUser user = _Container.Resolve<IUser>();

            if (user != null)
            {
                if (user.IsAuthenticated == true)
                {
                    s.UserID = user.UserId;
                    s.UserName = user.UserName;
                    // GroupID keeps its earlier value when the user has no parent group.
                    if(user.ParentGroup != null)
                    s.GroupID = user.ParentGroup.GroupId;
                }
            }

            try
            {
                DatabaseStatus status = provider.Insert(s, s.UserID, s.GroupID);

                // Only the message is recorded here. The throw happens after the try, so the catch
                // below does not wrap it a second time. A failed status with an empty message
                // raises nothing.
                if (status.Status == false)
                    errors = status.Message;
            }
            catch (Exception ex)
            {
                // Keeps the provider's exception as the inner exception.
                throw new Exception("Error saving shipment to hold file: " + ex.Message,ex);
            }

            if (errors.Length > 0)
            {
                throw new Exception("Error saving shipment to hold file: " + errors);
            }
        }

        /// <summary>
        /// Deletes the current user's entries, with matchAnyGroups true; with no authenticated user
        /// both IDs go to the provider as null.
        /// </summary>
        public void PurgeHoldFile()
        {
            IHoldFileProvider provider = _Container.Resolve<IHoldFileProvider>();

            IUser user = _Container.Resolve<IUser>();

            int? userID = null;
            List<int> groupIDs = new List<int>();
            int? parentGroupID = null;
            bool matchAnyGroups = true;

            if (user != null)
            {
                if (user.IsAuthenticated == true)
                {
                    userID = user.UserId;
                    if (user.ParentGroup != null && user.ParentGroup.GroupId.HasValue)
                    {
                        parentGroupID = user.ParentGroup.GroupId;
                    }
                }
            }

            provider.Delete(userID, parentGroupID, matchAnyGroups);
        }

        /// <summary>
        /// Deletes by database ID directly, with no user scoping and no exception wrapping.
        /// </summary>
        public void DeleteItem(int id)
        {
            IHoldFileProvider provider = _Container.Resolve<IHoldFileProvider>();

            provider.Delete(id);
        }

        /// <summary>
        /// Runs a user-scoped search and deletes each hit that has a database ID; hits without one
        /// are skipped silently.
        /// </summary>
        public void DeleteItem(List<ShipmentSearchCriteria> searchParameters)
        {
            IHoldFileProvider provider = _Container.Resolve<IHoldFileProvider>();

            IUser user = _Container.Resolve<IUser>();

            int? userID = null;
            List<int> groupIDs = new List<int>();
            bool matchAnyGroups = true;

            if (user != null)
            {
                if (user.IsAuthenticated == true)
                {
                    userID = user.UserId;
                    if (user.ParentGroup != null && user.ParentGroup.GroupId.HasValue)
                    {
                        groupIDs.Add(user.ParentGroup.GroupId.Value);
                    }
                }
            }

            try
            {
                List<HoldFileShipment> results = provider.Get(searchParameters, userID, groupIDs, matchAnyGroups);

                // The catch below rewraps this, so the caller sees "Error deleting shipment to
                // hold file: Unable to find the hold file item".
                if (results.Count == 0)
                    throw new Exception("Unable to find the hold file item");

                foreach (HoldFileShipment hfs in results)
                {
                    if (hfs.DatabaseID.HasValue)
                    {
                        provider.Delete(hfs.DatabaseID.Value);
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Error deleting shipment to hold file: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Searches like DeleteItem, then loads each hit's full record by database ID and copies
        /// its Shipment onto the search result. Hits without an ID are dropped, so the list can be
        /// shorter than the search results.
        /// </summary>
        public List<HoldFileShipment> Retrieve(List<ShipmentSearchCriteria> searchParameters)
        {
            List<HoldFileShipment> list = new List<HoldFileShipment>();
            IHoldFileProvider provider = _Container.Resolve<IHoldFileProvider>();

            IUser user = _Container.Resolve<IUser>();

            int? userID = null;
            List<int> groupIDs = new List<int>();
            bool matchAnyGroups = true;

            if (user != null)
            {
                if (user.IsAuthenticated == true)
                {
                    userID = user.UserId;
                    if (user.ParentGroup != null && user.ParentGroup.GroupId.HasValue)
                    {
                        groupIDs.Add(user.ParentGroup.GroupId.Value);
                    }
                }
            }

            try
            {
                List<HoldFileShipment> results = provider.Get(searchParameters, userID, groupIDs, matchAnyGroups);

                if (results.Count == 0)
                    throw new Exception("Unable to find the hold file item");

                foreach (HoldFileShipment hfs in results)
                {
                    if (hfs.DatabaseID.HasValue)
                    {
                        HoldFileShipment hfs_detail = provider.Get(hfs.DatabaseID.Value);
                        hfs.Shipment = hfs_detail.Shipment;

                        list.Add(hfs);
                    }
                }

                return list;
            }
            catch (Exception ex)
            {
                throw new Exception("Error finding shipment to hold file: " + ex.Message, ex);
            }

        }

        /// <summary>
        /// Deletes only after Retrieve has loaded every entry, so a Retrieve failure deletes
        /// nothing. Delete failures are not wrapped, and entries deleted before the failure stay
        /// deleted.
        /// </summary>
        public List<HoldFileShipment> RetrieveAndDelete(List<ShipmentSearchCriteria> searchParameters)
        {
            List<HoldFileShipment> list = new List<HoldFileShipment>();
            IHoldFileProvider provider = _Container.Resolve<IHoldFileProvider>();

            list = Retrieve(searchParameters);

            foreach (HoldFileShipment hfs in list)
                if (hfs.DatabaseID.HasValue)
                    provider.Delete(hfs.DatabaseID.Value);

            return list;
        } 


    }
}
