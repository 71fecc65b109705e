/*
 * Creates a sample group hierarchy and sample users through the security provider, and records
 * itself in the seed-tracking table. Seed resolves both providers from the Unity container and
 * stops if either is missing or the seed is already recorded. Otherwise it writes the record and
 * then adds groups parent-first, so each child gets its parent's id. AddUserToGroup creates each
 * user with a random password and links that user to a group.
 */
using System;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Seed that builds the sample group tree under "PriraVik" and places one sample user in each
    /// group. It is meant to run once per database, which the seed record written before any group
    /// is created enforces.
    /// </summary>
    public class User09232013 : ISeedDatabase
    {

        #region "runtime support"
        private ILogger _logger = null;
        /// <summary>
        /// Must be set before Seed runs, because both providers are resolved from it.
        /// </summary>
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator = null;

        public ILogger Logger
        {
            get
            {
                return _logger;
            }
            set
            {
                _logger = value;
            }
        }

        public IUnityContainer Container
        {
            get
            {
                return _Container;
            }
            set
            {
                _Container = value;
            }
        }

        public IEventAggregator EventAggregator
        {
            get
            {
                return _EventAggregator;
            }
            set
            {
                _EventAggregator = value;
            }
        }

        public User09232013(ILogger logger, IUnityContainer container, IEventAggregator eventAggregator)
        {
            _logger = logger;
            _Container = container;
            _EventAggregator = eventAggregator;
        }

        /// <summary>
        /// This form leaves the container and logger unset, so they must be assigned through the
        /// properties before Seed is called.
        /// </summary>
        public User09232013()
        {
        }
        #endregion


        /// <summary>
        /// Returns the same fixed identifier string on every call.
        /// </summary>
        public string ID
        {
            get
            {
                return "9A600A5A-66F1-44D0-B3BF-4D531BF7DB78";
            }
        }

        public string DescriptiveText
        {
            get
            {
                return "Populates sample PriraVik user structure";
            }
        }

        public void Seed(string GUID)
        {
            IDatabaseUpdateSeedProvider d = _Container.Resolve<IDatabaseUpdateSeedProvider>();
            ISecurityProvider s = _Container.Resolve<ISecurityProvider>();
            // A missing provider is logged as Critical with event id 556, and the seed returns
            // without recording anything.
            if(null == d)
            {
                _logger.Log("Seed Database is missing.", "SQL Data Provider", Priority.High, 556, TraceEventType.Critical);            
                return;
            }

            if (null == s)
            {
                _logger.Log("Security Database is missing.", "SQL Data Provider", Priority.High, 556, TraceEventType.Critical);            
                return;
            }

            // SeedExists compares the name exactly, so a second run finds the record and returns
            // before any group or user is created.
            if (d.SeedExists(SeedName)) return;

            DatabaseUpdateItem du = new DatabaseUpdateItem();
            du.AppliedDate = DateTime.Now;
            du.SeedName = SeedName;
            du.TableName = TableName;
            d.Insert(du);


                // Group_Add returns the new group's id, and its optional second argument is the
                // parent's id; the top group has no parent.
                int PriraVik = s.Group_Add("PriraVik");
                int PriraVikServices = s.Group_Add("PriraVik Services", PriraVik);

                // The resulting tree: the top group holds Services, Services holds IT Services, IT
                // Services holds the three regions, and the Western region holds the team group.
                int ITServices = s.Group_Add("IT Services", PriraVikServices);
                int Western = s.Group_Add("Western Region", ITServices);
                int Eastern = s.Group_Add("Eastern Region", ITServices);

                int Central = s.Group_Add("Central Region", ITServices);

                int SPEED = s.Group_Add("SPEED Team", Western);

                
                // Eight users spread over seven groups: each group gets one, and the Western
                // region gets a second.
                AddUserToGroup(s, "AAdams", "Alex Adams", PriraVik);
                AddUserToGroup(s, "BBrown", "Blake Brown", PriraVikServices);
                AddUserToGroup(s, "CClark", "Casey Clark", ITServices);
                AddUserToGroup(s, "DDavis", "Dana Davis", Western);
                AddUserToGroup(s, "EEvans", "Eli Evans", Central);
                AddUserToGroup(s, "FFoster", "Frankie Foster", Eastern);
            
                AddUserToGroup(s, "GGreen", "Gale Green", Western);

                AddUserToGroup(s, "HHill", "Harper Hill", SPEED);
        }

        /// <summary>
        /// Creates the user with a random initial password, then links the returned
        /// user id to the group.
        /// </summary>
        private void AddUserToGroup(ISecurityProvider s, string userName, string fullName, int group)
        {
            int user;
            // The 24 random bytes encode to 32 Base64 characters with no padding, because 24 / 3 *
            // 4 = 32.
            System.Security.SecureString pass = new System.Security.SecureString();
            byte[] bytes = new byte[24];
            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create()) { rng.GetBytes(bytes); }
            foreach(char ch in Convert.ToBase64String(bytes)) { pass.AppendChar(ch); };
            // The password is not returned or logged anywhere in this code.
            user = s.User_Add(userName, pass, fullName);            
            // User_Add returns the new user's id, which UserGroup_Add needs to create the
            // membership.
            s.UserGroup_Add(user, group);
        }

        private static void AddState(ILocationProvider c, string code, string name, string country)
        {
            State s = new State();
            s.Code = code;
            s.CountryCode = country;
            s.Name = name;
            c.State_Insert(s);
        }

        /// <summary>
        /// Checks for a null logger before asking whether logging is enabled.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (null != _logger)
            {
                if (_logger.LoggingEnabled())
                {
                    _logger.Log(message, "SQL Data Provider", p, id, e);
                }
            }
        }

        public DateTime SeedCreateDate
        {
            get
            {
                return new DateTime(2013, 9, 19);
            }
        }

        /// <summary>
        /// This name is stored in the tracking record and matched by SeedExists; changing it would
        /// make the seed run again on databases that already have it.
        /// </summary>
        public string SeedName
        {
            get
            {
                return "DefaultGroups09232013";
            }
        }

        /// <summary>
        /// Recorded as the target table in the tracking record.
        /// </summary>
        public string TableName
        {
            get
            {
                return "Groups";
            }
        }
    }
}
