/*
 * Keeps two in-memory caches of translations: saved translations from the database and custom
 * translations stored as global settings. The constructor starts a background load and subscribes
 * to ReloadSavedTranslationsEvent, so each publish repeats the same load on a new
 * BackgroundWorker. Both lists are replaced whole when a load assigns them, and they are null
 * until the first load sets them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;

using PriraVik.DataHelper.Translation;

namespace PriraVik.Client.Infrastructure
{
    public class SavedScriptsAndTranslationService : ISavedScriptsAndTranslationService
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #region ISavedScriptsAndTranslationService Members

        private List<CustomTranslation> _ScriptedTranslations;
        /// <summary>
        /// Scripted Translations are loaded from the Database
        /// </summary>
        public List<CustomTranslation> ScriptedTranslations
        {
            get { return _ScriptedTranslations; }
            private set { _ScriptedTranslations = value; }
        }

        private List<SavedTranslation> _SavedTranslations;

        /// <summary>
        /// Translations are loaded from the Database
        /// </summary>
        public List<SavedTranslation> SavedTranslations
        {
            get { return _SavedTranslations; }
            private set { _SavedTranslations = value; }
        }
        #endregion ISavedScriptsAndTranslationService Members

        #region class methods

        public SavedScriptsAndTranslationService(IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            ReloadSavedScripts();

            _EventAggregator.GetEvent<ReloadSavedTranslationsEvent>().Subscribe(ReloadSavedScripts);
        }

        /// <summary>
        /// The string parameter matches the event payload so this method can be the subscriber; its
        /// value is ignored. Each call creates a new worker, so reloads can overlap, and whichever
        /// assignment runs last is the one kept.
        /// </summary>
        private void ReloadSavedScripts(string k = "")
        {
            System.ComponentModel.BackgroundWorker backgroundWorker = new System.ComponentModel.BackgroundWorker();
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = false;

            backgroundWorker.DoWork +=
                delegate(object s, System.ComponentModel.DoWorkEventArgs args)
            {
                // Saved translations load first; if that throws, the scripted load is skipped for
                // this run and the exception arrives in RunWorkerCompleted as args.Error.
                LoadSavedTranslations();
                LoadScriptedTranslations();
            };

            backgroundWorker.RunWorkerCompleted += 
                delegate(object s, System.ComponentModel.RunWorkerCompletedEventArgs args)
            {
                // Errors are only logged, and only when a logger was injected; any list not yet
                // assigned in this run keeps its previous value.
                if (args.Error != null && _Logger != null)
                    _Logger.Log("Error loading saved translations: " + args.Error.Message, "Shell", Priority.High, 0, TraceEventType.Error);
            };

            backgroundWorker.RunWorkerAsync();
        }

        private void LoadSavedTranslations()
        {
            ISavedTranslations db = _Container.Resolve<ISavedTranslations>();
            _SavedTranslations = db.LoadTranslations();
        }

        private void LoadScriptedTranslations()
        {
            // With no container or settings store, the scripted list becomes empty rather than
            // staying null.
            List<CustomTranslation> scripted = new List<CustomTranslation>();

            // Check to see if the setting object exists.
            if (_Container == null)
            {
                _ScriptedTranslations = scripted;
                return;
            }

            ISettingsFileStore SettingsFileStore = _Container.Resolve<ISettingsFileStore>();
            if (SettingsFileStore == null)
            {
                _ScriptedTranslations = scripted;
                return;
            }

            // The search asks for global-level settings whose type and subtype are both
            // CustomTranslation's full name.
            SettingFile SettingsSearch = new SettingFile();
            SettingsSearch.ObjectSubType = typeof(CustomTranslation).FullName;
            SettingsSearch.ObjectType = typeof(CustomTranslation).FullName;
            SettingsSearch.UserLevel = SettingFile.SaveLevel.global;

            List<CustomTranslation> Translations = 
                SettingsFileStore.GetAll<CustomTranslation>(SettingsSearch, null);

            // Copied into a fresh list so the cache does not hold the list object returned by the
            // store.
            foreach(CustomTranslation t in Translations)
                scripted.Add(t);

            _ScriptedTranslations = scripted;
        }
        #endregion class methods
    }
}
