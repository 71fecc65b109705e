using PriraVik.Data.SQLProvider.Annotations;
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Class FSMServerEntities.
    /// </summary>
    /// <seealso cref="System.Data.Entity.DbContext" />
    [UsedImplicitly]
    public class FSMServerEntities : PriraVik.Database.BaseDBContext.BaseContext<FSMServerEntities>
    {
        /// <summary>
        /// Gets or sets the FSMS servers.
        /// </summary>
        /// <value>The FSMS servers.</value>
        public DbSet<FSMSServer> FSMSServers { get; set; }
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
        /// Initializes a new instance of the <see cref="FSMServerEntities"/> class.
        /// </summary>
        /// <param name="con">The con.</param>
        public FSMServerEntities(DbConnection con) : base (con)
        {
            // The no-op initializer stops Entity Framework from creating or changing the schema;
            // the FSMSServers table must already exist.
            System.Data.Entity.Database.SetInitializer(new NoDatabaseInitializer<FSMServerEntities>());
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="FSMServerEntities"/> class.
        /// </summary>
        public FSMServerEntities() : base(Connection)
        {
            System.Data.Entity.Database.SetInitializer(new NoDatabaseInitializer<FSMServerEntities>());
        }
        /// <summary>
        /// Connections this instance.
        /// </summary>
        /// <returns>A new database connection; a failure to create it is thrown with its cause</returns>
        private static DbConnection Connection
        {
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
                catch (Exception ex)
                { throw new InvalidOperationException("Unable to create the FSM server database connection.", ex); }
            }
        }
    }

    /// <summary>
    /// Class FSMSServer.
    /// </summary>
    /// <seealso cref="PriraVik.Data.SQLProvider.BaseSecuredItem" />
    public class FSMSServer : BaseSecuredItem
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [Key]
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [Required]
        [MaxLength(50)]
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>The address.</value>
        [Required]
        [MaxLength(120)]
        public string Address { get; set; }
        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        [Required]
        public int Port { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FSMSServer"/> class.
        /// </summary>
        public FSMSServer()
        {
            // Defaults: port 2000, timeout 10, polling interval 60, empty credentials and no
            // encryption.
            Port = 2000;
            ServerTimeOut = 10;
            NetworkPollingInterval = 10;
            // This second assignment wins, so the polling interval starts at 60 (1 × 60), not 10.
            NetworkPollingInterval = 1 * 60;
            UserName = "";
            UserPassword = "";
            // -1 leaves EncryptedNetworkConnection false; any value of 0 or more turns it on.
            InjectionIndex = -1;

        }
        /// <summary>
        /// Gets or sets the server time out.
        /// </summary>
        /// <value>The server time out.</value>
        [Required]
        public int? ServerTimeOut { get; set; }
        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        [MaxLength(120)]
        public string UserName { get; set; }
        /// <summary>
        /// Gets or sets the user password.
        /// </summary>
        /// <value>The user password.</value>
        [MaxLength(300)]
        public string UserPassword { get; set; }

        /// <summary>
        /// Gets or sets the update period.
        /// </summary>
        /// <value>The update period.</value>
        public int NetworkPollingInterval { get; set; }

        public int NetworkPollingType { get; set; }

        /// <summary>
        /// Gets whether the network connection is encrypted
        /// </summary>
        /// <value>True if InjectionIndex is zero or positive, otherwise false.</value>
        public bool EncryptedNetworkConnection
        {
            get
            {
                // A null InjectionIndex counts the same as -1, so encryption is off.
                if (InjectionIndex.HasValue && InjectionIndex.Value > -1) return true;
                return false;
            }
        }

        /// <summary>
        /// Gets or sets whether or not the user chooses to store the information encrypted on the database
        /// </summary>
        /// <value>If it is zero or positive then it is the index into the PriraVik.Encryption.EncryptionType Enumerator that stores the data in the Database.
        /// If it is -1 (default) then no encryption is used</value>
        public int? InjectionIndex { get; set; }
    }
}
