/*
 * Reports whether the table behind entity type T can be queried: it runs a count against its set
 * and treats any exception as the table being absent.
 */
using System;
using System.Data.Entity;
using System.Linq;

namespace PriraVik.Pickups.Data.SQLProvider
{
    public static class AllEntitesExtension
    {
        public static bool CheckTableExists<T>(this AllEntities db) where T : class
        {
            try
            {
                db.Set<T>().Count();
                return true;
            }
            catch (Exception)
            {
                //table is not available in db
            }

            return false;
        }
    }
}
