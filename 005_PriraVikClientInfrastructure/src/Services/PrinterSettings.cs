/*
 * Serves printer settings for the current machine. The settings are loaded lazily from a
 * Settings.PrinterSettings resolved through the Unity container. They are loaded again whenever a
 * SettingsSaved event is published. Each Reload resolves the object again and loads it at the
 * Machine level, keyed by the machine name, so the settings differ per machine rather than per
 * user.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;

namespace PriraVik.Client.Infrastructure.Services
{
    public class PrinterSettings : IPrinterSettings
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        Settings.PrinterSettings _printerSettings;

        public PrinterSettings(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container =container;
            _Logger=logger;
            _SecurityRegistry = securityRegistry;
            // Subscribing in the constructor means that any settings save after construction
            // replaces the cached settings.
            _EventAggregator.GetEvent<SettingsSaved>().Subscribe(ReloadSettings);
        }

        public Printers Printers
        {
            get { 
                // The first access loads the settings, and later accesses reuse them until the
                // next reload.
                if (_printerSettings == null)
                    Reload();
                return _printerSettings.GetPrinters(); 
            }

        }

        /// <summary>
        /// The event's string payload is ignored, so every save triggers a full reload.
        /// </summary>
        private void ReloadSettings(string s)
        {
            Reload();
        }

        public void Reload()
        {
            _printerSettings = _Container.Resolve<Settings.PrinterSettings>();

            var machineName = Environment.MachineName;
            _printerSettings.Load(SettingsImplementationLevel.Machine, machineName);
        }

    }
}
