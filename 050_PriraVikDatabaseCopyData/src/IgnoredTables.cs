using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.DatabaseCopy.Data
{
    public class IgnoredTables
    {
        /// <summary>
        /// This list is static, so every instance and both static members share one list.
        /// </summary>
        private static List<string> _ignoredTables = new List<string>();
        public static string[] Items 
        {
            get 
            {
                // The defaults are added only the first time Items is read while the list is
                // empty. Tables reads the list as it is, so it sees no
                // defaults until Items or a constructor has run.
                if (_ignoredTables.Count == 0)
                {
                    _ignoredTables.Add("__MigrationHistory");
                    _ignoredTables.Add("EULAAcceptances");
                }
                return _ignoredTables.ToArray();
            }
        }
        public string[] Tables 
        { 
            get 
            {
                return _ignoredTables.ToArray();
            } 
    
        }
        /// <summary>
        /// Default constructor.  Include the "__MigrationHistory" and the "EULAAcceptances" tables as default tables to ignore.
        /// </summary>
        public IgnoredTables()
        {
            _ignoredTables.Add("__MigrationHistory");
            _ignoredTables.Add("EULAAcceptances");
        }
        public static string[] RemoveIgnoredTables(string[] tables)
        {
            string[] ignored = Items;
            IQueryable<string> tablesToKeep = tables.AsQueryable().Where(val => !ignored.Contains(val));
            return tablesToKeep.ToArray();
        }
    }
}
