/*
 * Imports state records into the location data store and purges them. Import accepts only
 * StateImportModel objects: it copies their code, name and country code into a State business
 * object and inserts it through an ILocationProvider resolved from the Unity container. Any other
 * type is logged as an error and rejected with an exception. PurgeSource removes every state
 * through the same provider.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Data.SQLProvider;
using PriraVik.Desktop.Databases.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.ComponentModel;

namespace PriraVik.Desktop.Databases.Models
{
    public class StateImport : IStateImport,
        PriraVik.Client.Infrastructure.DataProviders.IImportableProvider
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="eventaggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        /// <param name="securityRegistry"></param>
        public StateImport(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #region IImportableProvider Members
        /// <summary>
        /// Imports a state model into the Data Store
        /// </summary>
        /// <param name="a"></param>
        /// <param name="user"></param>
        /// <param name="group"></param>
        public void Import(object a, int? user, int? group)
        {
            // The provider is resolved on every call and before the null check, so a container
            // lacking an ILocationProvider registration fails here even for null input.
            ILocationProvider provider = _Container.Resolve<ILocationProvider>();

            if (a == null)
            {
                throw new Exception("cannot null object into the data store");
            }

            if (a is StateImportModel)
            {
                StateImportModel model = (StateImportModel)a;
                PriraVik.BusinessObjects.State state = new BusinessObjects.State();
                state.Code = model.StateCode;
                state.Name = model.Name;
                state.CountryCode = model.CountryCode;

                provider.State_Insert(state);
            }
            else
            {
                // The entry has high priority, error severity and event id 2, and is written only
                // when logging is enabled; the exception below is thrown either way.
                LogItem("cannot import " + a.GetType().ToString() + " into a data store made for Models.StateImportModel",
                    Priority.High,
                    TraceEventType.Error,
                    2);



                throw new Exception("cannot import " + a.GetType().ToString() + " into a data store made for Models.StateImportModel");
            }

        }

        public void PurgeSource(int? user, int? group, object AdditionalDatabaseType)
        {
            ILocationProvider provider = _Container.Resolve<ILocationProvider>();

            provider.State_DeleteAll();
        }
        #endregion

        #region Logger
        /// <summary>
        /// Wrapper around writing to the logger.
        /// 
        /// By setting default values, for most cases, only the message must be specified.
        /// </summary>
        /// <param name="message">the string to be written</param>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            // Entries go to the Databases category; nothing is written when no logger was supplied
            // or logging is disabled.
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                // log a debug entry
                _Logger.Log(message, "Databases", p, id, e);
            }
        }

        #endregion
    }

    /// <summary>
    /// Flat import row for one state; each property carries a Description attribute with a
    /// spaced-out form of its name.
    /// </summary>
    public class StateImportModel
    {
        [Description("State Code")]
        public string StateCode { get; set; }
        [Description("Name")]
        public string Name { get; set; }
        [Description("Country Code")]
        public string CountryCode { get; set; }

        /// <summary>
        /// Contructor
        /// </summary>
        public StateImportModel()
        {
            // Properties start as empty strings, so an unset property is copied into the State as
            // an empty string rather than null.
            StateCode = "";
            Name = "";
            CountryCode = "";
        }
    }
}
