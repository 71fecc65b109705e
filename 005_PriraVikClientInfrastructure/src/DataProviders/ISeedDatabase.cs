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
    public interface ISeedDatabase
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
        /// ID is passed to Seed(string seedID); see IDatabaseUpdateSeedProvider.SeedExists for
        /// checking whether a seed id is recorded.
        /// </summary>
        string ID { get;  }

        /// <summary>
        /// This is Descriptive text to be display in the user interface
        /// </summary>
        string DescriptiveText { get;}
           
        /// <summary>
        /// Logger, Container and EventAggregator are settable, so they are assigned before Seed is
        /// called rather than passed in.
        /// </summary>
        ILogger Logger { get; set; }
        
        IUnityContainer Container { get; set; }
        
        IEventAggregator EventAggregator { get; set; }
    }
}
