/*
 * Maps an Entity Framework database model: ContactAddress and BaseSecuredItem are entity shapes,
 * and AllEntities is the context that exposes every table as a DbSet. The context is built either
 * from a connection the caller passes in, or from a fresh connection assembled from the saved
 * default database settings. Entities that derive from BaseSecuredItem inherit optional user and
 * group foreign keys, so one row can belong to a user, a group, both or neither.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.Entity;
using PriraVik.Data.SQLProvider.UserProfile;
using PriraVik.Database.BaseDBContext;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Address entity whose MaxLength attributes cap each column. Country and State hold
    /// two-character codes.
    /// </summary>
    public class ContactAddress
    {
        [Key] public Int32 ID { get; set; }

        [Required, MaxLength(2)] public String Country { get; set; }

        [MaxLength(40)] public String Contact { get; set; }

        [MaxLength(40)] public String Company { get; set; }

        [MaxLength(39)] public String Address1 { get; set; }

        [MaxLength(39)] public String Address2 { get; set; }

        [MaxLength(39)] public String Address3 { get; set; }

        [MaxLength(39)] public String Address4 { get; set; }

        [MaxLength(39)] public String City { get; set; }

        [MaxLength(2)] public String State { get; set; }

        [MaxLength(15)] public String PostalCode { get; set; }

        [MaxLength(25)] public String PhoneNumber { get; set; }

        [MaxLength(9)] public String PhoneExtension { get; set; }

        /// <summary>
        /// The email address cannot be longer than 130 characters.
        /// </summary>
        [MaxLength(130)] public String EmailAddress { get; set; }

        [MaxLength(20)] public String EmailAddressLanguage { get; set; }

        [MaxLength(10)] public String EmailAddressFormat { get; set; }

        [MaxLength(15)] public String FaxNumber { get; set; }

        // limit cell phone number length to 16
        [MaxLength(16)] public String CellPhoneNumber { get; set; }

        [Required] public Boolean Residential { get; set; }

        public ContactAddress()
        {
            // Country is Required, so a new address passes validation without the caller setting
            // it. Clearing it to null or empty makes a save fail validation.
            Country = "US";
        }
    }

    /// <summary>
    /// Each DbSet property names one table the context can query and save. The context holds no
    /// other state beyond what it inherits from BaseContext.
    /// </summary>
    public class AllEntities : BaseContext<AllEntities>
    {
        public DbSet<User> Users { get; set; }

        public DbSet<Group> Groups { get; set; }

        public DbSet<GroupsRole> GroupsRoles { get; set; }

        public DbSet<Role> Roles { get; set; }

        public DbSet<RolesSecuredItem> RolesSecuredItems { get; set; }

        public DbSet<UserGroup> UserGroups { get; set; }

        public DbSet<UsersRole> UsersRoles { get; set; }

        public DbSet<SecuredDatabaseItem> SecuredTableItems { get; set; }

        public DbSet<ExternalGroupToInternalGroup> ExternalGroupToInternalGroups { get; set; }

        public DbSet<Country> Countries { get; set; }

        public DbSet<SeedItem> DatabaseUpdates { get; set; }

        public DbSet<ContactAddress> Addresses { get; set; }

        public DbSet<AddressBook> AddressBook { get; set; }

        public DbSet<AddressBookAdditionalInformation> AddressBookAdditionalInformation { get; set; }

        public DbSet<ProductCode> ProductCodes { get; set; }

        public DbSet<Broker> Broker { get; set; }

        public DbSet<ProviderSource> ProviderSources { get; set; }

        public DbSet<DataSourceSettingsFile> DataSourceSettingsFiles { get; set; }

        public DbSet<SettingsFile> SettingsFiles { get; set; }

        public DbSet<IORItem> IOR { get; set; }

        public DbSet<State> States { get; set; }

        public DbSet<City> Cities { get; set; }

        public DbSet<Dimension> Dimensions { get; set; }

        public DbSet<HazardousMaterial> HazardousMaterials { get; set; }

        public DbSet<Image> Images { get; set; }

        public DbSet<Commodity> Commodities { get; set; }

        public DbSet<ReferenceItem> References { get; set; }

        public DbSet<Sender> Senders { get; set; }

        public DbSet<SettingsItem> SettingsItem { get; set; }

        public DbSet<ThirdPartyAccount> ThirdPartyAccounts { get; set; }

        public DbSet<WebServicesAccount> WebServiceAccounts { get; set; }

        public DbSet<FSMSServer> FSMSServers { get; set; }

        public DbSet<PriraVikShipManagerCafeAddress> FSMCafes { get; set; }

        public DbSet<PriraVikShipmanagerSoftwareMeter> FSMCafeMeters { get; set; }

        public DbSet<SmartPostHub> SmartPostHubs { get; set; }

        public DbSet<LTLItem> LTLItems { get; set; }
        /// <summary>
        /// Fully qualified because inside this namespace the bare name UserProfile resolves to the
        /// UserProfile namespace, not the class.
        /// </summary>
        public DbSet<UserProfile.UserProfile> UserProfiles { get; set; }
        public DbSet<UserProfileItem> UserProfileItems { get; set; }
        public DbSet<DefaultUserProfile> DefaultUserProfiles  { get; set; }
        public DbSet<SenderAdditionalInformation> SenderAdditionalInformation { get; set; }

        public DbSet<GlobalPersistedDataStore> GlobalPersistedDataStores { get; set; }
        public DbSet<AdditionalAccount> AdditionalAccounts { get; set; }
        public DbSet<AddressGroup> AddressGroups { get; set; }
        public DbSet<AddressGroupMapping> AddressGroupMappings { get; set; }

        /// <summary>
        /// Builds the context on a connection the caller supplies, instead of reading the saved
        /// settings.
        /// </summary>
        public AllEntities(DbConnection con) : base(con, true) { }

        // required for the database initializer
        public AllEntities()
            : base(Connection, true) { }

        /// <summary>
        /// Static, because a constructor initializer such as base(Connection, true) may only reach
        /// static members. Each read loads the default-level settings and builds a new connection
        /// that is not yet opened, so two reads return two separate connection objects.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    var con = new Client.Infrastructure.Settings.DatabaseConnection();
                    con.Load(Client.Infrastructure.Settings.SettingsImplementationLevel.Default, "");

                    // The saved provider name selects the registered ADO.NET factory, so the
                    // database engine follows the settings, not this code.
                    var factory = DbProviderFactories.GetFactory(con.Provider);
                    var conCon = factory.CreateConnection();

                    conCon.ConnectionString = con.ConnectionString;

                    return conCon;
                }
                catch (Exception ex)
                {
                    // Any failure is rethrown as one InvalidOperationException with the cause kept
                    // as the inner exception. Failures include unreadable settings and an
                    // unregistered provider name.
                    throw new InvalidOperationException("Unable to create the default database connection.", ex);
                }
            }
        }

    }

    /// <summary>
    /// Base for entities that can be scoped to a user and/or a group. A null key means no link on
    /// that side.
    /// </summary>
    public abstract class BaseSecuredItem
    {
        public int? UserID { get; set; }

        public int? GroupID { get; set; }

        /// <summary>
        /// The virtual navigation properties let Entity Framework load the linked row on first
        /// access when proxies are enabled.
        /// </summary>
        [ForeignKey("UserID")]
        public virtual User UserRelation { get; set; }

        [ForeignKey("GroupID")]
        public virtual Group GroupRelation { get; set; }

        public BaseSecuredItem()
        {
            UserID = null;
            GroupID = null;
        }

    }

}
