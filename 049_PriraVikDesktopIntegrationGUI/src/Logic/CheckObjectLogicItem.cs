/*
 * Supplies a "Check Item Values" entry for the logic-item contract. It names the view model that
 * edits the entry, the settings type it expects, and an evaluation method. The constructor stores
 * the injected services and resolves the saved scripts and translation service from the container
 * right away, so that service must be registered before this item is built. Evaluation returns
 * false for every input. When the settings object's runtime type is exactly
 * CheckObjectLogicItemSettings, it is cast, and any exception during that step is logged.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Serialization;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;

using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.DataHelper.TranslationMethods;

using Point = System.Windows.Point;

namespace PriraVik.Desktop.Integration.GUI.Logic
{
    public class CheckObjectLogicItem : ILogicItem
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;
        private ISavedScriptsAndTranslationService _scripts = null;

        public CheckObjectLogicItem(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            _scripts = _Container.Resolve<ISavedScriptsAndTranslationService>();
        }

        #region ILogicProcessor Members

        public Type ControlForEditing
        {
            get 
            {
                return typeof(CheckObjectValuesLogicViewModel);
            }
        }

        public string Description
        {
            get 
            {
                return "Check Item Values"; 
            }
        }

        public Type SettingType
        {
            get { return typeof(CheckObjectLogicItemSettings); }
        }

        /// <summary>
        /// Values is taken by reference but is neither read nor changed here; null settings give
        /// false at once.
        /// </summary>
        public bool ProcessLogicEvent(ref Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null)
            {
                return false;
            }
            // Exact type equality rather than an is test, so an object of a type derived from the
            // settings class is not cast and falls through to false.
            if (persistedSettings.GetType() == SettingType)
            {
                try
                {
                    CheckObjectLogicItemSettings s = (CheckObjectLogicItemSettings)persistedSettings;
                }
                catch (Exception e)
                {
                    // The error is logged under the module's display name with high priority, and
                    // the method then falls through to false.
                    _Logger.Log("Action error" + e.Message, ModuleName.Name, Priority.High, 43, TraceEventType.Error);
                }
            }

            return false;
        }

        public Type EditingType
        {
            get { return typeof(string); }
        }

        #endregion
    }
}
