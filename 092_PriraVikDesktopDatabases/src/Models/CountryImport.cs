/*
 * Loads imported country rows into the location store. Import accepts only a CountryImportModel.
 * It copies the code and name into a Country, maps PostalAware to ZipCityLookup, and passes the
 * result to the ILocationProvider's Country_Insert. PurgeSource removes all countries through
 * Country_DeleteAll. Rejected input is logged when logging is on and then thrown, so a caller
 * importing many rows decides whether to stop.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Desktop.Databases.Views;
using PriraVik.BusinessObjects;
using System;
using System.Windows;
using PriraVik.Languages;
using PriraVik.Client.Infrastructure.DataProviders;
namespace PriraVik.Desktop.Databases.Models
{
    public class CountryImport : ICountryImport, IImportableProvider
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        public CountryImport(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public void Import(object a, int? user, int? group)
        {
            // The provider is resolved before the null check, so the container is consulted even
            // for input that is then refused.
            ILocationProvider provider = _Container.Resolve<ILocationProvider>();
            if (a == null)
            {
                throw new Exception("cannot null object into the data store");
            }

            if (a is CountryImportModel)
            {
                CountryImportModel country = (CountryImportModel)a;
                Country c = new Country();
                c.Code = country.Code;
                c.Name = country.Name;
                // PostalAware defaults to false in the import model, so a row that never sets it
                // is stored with ZipCityLookup false.
                c.ZipCityLookup = country.PostalAware;
                provider.Country_Insert(c);
            }
            else
            {
                LogItem("cannot import " + a.GetType()?.ToString() + " into a data store made for Models.CountryImportModel", Priority.High, TraceEventType.Error, 2);
                throw new Exception("cannot import " + a.GetType()?.ToString() + " into a data store made for Models.CountryImportModel");
            }
        }

        /// <summary>
        /// Deletes every country, whatever user, group or additional type is passed in.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDatabaseType)
        {
            ILocationProvider provider = _Container.Resolve<ILocationProvider>();
            provider.Country_DeleteAll();
        }

        /// <summary>
        /// Nothing is written when no logger was injected or logging is disabled.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(message, "Databases", p, id, e);
            }
        }
    }
}
