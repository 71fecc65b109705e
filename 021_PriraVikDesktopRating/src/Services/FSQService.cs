/*
 * Keeps the FSQ test-environment settings current. The constructor subscribes to the
 * login-completed and settings-saved events, and both handlers lead to LoadSettings. LoadSettings
 * resolves the named settings collection from the container and loads it at application level for
 * this machine. It caches the enabled flag and the test-environment value, then publishes that
 * value on ReloadSettingsEvent so listeners can react.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Rating.Events;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;

namespace PriraVik.Desktop.Rating.Services
{
    public class FSQService : IFSQService
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private bool _FSQSettingsEnabled;
        private string _FSQTestEnvir = String.Empty;

        public FSQService(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _FSQSettingsEnabled = false;

            // These two subscriptions mean the settings are read once after login and again every
            // time settings are saved; both handlers ignore the string payload.
            _EventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe(InitializeAfterLogin);
            _EventAggregator.GetEvent<SettingsSaved>().Subscribe(LoadSettings);
        }

        private void InitializeAfterLogin(
                       string s)
        {
            LoadSettings();
        }

        private void LoadSettings(
                       string s = "")
        {
            SettingsImplementationLevel selectedLevel = SettingsImplementationLevel.ApplicationLevelSettings;
            string entityName = System.Environment.MachineName;
            // The resolve name is the same string that FSQSettings assigns as its ModuleName, so
            // the two must stay identical.
            ISettingsCollection rates2Settings = _Container.Resolve<ISettingsCollection>("Rates FSQ Test Environment");
            
            // When nothing comes back, loading and publishing are skipped and the cached values
            // from the previous load are kept.
            if (rates2Settings != null)
            {
                rates2Settings.Load(selectedLevel, entityName);
                // First throws if no item carries the key, so both keys must be present in the
                // loaded collection.
                _FSQSettingsEnabled = rates2Settings.Values.First(k => k.Key == FSQSettings.Key_Enabled).ValueBool;
                _FSQTestEnvir = rates2Settings.Values.First(k => k.Key == FSQSettings.Key_TestEnvironment).Value;
                // Subscribers receive the raw pick-list text, which can still be "Select" if no
                // environment was chosen.
                _EventAggregator.GetEvent<ReloadSettingsEvent>().Publish(_FSQTestEnvir);
            }
        }
    }
}
