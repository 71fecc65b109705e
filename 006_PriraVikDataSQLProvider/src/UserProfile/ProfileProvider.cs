/*
 * Reads and writes user-profile rows through an Entity Framework context. The context uses a
 * connection whose provider and connection string are loaded once from the saved database
 * settings. Each query and write method opens its own short-lived context through the Connection
 * property, disposes it before returning, and turns stored rows into business Profile objects with
 * FormatItem. Profiles are scoped as global (no user and no group), per user or per group, and the
 * filtered Get merges these scopes into one list. Insert, Delete(int) and Update log through the
 * optional logger, publish a DatabaseUpdateEvent on the UI dispatcher when they succeed, and
 * rethrow failures wrapped.
 */
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Data.SQLProvider.Entities;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Windows;

namespace PriraVik.Data.SQLProvider.UserProfile
{
    public class ProfileProvider : IProfileProvider
    {
        string _connectionString;
        private string _provider;
        private ILogger _logger;
        private IEventAggregator _eventaggregator;
        /// <summary>
        /// Settings are read only here, so this instance does not see a change to the saved
        /// connection after construction. Logger and event aggregator may be null, which turns off
        /// logging and change events respectively.
        /// </summary>
        public ProfileProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            DatabaseConnection xx = new PriraVik.Client.Infrastructure.Settings.DatabaseConnection();
            xx.Load();
            _connectionString = xx.ConnectionString;
            _provider = xx.Provider;

