/*
 * Base for integration events that keep two translation lists loaded: saved translations from an
 * ISavedTranslations provider, and scripted CustomTranslation records from the settings file
 * store. Both lists are loaded in the constructor and reloaded each time
 * ReloadSavedTranslationsEvent is published, and each reload replaces the previous lists.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper.Translation;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Wizard
{
    public abstract class BaseIntegrationEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private List<CustomTranslation> _ScriptedTranslations;
        private List<SavedTranslation> _SavedTranslations;

        public BaseIntegrationEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            ReloadSavedScripts();
            // Subscribes only after the first load, and the event's string payload is ignored.
            _EventAggregator.GetEvent<ReloadSavedTranslationsEvent>().Subscribe(ReloadSavedScripts);
        }
        
        private void ReloadSavedScripts(string k = "")
        {
            // Saved translations load first; if that throws, the scripted list is not reloaded.
            LoadSavedTranslations();
            LoadScriptedTranslations();
        }
        private void LoadScriptedTranslations()
        {
            _ScriptedTranslations = new List<CustomTranslation>();
            // A null container or store leaves an empty list rather than failing.
            if (_Container == null) return;
            var file = _Container.Resolve<ISettingsFileStore>();
            if (file == null) return;
            // Asks for every record stored at the global level whose type and subtype are both
            // CustomTranslation's full name.
            var parameters = new SettingFile();
            parameters.ObjectSubType = typeof(CustomTranslation).FullName;
            parameters.ObjectType = typeof(CustomTranslation).FullName;
            parameters.UserLevel = SettingFile.SaveLevel.global;
            var records = file.GetAll<CustomTranslation>(parameters);
            foreach (var cc in records)
                _ScriptedTranslations.Add(cc);
        }

        private void LoadSavedTranslations()
        {
            // A null container or provider throws here, from the constructor or from a reload.
            var provider = _Container.Resolve<ISavedTranslations>();
            _SavedTranslations = provider.LoadTranslations();
        }
    }
}
