using PriraVik.Data.SQLProvider.Annotations;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Class FSMCafeEntities.
    /// </summary>
    /// <seealso cref="System.Data.Entity.DbContext" />
    [UsedImplicitly]
    public class FSMCafeEntities : PriraVik.Database.BaseDBContext.BaseContext<FSMServerEntities>
    {
        /// <summary>
        /// Gets or sets the FSMCafes.
        /// </summary>
        /// <value>The FSMCafes.</value>
        public DbSet<PriraVikShipManagerCafeAddress> FSMCafes { get; set; }
        /// <summary>
        /// Gets or sets the FSM cafe meters.
        /// </summary>
        /// <value>The FSM cafe meters.</value>
        public DbSet<PriraVikShipmanagerSoftwareMeter> FSMCafeMeters { get; set; }
        /// <summary>
        /// Gets or sets the users.
        /// </summary>
        /// <value>The users.</value>
        public DbSet<User> Users { get; set; }
        /// <summary>
        /// Gets or sets the groups.
        /// </summary>
        /// <value>The groups.</value>
        public DbSet<Group> Groups { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FSMCafeEntities"/> class.
        /// </summary>
        /// <param name="con">The con.</param>
        public FSMCafeEntities(DbConnection con) : base(con)
        {
            // Each construction installs the no-op initializer, so Entity Framework never creates
            // or migrates the schema; the FSMCafes table must already exist.
            System.Data.Entity.Database.SetInitializer(new NoDatabaseInitializer<FSMCafeEntities>());
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="FSMCafeEntities"/> class.
        /// </summary>
        public FSMCafeEntities() : base(Connection)
        {
            System.Data.Entity.Database.SetInitializer(new NoDatabaseInitializer<FSMCafeEntities>());
        }
        /// <summary>
        /// Connections this instance.
        /// </summary>
        /// <returns>A new database connection; a failure to create it is thrown with its cause</returns>
        private static DbConnection Connection
        {
            // Settings are loaded on every access, so a change to the stored connection takes
            // effect for the next context created.
            get
            {
                try
                {
                    var con = new Client.Infrastructure.Settings.DatabaseConnection();
                    con.Load();
                    var factory = DbProviderFactories.GetFactory(con.Provider);
                    var myConnection = factory.CreateConnection();
                    myConnection.ConnectionString = con.ConnectionString;
                    return myConnection;
                }
                catch (Exception ex) { throw new InvalidOperationException("Unable to create the FSM cafe database connection.", ex); }
            }
        }
    }
    /// <summary>
    /// The address of an FSM Cafe server
    /// </summary>
    [Table("FSMCafes")]
    public class PriraVikShipManagerCafeAddress : BaseSecuredItem
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [System.ComponentModel.DataAnnotations.Key]
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.MaxLength(100)]
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>The address.</value>
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.MaxLength(50)]
        public string Address { get; set; }
        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        [System.ComponentModel.DataAnnotations.Required]
        public int Port { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PriraVikShipManagerCafeAddress"/> class.
        /// </summary>
        public PriraVikShipManagerCafeAddress()
        {
            // New addresses default to port 2001, which differs from the 2000 default of
            // FSMSServer; Insert overwrites it with the caller's port.
            Port = 2001;
        }
    }
}
