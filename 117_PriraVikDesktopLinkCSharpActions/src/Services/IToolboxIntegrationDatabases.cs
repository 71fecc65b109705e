/*
 * Contract for database access from scripts. It fetches records as a DataTable or runs commands,
 * with the target given either as an IDataSource or as a connection name. Providers and data
 * sources can also be looked up by name.
 */
using System.Collections.Generic;
using System.Windows;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataSource;
using System.Data;
using PriraVik.Integration.Business;

namespace PriraVik.Desktop.Link.CSharpActions.Services
{
    public interface IToolboxIntegrationDatabases
    {
        //get
        DataTable GetRecords(string sql, IDataSource source);
        //run
        void RunCommand(string sql, IDataSource source);

        //get
        DataTable GetRecords(string sql, string connectionName);
        //run
        void RunCommand(string sql, string connectionName);

        //get
        void DisplayRecords(string sql, string connectionName);




           List<DataSource> Providers { get; }

           List<string> ProviderNames { get; }

           List<ProviderSource> ProviderSources { get; }

           ProviderSource Provider(string name);

        /// <summary>
        /// Resolves a name to an IDataSource, the form that the first GetRecords and RunCommand
        /// overloads accept.
        /// </summary>
        IDataSource DataSource(string name);


    }
}
