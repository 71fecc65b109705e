using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Data.SqlClient;

namespace PriraVik.Client.Infrastructure.DataProviders
{
    /// <summary>
    /// Interface that is used to puplulate the database with a default install.  Each Seed version has a
    /// copy of the class (along with any controlers it uses) and must implement the Seed function
    /// </summary>
    public interface ISeedDatabaseAfterStartup
    {
        //e.g. Sample_First_Seeding
        string SeedName { get; }
        //Date of seed
        DateTime SeedCreateDate { get; }

        /// <summary>
        /// USed to determine what the main data table. i.e. Provider Source table.
        /// </summary>
        string TableName { get; }

        /// <summary>
        /// Imports the seed data into the database.  Every SeedDatabase Class must implement Seed().  The seed function
        /// Should use the controllers to populate the database
        /// </summary>
        void Seed(string seedID);

        /// <summary>
        /// Same members as ISeedDatabase; implementing this interface instead marks the seed to be
        /// run after startup.
        /// </summary>
        string ID { get;  }

        /// <summary>
        /// This is Descriptive text to be display in the user interface
        /// </summary>
        string DescriptiveText { get;}
           
        /// <summary>
        /// These dependencies are settable properties that must be assigned before Seed runs.
        /// </summary>
        ILogger Logger { get; set; }
        
        IUnityContainer Container { get; set; }
        
        IEventAggregator EventAggregator { get; set; }
    }
}
