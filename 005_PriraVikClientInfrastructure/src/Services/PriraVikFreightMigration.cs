/*
 * Stores a single machine-wide flag that records whether freight accounts have already been
 * checked for migration. Both accessors resolve the migration settings object from the Unity
 * container. Each use loads it at machine level for this machine's name, so nothing is cached
 * between calls.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;

namespace PriraVik.Client.Infrastructure.Services
{
    public class PriraVikFreightMigration : IPriraVikFreightMigration
    {
         #region Private
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        #endregion

        #region Constructors
        public PriraVikFreightMigration(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _Container = container;
            _EventAggregator = eventaggregator;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// True if a check has already been made for PriraVik Freight formerly named Catalog Accounts
        /// </summary>
        public bool AccountsMigrated
        { 
            get
            {
                // Each read loads from storage again instead of returning a cached value.
                PriraVikFreightAccountsMigratedSettings settings = _Container.Resolve<PriraVikFreightAccountsMigratedSettings>();
                settings.Load(SettingsImplementationLevel.Machine,Environment.MachineName);
                return settings.Migrated;
            }
            set
            {
                PriraVikFreightAccountsMigratedSettings settings = _Container.Resolve<PriraVikFreightAccountsMigratedSettings>();
                // Loading before assigning means the save writes back the loaded settings with
                // only Migrated changed in memory.
                settings.Load(SettingsImplementationLevel.Machine, Environment.MachineName);
                settings.Migrated = value;
                // The save uses the same machine-level scope the getter loads from.
                settings.Save(SettingsImplementationLevel.Machine, Environment.MachineName);
            }
        }
        #endregion
    }
}
