using System;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Xml.Serialization;

using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Reporting.Service
{
    /// <summary>
    /// Applies any pending Code First migrations to the database named in the saved connection
    /// settings.
    /// </summary>
    public class UpdateDatabase : ICodeFirstMigrateable
    {
        public void Update()
        {
            //This update will create or update any tables/columns in the database.  Only changed made to the Migrations directory classes will be run (not what is already ran)
            try 
            {
                var configuration = new PriraVik.Reporting.Service.Migrations.Configuration();
                // Settings are read fresh on each call, so the migration always targets the
                // currently saved connection string and provider.
                DatabaseConnection SQLConfig = new DatabaseConnection();
                SQLConfig.Load();

                //Get the database location and provider and apply it into the migration layers to ready it for update.
                configuration.TargetDatabase = new DbConnectionInfo(SQLConfig.ConnectionString, SQLConfig.Provider);
                var migrator = new System.Data.Entity.Migrations.DbMigrator(configuration);
                //The migration piece
                migrator.Update();
            }
            catch (Exception ex)
            {
                //Something isn't right here...
                string SQLError = ex.Message.ToString();
                string e = "Failure to update core SQL database for `Integration Wizard Core`.\n" + ex.Message;

                if (DateTime.Now < new DateTime(2015, 6, 5))
                {
                    if (ex.Message.Contains("There is already an object named 'IntegrationMappings' in the database."))
                    { e = "Pre-production database changes have loaded.  If you wish to not receive this error going forward please have Toolbox recreate your database from the migrations.\n\n" + e; }
                }
                throw new Exception(e, ex);
            }

             
        }


        

       
             
    }
}
