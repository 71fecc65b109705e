/*
 * Extends ImportEvent with an import database id, a purge flag, the owning security level with its
 * owner id, and a file data source name.
 */
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Client.Infrastructure.Services
{
    public class ImportItem : ImportEvent
    {
        public ImportItem()
        {
            ImportDatabaseID = null;
            Owner = SecurityLevel.Global;
            OwnerID = null;
        }


        public int? ImportDatabaseID { get; set; }

        public bool PurgeDataSource { get; set; }

        public SecurityLevel Owner { get; set; }
        public int? OwnerID { get; set; }


        public string FileDataSourceName { get; set; }
    }
}
