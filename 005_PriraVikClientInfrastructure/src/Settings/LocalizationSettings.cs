/*
 * Declares the per-user, locally persisted locale group: language, locale, date format and country
 * code, each edited on a custom setup screen. Initialize registers the four items with their
 * starting strings. The constructors only attach an optional settings provider afterwards.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Compression;
using PriraVik.Encryption;
using PriraVik.Logging;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.Settings
{
    public partial class LocalizationSettings : BaseSettingClass
    {
        #region Keys

        public const string Key_Language = "LanguageCode_20170417_NZ";

        public const string Key_LocaleCode = "LocaleCode_20170417_NZ";

        public const string Key_DateFormat = "DateFormat_20170417_NZ";

        public const string Key_CountryCode = "CountryCode_20170417_NZ";        

        #endregion
        #region Constructor

        public LocalizationSettings(ISettingsProvider provider)
        {
            Initialize();
            SettingsProvider = provider;
        }

        public LocalizationSettings()
        {
            Initialize();
        }

        #endregion
        #region Initialize

        public void Initialize()
        {
            ModuleName = "Locale";
            ImagePackPath = "/PriraVik.Desktop.Client;component/Views/Images/Language.png";
            EncryptedCollection = false;
            GlobalSettings = false;
            CustomSetupScreen = true;
            PersistLocal = true;
            // The order of Keys differs from the order of the AddItem calls, but both must contain
            // the same four constants.
            Keys = new[] { Key_Language, Key_DateFormat, Key_LocaleCode, Key_CountryCode };
            // Language, date format and country pass a non-empty sixth argument (EN, MM/dd/yyyy,
            // US), while the locale code passes an empty string.
            AddItem(Key_Language, "Language Code", ModuleName, false, "", "EN", SettingsImplementationLevel.User , typeof(string), customSetupScreen: true);
            AddItem(Key_LocaleCode, "Locale Code", ModuleName, false, "", "", SettingsImplementationLevel.User, typeof(string), customSetupScreen: true);
            AddItem(Key_DateFormat, "Date Format", ModuleName, false, "", "MM/dd/yyyy", SettingsImplementationLevel.User , typeof(string), customSetupScreen: true);
            AddItem(Key_CountryCode, "Country Code", ModuleName, false, "", "US", SettingsImplementationLevel.User, typeof(string), customSetupScreen: true);
        }

        #endregion

    }
}
