/*
 * Adds one sample developer user to the existing Western Region group, which the group seed
 * creates. Seed resolves the providers and returns if either is missing or this seed's name is
 * already recorded. It then looks up the group by name, adds the user and inserts the tracking
 * record. Its SeedName differs from the group seed's, so the two seeds are tracked separately.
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
    /// Same runtime properties and helpers as the group seed; only the Seed body and the
    /// identifiers differ.
    /// </summary>
    public class User09242013 : ISeedDatabase
    {

        #region "runtime support"
        private ILogger _logger = null;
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

        public User09242013(ILogger logger, IUnityContainer container, IEventAggregator eventAggregator)
        {
            _logger = logger;
            _Container = container;
            _EventAggregator = eventAggregator;
        }

        /// <summary>
        /// The container must be assigned through its property before Seed runs.
        /// </summary>
        public User09242013()
        {
        }
        #endregion


        public string ID
        {
            get
            {
                return "40EA7D4E-324A-4AD3-B0B2-7A91EF621E5E";
            }
        }

        public string DescriptiveText
        {
            get
            {
                return "Populates sample developer user";
            }
        }

        public void Seed(string GUID)
        {
            IDatabaseUpdateSeedProvider d = _Container.Resolve<IDatabaseUpdateSeedProvider>();
            ISecurityProvider s = _Container.Resolve<ISecurityProvider>();
            // A missing provider is logged as Critical with event id 556, and Seed returns before
            // any record is written.
            if (null == d)
            {
                _logger.Log("Seed Database is missing.", "SQL Data Provider", Priority.High, 556, TraceEventType.Critical);
                return;
            }

            if (null == s)
            {
                _logger.Log("Security Database is missing.", "SQL Data Provider", Priority.High, 556, TraceEventType.Critical);
                return;
            }

            // Matches this seed's own name, not the group seed's.
            if (d.SeedExists(SeedName)) return;

            // The record is written after the user is added, so a failure while adding the
            // user leaves the seed unapplied.
                // The group is looked up by its exact name. If the earlier seed did not run, the
                // seed stops without being marked as applied.
                Group wr = s.Group_Get("Western Region");
                // Group_Get found no group. The failure goes through LogItem, which writes only
                // when a logger exists and logging is enabled.
                if (null == wr)
                {
                    LogItem("Western Region group is missing.", Priority.High, TraceEventType.Critical, 556);
                    return;
                }
            
                // The user joins the group that was found, using its id.
                AddUserToGroup(s, "DevUser", "Sample Developer", wr.ID);

            DatabaseUpdateItem du = new DatabaseUpdateItem();
            du.AppliedDate = DateTime.Now;
            du.SeedName = SeedName;
            du.TableName = TableName;
            // Reached only after the user has been added; if Insert throws, its wrapped error
            // propagates out of Seed.
            d.Insert(du);
        }

        /// <summary>
        /// Same pattern as the group seed: random initial password, then group membership.
        /// </summary>
        private void AddUserToGroup(ISecurityProvider s, string userName, string fullName, int group)
        {
            int user;
            System.Security.SecureString pass = new System.Security.SecureString();
            byte[] bytes = new byte[24];
            // Fresh random bytes are drawn for each user, so each initial password is generated
            // independently.
            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create()) { rng.GetBytes(bytes); }
            foreach (char ch in Convert.ToBase64String(bytes)) { pass.AppendChar(ch); };
            user = s.User_Add(userName, pass, fullName);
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

        public string SeedName
        {
            get
            {
                // Distinct from the group seed's name, so SeedExists tracks the two seeds
                // independently.
                return "DefaultGroups09242013";
            }
        }

        public string TableName
        {
            get
            {
                // Same target table name as the group seed.
                return "Groups";
            }
        }
    }
}
