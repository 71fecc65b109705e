/*
 * Registers a logic item that checks a field value against a file. Its settings are
 * LogicFileFieldValueSettings, and it reuses the same editor view model as FieldLogicItem. The
 * constructor stores the shared dependencies and resolves the saved scripts and translation
 * service from the container at construction time.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.Win32;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Logics
{
    public class FileContainsValueLogicItem : ILogicItem
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;
        ISavedScriptsAndTranslationService _scripts = null;

        public FileContainsValueLogicItem(
            IEventAggregator eventaggregator
            , IUnityContainer container
            , ILogger logger
            , IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _scripts = _Container.Resolve<ISavedScriptsAndTranslationService>();
        }

        /// <summary>
        /// This is the same editor view model that FieldLogicItem uses.
        /// </summary>
        public Type ControlForEditing => typeof(FieldLogicEventEditorPopupViewModel);

        public string Description => "Check field value against file";

        public Type SettingType => typeof(LogicFileFieldValueSettings);

        /// <summary>
        /// The result is false when persistedSettings is null. The type check compares against
        /// LogicFileFieldValueSettings exactly, so a derived settings type does not count as a
        /// match.
        /// </summary>
        public bool ProcessLogicEvent(ref Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null)
                return false;
            else
            {
                if (persistedSettings.GetType() == SettingType)
                {
                }
                return false;
            }
        }

        public Type EditingType => typeof(string);
    }
}
