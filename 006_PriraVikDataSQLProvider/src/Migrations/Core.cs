/*
 * Describes one Entity Framework 6 code-based migration and supplies the metadata EF needs to
 * track it. The IMigrationMetadata members give the migrator an identifier to record in its
 * history table and a serialized model read from an embedded resource. Down reverses the schema in
 * three passes: every listed foreign key, then every index, then every table. The passes must run
 * in that order, because SQL Server refuses to drop a table that a remaining foreign key still
 * references. Running Down discards all rows held in the dropped tables.
 */
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace PriraVik.Data.SQLProvider.Migrations
{
    /// <inheritdoc />
    public sealed partial class Core : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Resolves resources under this type's full name, PriraVik.Data.SQLProvider.Migrations.Core.
        /// If no resource set is embedded under that name, reading Target throws
        /// MissingManifestResourceException.
        /// </summary>
        private readonly ResourceManager Resources = new ResourceManager(typeof(Core));

        /// <summary>
        /// EF stores this string in its migration history table once the migration is applied, and
        /// it looks for it there to decide whether the migration is still pending. The leading
        /// digits set the order among migrations, so changing the value makes an already migrated
        /// database look as if this migration had never run.
        /// </summary>
        string IMigrationMetadata.Id
        {
            get { return "201508101717551_Core"; }
        }

        /// <summary>
        /// Returns null, so this migration carries no source model snapshot; only Target supplies
        /// one.
        /// </summary>
        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        /// <summary>
        /// The snapshot is read through the Resources field from the embedded entry keyed "Target",
        /// so that key must stay in the resource file that ships with this class. EF compares this
        /// stored model against the current code model to detect model changes.
        /// </summary>
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        /// <inheritdoc />
        public override void Down()
        {
            // Foreign keys go first. Some tables reference each other in cycles:
            // Users.AddressBook_ID points at AddressBooks while AddressBooks.UserID points back at
            // Users, and Groups and AddressBooks do the same. Because of these cycles, no order of
            // DropTable calls alone could succeed. Removing every listed constraint here first
            // keeps these references from blocking the drops below.
            DropForeignKey("dbo.WebServicesAccounts", "UserID", "dbo.Users");
            DropForeignKey("dbo.WebServicesAccounts", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.WebServicesAccounts", "AddressID", "dbo.ContactAddresses");
            DropForeignKey("dbo.UserProfileItems", "ProfileID", "dbo.UserProfiles");
            DropForeignKey("dbo.ThirdPartyAccounts", "UserID", "dbo.Users");
            DropForeignKey("dbo.ThirdPartyAccounts", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.SettingsFiles", "UserID", "dbo.Users");
            DropForeignKey("dbo.SettingsFiles", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.Senders", "UserID", "dbo.Users");
            DropForeignKey("dbo.Senders", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.Senders", "ContactID", "dbo.ContactAddresses");
            DropForeignKey("dbo.SecuredDatabaseItems", "UserID", "dbo.Users");
            DropForeignKey("dbo.SecuredDatabaseItems", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.ReferenceItems", "UserID", "dbo.Users");
            DropForeignKey("dbo.ReferenceItems", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.IORItems", "UserID", "dbo.Users");
            DropForeignKey("dbo.IORItems", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.IORItems", "ContactID", "dbo.ContactAddresses");
            DropForeignKey("dbo.Images", "UserID", "dbo.Users");
            DropForeignKey("dbo.Images", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.HazardousMaterials", "UserID", "dbo.Users");
            DropForeignKey("dbo.HazardousMaterials", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.FSMSServers", "UserID", "dbo.Users");
            DropForeignKey("dbo.FSMSServers", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.FSMCafes", "UserID", "dbo.Users");
            DropForeignKey("dbo.FSMCafes", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.FSMCafeMeters", "UserID", "dbo.Users");
            DropForeignKey("dbo.FSMCafeMeters", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.FSMCafeMeters", "AddressID", "dbo.ContactAddresses");
            DropForeignKey("dbo.Dimensions", "UserID", "dbo.Users");
            DropForeignKey("dbo.Dimensions", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.DefaultUserProfiles", "ProfileID", "dbo.UserProfiles");
            DropForeignKey("dbo.UserProfiles", "UserID", "dbo.Users");
            DropForeignKey("dbo.UserProfiles", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.DataSourceSettingsFiles", "UserID", "dbo.Users");
            DropForeignKey("dbo.DataSourceSettingsFiles", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.DataSourceSettingsFiles", "DataSourceID", "dbo.ProviderSources");
            DropForeignKey("dbo.ProviderSources", "UserID", "dbo.Users");
            DropForeignKey("dbo.ProviderSources", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.Commodities", "UserID", "dbo.Users");
            DropForeignKey("dbo.Commodities", "GroupID", "dbo.Groups");
            // States and Cities both point at Countries, and Cities also points at States through
            // State_ID, so all three keys must be gone before Countries and States are dropped.
            DropForeignKey("dbo.States", "CountryCode", "dbo.Countries");
            DropForeignKey("dbo.Cities", "State_ID", "dbo.States");
            DropForeignKey("dbo.Cities", "CountryCode", "dbo.Countries");
            DropForeignKey("dbo.Brokers", "UserID", "dbo.Users");
            DropForeignKey("dbo.Brokers", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.Brokers", "ContactID", "dbo.ContactAddresses");
            DropForeignKey("dbo.AddressBooks", "UserID", "dbo.Users");
            DropForeignKey("dbo.Users", "AddressBook_ID", "dbo.AddressBooks");
            DropForeignKey("dbo.AddressBooks", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.Groups", "AddressBook_ID", "dbo.AddressBooks");
            // Groups references itself through ParentID, so this constraint must also be removed
            // before Groups can be dropped, even though it names no other table.
            DropForeignKey("dbo.Groups", "ParentID", "dbo.Groups");
            DropForeignKey("dbo.UsersRoles", "UserID", "dbo.Users");
            DropForeignKey("dbo.UserGroups", "UserID", "dbo.Users");
            DropForeignKey("dbo.UserGroups", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.UsersRoles", "RoleID", "dbo.Roles");
            DropForeignKey("dbo.RolesSecuredItems", "RoleID", "dbo.Roles");
            DropForeignKey("dbo.GroupsRoles", "RoleID", "dbo.Roles");
            DropForeignKey("dbo.GroupsRoles", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.ExternalGroupToInternalGroups", "InternalGroupID", "dbo.Groups");
            DropForeignKey("dbo.AddressBooks", "ContactID", "dbo.ContactAddresses");
            DropForeignKey("dbo.AddressBookAdditionalInformations", "AddressID", "dbo.AddressBooks");
            // Indexes come next. Each one here sits on a column whose foreign key was removed
            // above. For example, the GroupID, UserID and AddressID indexes on WebServicesAccounts
            // match the three WebServicesAccounts keys at the top of Down.
            DropIndex("dbo.WebServicesAccounts", new[] { "GroupID" });
            DropIndex("dbo.WebServicesAccounts", new[] { "UserID" });
            DropIndex("dbo.WebServicesAccounts", new[] { "AddressID" });
            DropIndex("dbo.UserProfileItems", new[] { "ProfileID" });
            DropIndex("dbo.ThirdPartyAccounts", new[] { "GroupID" });
            DropIndex("dbo.ThirdPartyAccounts", new[] { "UserID" });
            DropIndex("dbo.SettingsFiles", new[] { "GroupID" });
            DropIndex("dbo.SettingsFiles", new[] { "UserID" });
            DropIndex("dbo.Senders", new[] { "GroupID" });
            DropIndex("dbo.Senders", new[] { "UserID" });
            DropIndex("dbo.Senders", new[] { "ContactID" });
            DropIndex("dbo.SecuredDatabaseItems", new[] { "UserID" });
            DropIndex("dbo.SecuredDatabaseItems", new[] { "GroupID" });
            DropIndex("dbo.ReferenceItems", new[] { "GroupID" });
            DropIndex("dbo.ReferenceItems", new[] { "UserID" });
            DropIndex("dbo.IORItems", new[] { "GroupID" });
            DropIndex("dbo.IORItems", new[] { "UserID" });
            DropIndex("dbo.IORItems", new[] { "ContactID" });
            DropIndex("dbo.Images", new[] { "GroupID" });
            DropIndex("dbo.Images", new[] { "UserID" });
            DropIndex("dbo.HazardousMaterials", new[] { "GroupID" });
            DropIndex("dbo.HazardousMaterials", new[] { "UserID" });
            DropIndex("dbo.FSMSServers", new[] { "GroupID" });
            DropIndex("dbo.FSMSServers", new[] { "UserID" });
            DropIndex("dbo.FSMCafes", new[] { "GroupID" });
            DropIndex("dbo.FSMCafes", new[] { "UserID" });
            DropIndex("dbo.FSMCafeMeters", new[] { "GroupID" });
            DropIndex("dbo.FSMCafeMeters", new[] { "UserID" });
            DropIndex("dbo.FSMCafeMeters", new[] { "AddressID" });
            DropIndex("dbo.Dimensions", new[] { "GroupID" });
            DropIndex("dbo.Dimensions", new[] { "UserID" });
            DropIndex("dbo.UserProfiles", new[] { "GroupID" });
            DropIndex("dbo.UserProfiles", new[] { "UserID" });
            DropIndex("dbo.DefaultUserProfiles", new[] { "ProfileID" });
            DropIndex("dbo.ProviderSources", new[] { "GroupID" });
            DropIndex("dbo.ProviderSources", new[] { "UserID" });
            DropIndex("dbo.DataSourceSettingsFiles", new[] { "GroupID" });
            DropIndex("dbo.DataSourceSettingsFiles", new[] { "UserID" });
            DropIndex("dbo.DataSourceSettingsFiles", new[] { "DataSourceID" });
            DropIndex("dbo.Commodities", new[] { "GroupID" });
            DropIndex("dbo.Commodities", new[] { "UserID" });
            DropIndex("dbo.States", new[] { "CountryCode" });
            DropIndex("dbo.Cities", new[] { "State_ID" });
            DropIndex("dbo.Cities", new[] { "CountryCode" });
            DropIndex("dbo.Brokers", new[] { "GroupID" });
            DropIndex("dbo.Brokers", new[] { "UserID" });
            DropIndex("dbo.Brokers", new[] { "ContactID" });
            DropIndex("dbo.UserGroups", new[] { "UserID" });
            DropIndex("dbo.UserGroups", new[] { "GroupID" });
            // This index and the one on Groups.AddressBook_ID cover the two columns that form the
            // cycles with AddressBooks.
            DropIndex("dbo.Users", new[] { "AddressBook_ID" });
            DropIndex("dbo.UsersRoles", new[] { "RoleID" });
            DropIndex("dbo.UsersRoles", new[] { "UserID" });
            DropIndex("dbo.RolesSecuredItems", new[] { "RoleID" });
            DropIndex("dbo.GroupsRoles", new[] { "RoleID" });
            DropIndex("dbo.GroupsRoles", new[] { "GroupID" });
            DropIndex("dbo.ExternalGroupToInternalGroups", new[] { "InternalGroupID" });
            DropIndex("dbo.Groups", new[] { "AddressBook_ID" });
            DropIndex("dbo.Groups", new[] { "ParentID" });
            DropIndex("dbo.AddressBookAdditionalInformations", new[] { "AddressID" });
            DropIndex("dbo.AddressBooks", new[] { "GroupID" });
            DropIndex("dbo.AddressBooks", new[] { "UserID" });
            DropIndex("dbo.AddressBooks", new[] { "ContactID" });
            // Table drops follow. None of the constraints listed above still binds these tables,
            // but each name must match a table the database actually holds. Otherwise the
            // DropTable call raises an error and Down stops there.
            DropTable("dbo.WebServicesAccounts");
            DropTable("dbo.UserProfileItems");
            DropTable("dbo.ThirdPartyAccounts");
            // SmartPostHubs, SettingsItems, ProductCodes and SeedItems appear in no DropForeignKey
            // or DropIndex call above, so dropping them needs no earlier step.
            DropTable("dbo.SmartPostHubs");
            DropTable("dbo.SettingsItems");
            DropTable("dbo.SettingsFiles");
            DropTable("dbo.Senders");
            DropTable("dbo.SecuredDatabaseItems");
            DropTable("dbo.ReferenceItems");
            DropTable("dbo.ProductCodes");
            DropTable("dbo.IORItems");
            DropTable("dbo.Images");
            DropTable("dbo.HazardousMaterials");
            DropTable("dbo.FSMSServers");
            DropTable("dbo.FSMCafes");
            DropTable("dbo.FSMCafeMeters");
            DropTable("dbo.Dimensions");
            DropTable("dbo.UserProfiles");
            DropTable("dbo.DefaultUserProfiles");
            DropTable("dbo.ProviderSources");
            DropTable("dbo.DataSourceSettingsFiles");
            DropTable("dbo.SeedItems");
            DropTable("dbo.Commodities");
            DropTable("dbo.States");
            // Countries can be dropped here only because the States and Cities keys on CountryCode
            // were removed at the start of Down.
            DropTable("dbo.Countries");
            DropTable("dbo.Cities");
            DropTable("dbo.Brokers");
            DropTable("dbo.UserGroups");
            // Users and Groups are referenced by many tables through UserID and GroupID. Those
            // keys were removed in the first pass, which is what allows these drops to succeed.
            DropTable("dbo.Users");
            DropTable("dbo.UsersRoles");
            DropTable("dbo.RolesSecuredItems");
            DropTable("dbo.Roles");
            DropTable("dbo.GroupsRoles");
            DropTable("dbo.ExternalGroupToInternalGroups");
            DropTable("dbo.Groups");
            DropTable("dbo.ContactAddresses");
            DropTable("dbo.AddressBookAdditionalInformations");
            // AddressBooks is dropped last. Its own keys to ContactAddresses, Users and Groups,
            // and the key from AddressBookAdditionalInformations onto it, were all removed in the
            // first pass. That is why dropping ContactAddresses and
            // AddressBookAdditionalInformations just before it causes no conflict.
            DropTable("dbo.AddressBooks");
        }
    }
}
