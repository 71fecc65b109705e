/*
 * Entity Framework context that exposes saved file translations. The parameterless constructor
 * takes its connection from Connection. That property loads the saved database settings, creates a
 * connection through the ADO.NET provider factory they name, and assigns the connection string.
 */
using PriraVik.Data.SQLProvider;
using PriraVik.Database.BaseDBContext;
using PriraVik.Client.Infrastructure.Settings;
using System.Data.Common;
using System;

namespace PriraVik.Desktop.File.Translator
{
    public class FileTranslationEntities : BaseContext<FileTranslationEntities>
    {
        public System.Data.Entity.DbSet<FileTranslation> FileTranslations { get; set; }

        public FileTranslationEntities(DbConnection con) : base(con, true) { }
        public FileTranslationEntities() : base(Connection, true) { }


        /// <summary>
        /// If loading the settings or creating the connection fails, this returns null instead of
        /// throwing. The null is handed straight to the base constructor.
        /// </summary>
        static DbConnection Connection
        {
            get
            {
                try
                {
                    //Use try catch to allow access to this table without the main database in the package project
                    DatabaseConnection settings = new DatabaseConnection();
                    settings.Load();
                    var factory = DbProviderFactories.GetFactory(settings.Provider);
                    var connection = factory.CreateConnection();
                    connection.ConnectionString = settings.ConnectionString;

                    return connection;
                }
                catch (Exception) { return null; }
            }
        }
    }
}
