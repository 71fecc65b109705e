/*
 * Describes one database entry by name, owner text, ownership level and owner ID; new items start
 * Global, unnamed and without IDs.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public class DatabaseSettingItem
    {
        public int? DatabaseID { get; set; }

        public string Name { get; set; }

        public string Owner { get; set; }

        public SecurityLevel OwnershipLevel { get; set; }

        public int? OwnerID { get; set; }

        public DatabaseSettingItem()
        {
            DatabaseID = null;
            Name = "";
            Owner = "";
            OwnershipLevel = SecurityLevel.Global;
            OwnerID = null;
        }
    }
}