            _eventaggregator = eventaggregator;
            _logger = logger;
        }

        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null)
                    return;
                DatabaseUpdatePayload dbp = new DatabaseUpdatePayload();
                dbp.Action = action;
                dbp.DatabaseName = "USER PROFILE";
                dbp.Item = item;

                // BeginInvoke queues the publish on the UI dispatcher, so subscribers run on the
                // UI thread after this method has returned. The catch covers only building and
                // queuing the payload, for example when Application.Current is null, and not
                // exceptions thrown later by subscribers.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(dbp);
                }));
            }
            catch (Exception xx)
            {

            }
        }

        public DbConnection Connection
        {
            get
            {
                // Each read returns a new, unopened connection, and each method hands it straight
                // to a context inside a using block.
                DbProviderFactory f = DbProviderFactories.GetFactory(_provider);
                DbConnection c = f.CreateConnection();
                c.ConnectionString = _connectionString;
                return c;
            }
        }

        private bool loggingEnabled
        {
            get
            {
                if (_logger == null)
                    return false;
                else
                    return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// Builds the list in up to three passes, each run only when requested: global rows (UserID
        /// and GroupID both null), the user's own rows (UserID equal, GroupID null) and group rows
        /// (UserID null, GroupID in groups). An ID already in the list is skipped. For example,
        /// returnGlobals true, user 5 and groups [2] return rows stored as (null,null), (5,null)
        /// and (null,2); a row stored as (5,2) matches no pass.
        /// </summary>
        public List<PriraVik.BusinessObjects.UserProfile.Profile> Get(int? user, List<int> groups, bool returnGlobals)
        {
            List<PriraVik.BusinessObjects.UserProfile.Profile> items = new List<PriraVik.BusinessObjects.UserProfile.Profile>();
            using (UserProfileEntities ac = new UserProfileEntities(Connection))
            {
                IQueryable<PriraVik.Data.SQLProvider.UserProfile.UserProfile> gp = null;
                IQueryable<PriraVik.Data.SQLProvider.UserProfile.UserProfile> up = null;
                IQueryable<PriraVik.Data.SQLProvider.UserProfile.UserProfile> gup = null;

                if (returnGlobals)
                {
                    gp = from prof in ac.UserProfiles
                         where prof.UserID == null && prof.GroupID == null
                         select prof;

                    // Each pass swallows its own exceptions. A failing pass adds nothing, or only
                    // the rows added before the failure, while the other passes still run, so the
                    // caller may get a partial list instead of an error.
                    try
                    {
                        if (gp != null)
                        {
                            foreach (var item in gp.ToList())
                            {
                                if (items.Count(k => k.DatabaseID == item.ID) < 1)
                                {
                                    items.Add(FormatItem(item));
                                }
                            }
                        }
                    }
                    catch (Exception xx)
                    {
                    }
                }

                // A null user, or a value of -1 or below, skips this pass; 0 and up are queried.
                if (user.HasValue && user.Value > -1)
                {
                    up = from prof in ac.UserProfiles
                         where prof.UserID == user.Value && prof.GroupID == null
                         select prof;

                    try
                    {
                        if (up != null)
                        {
                            foreach (var item in up.ToList())
                            {
                                if (items.Count(k => k.DatabaseID == item.ID) < 1)
                                {
                                    items.Add(FormatItem(item));
                                }
                            }
                        }
                    }
                    catch (Exception xx)
                    {
                    }
                }

                if (groups != null && groups.Count > 0)
                {
                    // Entity Framework turns groups.Contains into the SQL filter, so only rows
                    // whose GroupID is in the supplied list come back. Unlike the earlier passes,
                    // this query is enumerated directly rather than through ToList.
                    gup = from prof in ac.UserProfiles
                          where prof.UserID == null && prof.GroupID != null && groups.Contains((int)prof.GroupID)
                          select prof;
                    try
                    {
                        foreach (var item in gup)
                        {
                            if (items.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                items.Add(FormatItem(item));
                            }
                        }
                    }
                    catch (Exception xx)
                    {
                    }
                }

            }

            return items;
        }

        /// <summary>
        /// Returns the new row's ID. A name clash or any database error is held in exx and thrown
        /// only after the context is disposed, and in that case no event is published. Database
        /// errors are logged at high priority before being thrown; the name clash is thrown without
        /// a log entry.
        /// </summary>
        public int Insert(BusinessObjects.UserProfile.Profile p, int? userID, int? groupID)
        {
            Exception exx = null;
            int ID = -1;
            using (UserProfileEntities ac = new UserProfileEntities(Connection))
            {
                try
                {
                    // The check ignores case because both the incoming name and the stored names
                    // are upper-cased, so `Admin` clashes with `ADMIN` within the same user and
                    // group scope.
                    string upperCaseName = p.Name.ToUpper();
                    // Uniqueness is scoped by the same user and group IDs that the row below is
                    // stored with.
                    int? scopeUserID = (userID.HasValue && userID.Value > -1) ? userID : null;
                    int? scopeGroupID = (groupID.HasValue && groupID.Value > -1) ? groupID : null;
                    if (ac.UserProfiles.Count(k => k.Name.ToUpper() == upperCaseName && k.UserID == scopeUserID && k.GroupID == scopeGroupID) > 0)
                        exx = new Exception("A profile with the name `" + p.Name + "` already exists in the database for the selected user or group.");
                    else
                    {
                        PriraVik.Data.SQLProvider.UserProfile.UserProfile ent = new PriraVik.Data.SQLProvider.UserProfile.UserProfile();
                        // An ID of -1 or below leaves its column null, just as null does, so the
                        // row is stored as a global profile when neither ID is 0 or more.
                        if (groupID.HasValue && groupID.Value > -1)
                            ent.GroupID = groupID;
                        if (userID.HasValue && userID.Value > -1)
                            ent.UserID = userID;
                        ent.Name = p.Name.Trim();
                        var o = ac.UserProfiles.Add(ent);
                        ac.SaveChanges();
                        ID = ent.ID;

                        LogItem("Profile added to the database `" + ent.ID.ToString() + "` Added.");
                    }

                }
                catch (Exception xx)
                {
                    exx = new Exception("Error adding profile to database. " + xx.Message.ToString(), xx);
                    LogItem(exx.Message, priority: Priority.High, category: TraceEventType.Error, eventId: 2);
                }
            }

            if (exx != null)
                throw exx;

            // The event carries the caller's Profile object, not the saved entity, and this method
            // does not set its DatabaseID; the new ID reaches the caller only as the return value.
            FireDatabaseEvent(p, DatabaseAction.Insert);
            return ID;
        }

        /// <summary>
        /// Removes every row with the given ID and saves once. An ID that matches nothing removes
        /// nothing and is not an error, and the Delete event is still published, with an empty
        /// string as its item.
        /// </summary>
        public void Delete(int ID)
        {
            Exception exx = null;
            using (UserProfileEntities ac = new UserProfileEntities(Connection))
            {
                try
                {
                    var items = from ex in ac.UserProfiles
                                where ex.ID == ID
                                select ex;

                    foreach (var item in items)
                    {
                        ac.UserProfiles.Remove(item);
                        LogItem("Profile ID `" + ID.ToString() + "` deleted.");
                    }

                    ac.SaveChanges();
                }
                catch (Exception xx)
                {
                    exx = new Exception("Error deleting Example Item: " + xx.Message.ToString(), xx);
                    LogItem(exx.Message, priority: Priority.High, category: TraceEventType.Error, eventId: 2);
                }
            }

            if (exx != null)
                throw exx;

            FireDatabaseEvent("", DatabaseAction.Delete);


        }

        /// <summary>
        /// The defaults mark routine messages as low-priority information with event ID 1; the
        /// error paths in this class pass high priority, Error and event ID 2. Nothing is written
        /// when logging is off or no logger was given.
        /// </summary>
        private void LogItem(string message,
            Priority priority = Priority.Low,
            TraceEventType category = TraceEventType.Information,
            int eventId = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", priority, eventId, category);
            }
        }

        /// <summary>
        /// Collects all IDs in one context and disposes it, then deletes each row through
        /// Delete(int). Each row is therefore removed in its own context and save and raises its
        /// own event. A failing row is skipped silently, so the table can be left partly emptied
        /// without any error reaching the caller.
        /// </summary>
        public void Delete()
        {

            List<int> ids = new List<int>();
            using (UserProfileEntities ac = new UserProfileEntities(Connection))
            {
                var items = from up in ac.UserProfiles
                            select up.ID;

                ids = items.ToList();
            }

            foreach (var id in ids)
            {
                try
                {
                    Delete(id);
                }
                catch (Exception xx)
                { }
            }
        }

        /// <summary>
        /// Returns every stored profile of every scope, unfiltered, in the order the query yields
        /// them.
        /// </summary>
        public List<BusinessObjects.UserProfile.Profile> Get()
        {
            List<BusinessObjects.UserProfile.Profile> items = new List<BusinessObjects.UserProfile.Profile>();
            using (UserProfileEntities ac = new UserProfileEntities(Connection))
            {
                var qry = from p in ac.UserProfiles
                          select p;

                foreach (var item in qry)
                {
                    items.Add(FormatItem(item));
                }

            }


            return items;
        }

        /// <summary>
        /// Throws when the ID matches no row or more than one. Database errors are not caught here,
        /// so they reach the caller unwrapped.
        /// </summary>
        public PriraVik.BusinessObjects.UserProfile.Profile Get(int ID)
        {
            Exception exx = null;
            BusinessObjects.UserProfile.Profile item = null;
            using (UserProfileEntities ne = new UserProfileEntities(Connection))
            {
                var items = from ex in ne.UserProfiles
                            where ex.ID == ID
                            select ex;

                var lst = items.ToList();

                if (lst.Count == 1)
                {
                    item = FormatItem(lst[0]);
                }
                else
                {
                    exx = new Exception("A unique item was not returned from the database.");
                }
            }

            if (exx != null)
                throw exx;

            return item;
        }

        /// <summary>
        /// Finds the row by profile.DatabaseID and copies only Name, leaving the user and group
        /// scope as stored. Single throws when no row matches, and that error, like a save failure,
        /// is logged and rethrown wrapped. Unlike Insert, this method neither trims the name nor
        /// checks it against other names.
        /// </summary>
        public void Update(BusinessObjects.UserProfile.Profile profile)
        {
            Exception exx = null;
            using (UserProfileEntities c = new UserProfileEntities(Connection))
            {
                try
                {
                    var ret = (from an in c.UserProfiles
                               where an.ID == profile.DatabaseID
                               select an).Single();
                    ret.Name = profile.Name;


                    c.SaveChanges();

                    LogItem("Profile  `" + ret.ID.ToString() + "` Updated.");
                }
                catch (Exception xx)
                {
                    exx = new Exception("Error updating Profile: " + xx.Message, xx);
                    LogItem(exx.Message, priority: Priority.High, category: TraceEventType.Error, eventId: 2);
                }
            }

            if (exx != null)
                throw exx;

            FireDatabaseEvent("", DatabaseAction.Update);
        }

        /// <summary>
        /// Copies the ID, group, name and user of the entity into a new business Profile; a null
        /// entity yields null.
        /// </summary>
        private PriraVik.BusinessObjects.UserProfile.Profile FormatItem(PriraVik.Data.SQLProvider.UserProfile.UserProfile a)
        {
            if (a == null)
                return null;

            PriraVik.BusinessObjects.UserProfile.Profile item = new PriraVik.BusinessObjects.UserProfile.Profile();
            item.DatabaseID = a.ID;
            item.GroupID = a.GroupID;
            item.Name = a.Name;
            item.UserID = a.UserID;

            return item;

        }
    }
}
