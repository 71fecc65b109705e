/*
 * Holds the current country, language, locale and date-format settings and applies them to the
 * current thread's UI culture. The values come from a localization settings collection stored at
 * machine level under this machine's name. Reload reads that collection through the Unity
 * container, ReloadWithoutContainer builds one directly, and both pass it to SetSettings, which
 * copies the four recognized keys into the properties. SetCulture reloads first and then builds
 * the culture name. Set writes new values back to storage without changing the in-memory
 * properties.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;

using System.Globalization;
using System.Threading;

namespace PriraVik.Client.Infrastructure.Services
{
    public class LocaleService : ILocaleService
    {
        #region Private
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        #endregion

        #region Public Properties
        private string _LanguageCode;
        private string _DateFormat;
        private string _LocaleCode;
        private string _CountryCode;
        /// <summary>
        /// Unlike the other three properties, CountryCode has a public setter, so callers can
        /// change it without going through storage.
        /// </summary>
        public string CountryCode
        {
            get { return _CountryCode; }
            set { _CountryCode = value; }
        }
        public string LanguageCode
        {
            get { return _LanguageCode; }
            private set { _LanguageCode = value; }
        }

        public string LocaleCode
        {
            get { return _LocaleCode; }
            private set { _LocaleCode = value; }
        }

        public string DateFormat
        {
            get { return _DateFormat; }
            private set { _DateFormat = value; }
        }
        #endregion

        #region Private Variables
        private SettingFileType _settingFileType = SettingFileType.Global;
        private SettingsImplementationLevel _level = SettingsImplementationLevel.Global;
        #endregion

        #region Constructors
        /// <summary>
        /// Sets defaults but leaves the container null, so SetCulture takes the
        /// ReloadWithoutContainer path; Reload and Set would fail resolving through a null
        /// container.
        /// </summary>
        public LocaleService()
        {
            LanguageCode = "EN";
            LocaleCode = "";
            DateFormat = "MM/dd/yyyy";
            CountryCode = "US";
        }

        /// <summary>
        /// Leaves the four properties null until Reload or SetCulture loads them.
        /// </summary>
        public LocaleService(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _Container = container;
            _EventAggregator = eventaggregator;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion

        #region Public Functions
        public void SetCulture()
        {
            if(_Container == null)
                ReloadWithoutContainer();
            else
                Reload();

            string cultureCode = "";
            string currentCultureCode = "";

            try
            {
                currentCultureCode = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
                if (System.Threading.Thread.CurrentThread.CurrentUICulture != null)
                    currentCultureCode = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            }
            catch (Exception) { }

            // With no language code the thread culture is left unchanged.
            if (!string.IsNullOrEmpty(LanguageCode))
            {
                // The language is lower-cased and the locale upper-cased, so 'EN' and 'us' give
                // 'en-US', and an empty locale gives just 'en'. A name the CultureInfo constructor
                // does not recognize makes it throw, and nothing here catches that exception.
                cultureCode = LanguageCode.ToLower().Trim();
                if (!string.IsNullOrEmpty(LocaleCode))
                    cultureCode = cultureCode + "-" + LocaleCode.ToUpper().Trim();

                CultureInfo cultureInfo = new CultureInfo(cultureCode);
                // Only the UI culture is replaced; the thread's formatting culture stays as it
                // was.
                System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;

            }
        }

        public void ReloadWithoutContainer()
        {
            LocalizationSettings settings = new LocalizationSettings();
            // Loads machine-level values keyed by this machine's name, the same scope that Reload
            // and Set use.
            settings.Load(SettingsImplementationLevel.Machine, Environment.MachineName);

            SetSettings(settings);
        }

        private void SetSettings(ISettingsCollection settings)
        {
           // A null collection leaves every property as it is. Keys other than the four below are
           // ignored, and each match overwrites its property with the stored value unchanged.
           if (settings != null)
            {
                foreach (SettingItem item in settings.Values)
                {
                    switch (item.Key)
                    {
                        case "DateFormat_20170417_NZ":
                            DateFormat = item.Value;

                            break;
                        case "LocaleCode_20170417_NZ":
                            LocaleCode = item.Value;

                            break;
                        case "LanguageCode_20170417_NZ":
                            LanguageCode = item.Value;

                            break;
                        case "CountryCode_20170417_NZ":
                            CountryCode = item.Value;

                            break;
                    }
                }
            }
        }

        public void Reload()
        {
            ISettingsContext context = _Container.Resolve<ISettingsContext>();
            // Uses the collection registered under the name 'Language'; if the container yields
            // null, nothing is loaded.
            ISettingsCollection oLocalizationSettings = _Container.Resolve<ISettingsCollection>("Language");
            SettingsImplementationLevel level = SettingsImplementationLevel.Machine;
            string machineName = Environment.MachineName;

            if (oLocalizationSettings != null)
            {
                oLocalizationSettings.Load(level, machineName);
                SetSettings(oLocalizationSettings);
            }
        }

        /// <summary>
        /// Needs the container from the injecting constructor. The values are saved, but this
        /// instance's properties are not updated, so Reload or SetCulture must run before they take
        /// effect here.
        /// </summary>
        public void Set(string countryCode, string languageCode, string localeCode, string dateFormat)
        {
            ISettingsContext context = _Container.Resolve<ISettingsContext>();
            ISettingsCollection oLocalizationSettings = _Container.Resolve<ISettingsCollection>("Language");
            SettingsImplementationLevel level = SettingsImplementationLevel.Machine;
            string machineName = Environment.MachineName;

            // Blank or whitespace arguments fall back to US, EN, no locale and MM/dd/yyyy.
            if (string.IsNullOrWhiteSpace(countryCode))
                countryCode = "US";

            if (string.IsNullOrWhiteSpace(languageCode))
                languageCode = "EN";

            if (string.IsNullOrWhiteSpace(localeCode))
                localeCode = "";

            if (string.IsNullOrWhiteSpace(dateFormat))
                dateFormat = "MM/dd/yyyy";

            if (oLocalizationSettings != null)
            {
                oLocalizationSettings.Load(level, machineName);

                // Only items already in the loaded collection are overwritten; a missing key is
                // not added.
                foreach (SettingItem item in oLocalizationSettings.Values)
                {
                    switch (item.Key)
                    {
                        case "DateFormat_20170417_NZ":
                            item.Value = dateFormat;

                            break;
                        case "LocaleCode_20170417_NZ":
                            item.Value = localeCode;

                            break;
                        case "LanguageCode_20170417_NZ":
                            item.Value = languageCode;

                            break;
                        case "CountryCode_20170417_NZ":
                            item.Value = countryCode;

                            break;
                    }
                }

                // Saved to the same machine-level scope it was loaded from.
                oLocalizationSettings.Save(level, machineName);
            }

        }
        #endregion
    }
}
