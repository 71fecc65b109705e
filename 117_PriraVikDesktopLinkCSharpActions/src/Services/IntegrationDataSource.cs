/*
 * Exposes the integration data sources available in the client. It lists the registered data
 * source types, lists the provider entries the current user may use, and runs SQL against a named
 * entry. A name is resolved by matching it against ProviderSources, checking that a registered
 * DataSource has the same provider type name, and resolving that type from the Unity container.
 * Query results come back as a DataTable or are published through the event aggregator for
 * display. Each property queries the container and services again on every access, so nothing is
 * cached between calls.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.DataHelper;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PriraVik.Desktop.Link.CSharpActions.Services
{
    public class IntegrationDataSource : IToolboxIntegrationDatabases
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        IApplicationCommands _Commands = null;

        public IntegrationDataSource(IEventAggregator eventAggregator, IUnityContainer container, IApplicationCommands commands )
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Commands = commands;
        }

        /// <summary>
        /// Builds a new list on each get from the data source provider service, ordered by Name, so
        /// callers can reorder or change the list without touching the service's collection.
        /// </summary>
        public List<DataSource> Providers
        {
            get
            {
                List<DataSource> list = new List<DataSource>();

                IDataSourceProviderService providerService = _Container.Resolve<IDataSourceProviderService>();

                foreach (DataSource ds in providerService.DataSourceProviders)
                {
                    list.Add(ds);
                }

                List<DataSource> sortedList = list.OrderBy(k => k.Name).ToList();

                return sortedList;
            }
        }

        public void DisplayRecords(string sql, string connectionName)
        {
                DataTable dt = GetRecords(sql, connectionName);

                // The payload title is the connection name followed by " Records", so "Sales" is
                // shown as "Sales Records".
                _EventAggregator.GetEvent<DisplayDataTableEvent>().Publish(new DisplayDataTablePayload(){ Table = dt, TableName = connectionName + " Records" });
        }

        /// <summary>
        /// Resolves the name through DataSource, which throws when no matching provider exists,
        /// then delegates to the overload that checks the SQL.
        /// </summary>
        public DataTable GetRecords(string sql, string connectionName)
        {
            IDataSource source = DataSource(connectionName);
            return GetRecords(sql, source);
        }

        public void RunCommand(string sql, string connectionName)
        {
            IDataSource source = DataSource(connectionName); 
            RunCommand(sql, source);
        }

        /// <summary>
        /// Rejects null or empty SQL and a null source with an exception before the statement is
        /// handed to the source.
        /// </summary>
        public void RunCommand(string sql, IDataSource source)
        {

            if (string.IsNullOrEmpty(sql))
                throw new Exception("SQL can not be empty or NULL.");

            if (source == null)
                throw new Exception("Data Source is NULL please submit a valid data source.");


            source.RunCommand(sql); 
        }

        public DataTable GetRecords(string sql, IDataSource source)
        {
            if (string.IsNullOrEmpty(sql))
                throw new Exception("SQL can not be empty or NULL.");

            if (source == null)
                throw new Exception("Data Source is NULL please submit a valid data source.");

            return source.GetRecords(sql);
        }



        /// <summary>
        /// Succeeds only when the name matches a ProviderSource and a registered DataSource has a
        /// ProviderType whose FullName equals that entry's ProviderType string. Otherwise it
        /// throws, with the requested name in the message. The container resolves the named type,
        /// and the matched entry is assigned to Provider before the instance is returned.
        /// </summary>
        public IDataSource DataSource(string name)
        {
            ProviderSource prov = Provider(name);

            if (prov != null && Providers.Count(k=>k.ProviderType.FullName == prov.ProviderType) > 0)
            {
                DataSource source = Providers.First(k => k.ProviderType.FullName == prov.ProviderType);

                Type providerType = GetTypes.ReturnType(prov.ProviderType);

                IDataSource ds = (IDataSource)_Container.Resolve(providerType);

                ds.Provider = prov;

                return ds;
            }
            else
                throw new Exception("Unable to find the integration data provider `" + name + "` please check the name.");
        }

        public ProviderSource Provider(string name)
        {
            // The input is upper-cased and trimmed, but stored names are only upper-cased. So "
            // sales " matches a stored "Sales", while a stored " Sales" would not match. With
            // duplicates the first entry wins, and null means no match.
            string n = name.ToUpper().Trim();

            if (ProviderSources.Count(k => k.Name.ToUpper() == n)>0)
                return ProviderSources.First(k => k.Name.ToUpper() == n);

            return null;
        }

        public List<ProviderSource> ProviderSources
        {
            get
            {
                List<ProviderSource> items = new List<ProviderSource>();

                List<string> names = new List<string>();

                // Any exception inside is swallowed. The property then returns whatever had been
                // copied into items, which is empty unless the failure happens in the final copy
                // loop.
                try
                {
                    IProviderSourceProvider _integrationProvider = _Container.Resolve<IProviderSourceProvider>();

                    // Asks for active entries only and passes no user id, so visibility depends on
                    // the group ids collected below. An unauthenticated user contributes an empty
                    // group list.
                    bool activeOnly = true;

                    int? userId = null;

                    IUser user = _Container.Resolve<IUser>();

                    List<int> groups = new List<int>();

                    if (user.IsAuthenticated)
                    {
                        foreach (PriraVik.Client.Infrastructure.Authentication.Group g in user.Groups)
                            if (g.GroupId != null)
                                groups.Add((int)g.GroupId);
                    }

                    List<ProviderSource> list = new List<ProviderSource>();

                    list = _integrationProvider.GetItemNames(userId, groups, activeOnly);

                    // Sets ProviderName on each entry whose ProviderType equals a registered
                    // DataSource's type FullName, using that DataSource's Name. Entries with no
                    // matching type keep the ProviderName the provider returned.
                    foreach (DataSource ds in Providers)
                    {
                        if (ds != null && ds.ProviderType != null)
                        {
                            string viewName = ds.ProviderType.FullName;

                            foreach (ProviderSource source in list.Where(k => k.ProviderType == viewName))
                            {
                                source.ProviderName = ds.Name;
                            }
                        }
                    }

                    foreach (ProviderSource source in list)
                    {
                        items.Add(source);
                        names.Add(source.Name);
                    }



                }
                catch (Exception)
                {

                }

                return items;
            }
        }



        /// <summary>
        /// Lists the Name of each ProviderSources entry in the same order, so the result is empty
        /// when that lookup fails.
        /// </summary>
        public List<string> ProviderNames
        {
            get
            {
                List<ProviderSource> list = ProviderSources;

                List<string> names = new List<string>();

                foreach (ProviderSource source in ProviderSources)
                {
                    names.Add(source.Name);
                }

                return names;
            }
        }
    }
}
