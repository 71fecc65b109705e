/*
 * Keeps a process-wide list of table names, which RemoveIgnoredTables filters out of a caller's
 * table array. The list is static, so the Items getter and the constructor both append to the same
 * shared collection.
 */
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public class IgnoredTables
    {
        /// <summary>
        /// Shared by every instance and static member; no code shown removes entries from it.
        /// </summary>
        private static readonly List<string> _ignoredTables = new List<string>();

        public static string[] Items
        {
            get
            {
                // Seeds only when the list is empty. If an instance was constructed first, the
                // list already holds the constructor's two names, and these eight are never added.
                if (_ignoredTables.Count == 0)
                {
                    _ignoredTables.Add("__MigrationHistory");
                    _ignoredTables.Add("Cities");
                    _ignoredTables.Add("Countries");
                    _ignoredTables.Add("States");
                    _ignoredTables.Add("DataProviderTypes");
                    _ignoredTables.Add("DataProviderTypeVerbs");
                    _ignoredTables.Add("FSMSFieldDescriptions");
                    _ignoredTables.Add("SmartPostHubs");
                }

                return _ignoredTables.ToArray();
            }
        }

        public string[] Tables => _ignoredTables.ToArray();

        /// <summary>
        /// Each construction appends both names again, so the list grows with duplicates; Contains
        /// checks give the same result regardless.
        /// </summary>
        public IgnoredTables()
        {
            // Don't check these tables because they are meta data tables that are deployed by database migration and are not related to the database itself.
            _ignoredTables.Add("__MigrationHistory");
            _ignoredTables.Add("EULAAcceptances");
        }

        public static string[] RemoveIgnoredTables(string[] tables)
        {
            string[] ignored = Items;
            // Matching is exact and case-sensitive, and input order and repeated names are kept. A
            // null array throws ArgumentNullException.
            IQueryable<string> filter = tables.AsQueryable().Where(val => !ignored.Contains(val));
            return filter.ToArray();
        }
    }
}
