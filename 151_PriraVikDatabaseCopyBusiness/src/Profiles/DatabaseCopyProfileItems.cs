/*
 * Declares the user-profile entries for the Database Copy module. Its constructor registers one
 * hidden, read-only list of tables to ignore, seeded with a single table name. AddStringCollection
 * builds a ProfileItem and appends it to the inherited ProfileItems list.
 */
using Unity;

using PriraVik.BusinessObjects.UserProfile;
using PriraVik.DatabaseCopy.Business;
using System;
using System.Collections.Generic;

namespace PriraVik.DatabaseCopy.Business.Profiles
{
    public class DatabaseCopyProfileItems : ModuleProfileItemsBase
    {
        IUnityContainer _Container;
        private List<string> _tableNames;

        #region CONSTRUCTORS

        public DatabaseCopyProfileItems(IUnityContainer container)
        {
            ModuleName = "Database Copy";
            _Container = container;

            // The assignment inside the argument sets TableNames and passes that same list, so
            // TableNames holds the seed. Its values are copied into the item, so later edits to
            // TableNames do not reach the registered item.
            AddStringCollection("DatabaseCopyTablesToIgnore-SignatureType-20200407",
                         "Select Tables To Ignore",
                         new PriraVik.BusinessObjects.UserProfile.Behaviours[] { Behaviours.ReadOnly, Behaviours.Hidden },
                         typeof(List<string>),
                         TableNames = new List<string>() { "__MigrationHistory" });

        }

        #endregion

        #region Properties

       
        public List<string> TableNames
        {
            get { return _tableNames; }
            set
            {
                _tableNames = value;
            }
        }



        #endregion

        #region METHODS

        /// <summary>
        /// A null or empty list leaves AllowedValues null; otherwise each string is copied into a
        /// new List&lt;object&gt;. Each call appends, and nothing stops a second item with the same
        /// key.
        /// </summary>
        public void AddStringCollection(string key, string name, PriraVik.BusinessObjects.UserProfile.Behaviours[] behaviours, Type t, List<string> list = null, string subGroupName = "")
        {
            ProfileItem profileItem = new ProfileItem
            {
                AllowedValues = null,
                Key = key,
                Name = name,
                Type = t,
                AllowedBehaviours = behaviours,
                SubGroup = subGroupName

            };

            if (list != null && list.Count > 0)
            {
                profileItem.AllowedValues = new List<object>();
                foreach (var value in list)
                {
                    profileItem.AllowedValues.Add(value);
                }
            }
            ProfileItems.Add(profileItem);

        }

        #endregion


    }
}
