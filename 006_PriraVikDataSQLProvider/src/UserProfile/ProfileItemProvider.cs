/*
 * Reads and writes the key/value settings that make up a profile, turning UserProfileItem rows
 * into ProfileItem objects and back. Each method opens its own UserProfileEntities context over a
 * fresh connection from Connection and disposes it before returning. The two Convert overloads
 * translate between the Behaviours enum and the short code in the Behavior column: the string form
 * is used on each write, and FormatItem uses the enum form on each read. Insert, Delete and Update
 * wrap a failure, log it and throw it after the context closes, and GetProfile wraps one without
 * logging. DeleteProfile and DeleteProfileKey let errors pass through unwrapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using Unity;
using PriraVik;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Data.SQLProvider.Entities;
using PriraVik.BusinessObjects.UserProfile;
using System.Data.Common;

namespace PriraVik.Data.SQLProvider.UserProfile
{
    public class ProfileItemProvider : IProfileItemProvider
    {
        private string _connectionString;
        private string _provider;
        private ILogger _logger;

        public ProfileItemProvider(ILogger logger)
        {
            DatabaseConnection d = new DatabaseConnection();
            d.Load();
            _connectionString = d.ConnectionString;
            _provider = d.Provider;
            _logger = logger;
        }
        public DbConnection Connection
        {
            get
            {
                // Each read creates a new, unopened connection through the ADO.NET factory
                // registered under _provider, so no connection is shared between calls.
                DbProviderFactory factory = DbProviderFactories.GetFactory(_provider);
                DbConnection connection = factory.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        #region "Logging Methods"
        /// <summary>
        /// False when no logger was supplied, which keeps LogItem from touching a null _logger.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null) return false;
                return _logger.LoggingEnabled();
            }
        }
        #endregion

        /// <summary>
        /// Returns every item whose ProfileID matches; an unknown profile gives an empty list. A
        /// database error is wrapped and rethrown, but it is not logged, unlike the errors in the
        /// write methods.
        /// </summary>
        public List<ProfileItem> GetProfile(int profileID)
        {
            Exception ex = null;
            List<ProfileItem> ret = new List<ProfileItem>();
            using (var c = new UserProfileEntities(Connection))
            {
                try
                {
                    var query = from a in c.UserProfileItems where a.ProfileID == profileID select a;
                    foreach (var a in query)
                    {
                        ret.Add(FormatItem(a));
                    }
                }
                catch (Exception iex)
                {
                    ex = new Exception("Database error: " + iex.Message, iex);
                }
            }
            if (ex != null) throw ex;
            return ret;
        }

        /// <summary>
        /// Adds one item only when p.ProfileID has a value; otherwise nothing is written and no
        /// error is raised. The behaviour is stored as its code, so Confidential is saved as "C".
        /// </summary>
        public int Insert(ProfileItem p)
        {
            Exception ex = null;
            int ret = -1;
            using (var c = new UserProfileEntities(Connection))
            {
                try
                {
                    if (p.ProfileID.HasValue)
                    {
                        var newItem = new UserProfileItem();
                        newItem.Behavior = Convert(p.Behaviour);
                        newItem.KeyName = p.Key;
                        newItem.ProfileID = p.ProfileID.Value;
                        newItem.Value = p.Value.ToString();

                        c.UserProfileItems.Add(newItem);
                        c.SaveChanges();
                    }
                }
                catch (Exception iex)
                {
                    ex = new Exception("Error adding profile item to database. " + iex.Message.ToString(), iex);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ex != null) throw ex;
            return ret;
        }

        /// <summary>
        /// Removes the item with this row key, logging once for each removed row. An unknown key
        /// removes nothing and raises no error.
        /// </summary>
        public void Delete(int ID)
        {
            Exception ex = null;
            using (var c = new UserProfileEntities(Connection))
            {
                try
                {
                    foreach (var u in c.UserProfileItems.Where(i=> i.ID == ID))
                    {
                        c.UserProfileItems.Remove(u);
                        LogItem("Profile ID `" + ID.ToString() + "` deleted.", Priority.Low, TraceEventType.Information);
                    }
                    c.SaveChanges();
                }
                catch (Exception eex)
                {
                    ex = new Exception("Error deleting Example Item: " + eex.Message.ToString(), eex);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ex != null) throw ex;
        }

        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }

        /// <summary>
        /// Removes every item of one profile in a single save. The query is copied to a list first,
        /// so the set is not changed while it is still being read. The UserProfile row itself is
        /// left in place.
        /// </summary>
        public void DeleteProfile(int id)
        {
            using (var c = new UserProfileEntities(Connection))
            {
                var items = c.UserProfileItems.Where(a => a.ProfileID == id);

                foreach (var i in items.ToList())
                {
                    c.UserProfileItems.Remove(i);
                }
                c.SaveChanges();
            }
        }

        /// <summary>
        /// Removes the named key from every profile at once, not from a single profile.
        /// </summary>
        public void DeleteProfileKey(string keyName)
        {
            using (var c = new UserProfileEntities(Connection))
            {
                var items = c.UserProfileItems.Where(a => a.KeyName == keyName);

                foreach (var i in items.ToList())
                {
                    c.UserProfileItems.Remove(i);
                }
                c.SaveChanges();
            }
        }

        /// <summary>
        /// Throws unless exactly one row has this key, so the null starting value is never
        /// returned.
        /// </summary>
        public ProfileItem Get(int ID)
        {
            Exception ex = null;
            ProfileItem ret = null;
            IQueryable<UserProfileItem> query;
            List<UserProfileItem> results;

            using (var c = new UserProfileEntities(Connection))
            {
                query = from a in c.UserProfileItems where a.ID == ID select a;

                results = query.ToList();
                if (results.Count == 1)
                {
                    ret = FormatItem(results[0]);
                }
                else
                {
                    ex = new Exception("A unique item was not returned from the database.");
                }
            }
            if (ex != null) throw ex;
            return ret;
        }

        /// <summary>
        /// Finds the row by profile.DatabaseID, which FormatItem fills from the row key, and
        /// changes only Value and Behavior; KeyName and ProfileID stay as stored. A missing row
        /// makes Single throw, and that error is wrapped, logged and rethrown.
        /// </summary>
        public void Update(ProfileItem profile)
        {
            Exception ex = null;
            using (var c = new UserProfileEntities(Connection))
            {
                try
                {
                    var item = c.UserProfileItems.Single(k => k.ID == profile.DatabaseID);
                    item.Value = profile.Value;
                    item.Behavior = Convert(profile.Behaviour);

                    c.SaveChanges();
                    LogItem("Profile Item  `" + item.ID.ToString() + "` Updated.", Priority.Low, TraceEventType.Information);
                }
                catch (Exception eex)
                {
                    ex = new Exception("Error updating Profile Item: " + eex.Message, eex);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ex != null) throw ex;
        }


        /// <summary>
        /// Null in gives null out. DatabaseID is filled from the row key so that a later Update can
        /// find the row, but the row's ProfileID is not copied to the result.
        /// </summary>
        private ProfileItem FormatItem(UserProfileItem a)
        {
            if (a == null) return null;
            var ret = new ProfileItem();
            ret.DatabaseID = a.ID;
            ret.Key = a.KeyName;
            ret.Behaviour = Convert(a.Behavior);
            ret.Value = a.Value;

            return ret;
        }

        /// <summary>
        /// Stores a behaviour as one letter, e.g. Hidden becomes "H"; any other behaviour as its
        /// number (the column holds two characters), which reads back as that behaviour.
        /// </summary>
        private string Convert(Behaviours b)
        {
            switch (b)
            {
                case Behaviours.Confidential:
                    return "C";
                case Behaviours.Deny:
                    return "D";
                case Behaviours.Normal:
                    return "N";
                case Behaviours.Blank:
                    return "B";
                case Behaviours.MustBeEditedByUser:
                    return "E";
                case Behaviours.Hidden:
                    return "H";
                default:
                    return ((int)b).ToString();
            }
        }

        /// <summary>
        /// Reading is lenient: case and surrounding spaces are ignored, so " c" gives Confidential;
        /// a number gives its behaviour, and null or any unknown code (such as an older "X") gives
        /// Normal.
        /// </summary>
        private Behaviours Convert(string s)
        {
            // Checked first because Trim and ToUpper would fail on a null string.
            if (s == null) return Behaviours.Normal;

            switch (s.Trim().ToUpper())
            {
                case "C":
                    return Behaviours.Confidential;

                case "D":
                    return Behaviours.Deny;

                case "N":
                    return Behaviours.Normal;

                case "E":
                    return Behaviours.MustBeEditedByUser;

                case "B":
                    return Behaviours.Blank;

                case "H":
                    return Behaviours.Hidden;

            }

            int code;
            // Reached only for text that matches none of the letters. The cast does not check that
            // the parsed number names a defined Behaviours value.
            if (int.TryParse(s, out code)) return (Behaviours)code;
            return Behaviours.Normal;
        }
    }
}
