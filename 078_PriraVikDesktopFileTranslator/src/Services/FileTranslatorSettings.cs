/*
 * Defines the file translator module's settings: one boolean setting, stored under
 * Key_FileTranslator and defaulting to "false", that says whether the file translator is shown.
 * The setting is unencrypted, not global, and uses a custom setup screen.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.File.Translator;
using PriraVik.Desktop.File.Translator.Services;
using Microsoft.Practices.ObjectBuilder2;

namespace PriraVik.Desktop.File.Translator.Services
{
    public class FileTranslatorSettings : BaseSettingClass
    {

        #region Constants
        /// <summary>
        /// Whether the file translator is shown.
        /// </summary>
        public const string Key_FileTranslator = "FileTranslator_Show";
        #endregion

        #region Constructor
        /// <summary>
        /// Initialize runs before the provider is assigned, so SettingsProvider is still unset
        /// while the key and its item are registered.
        /// </summary>
        public FileTranslatorSettings(ISettingsProvider provider) { Initialize(); SettingsProvider = provider; }
        public FileTranslatorSettings() { Initialize(); }
        #endregion

        #region Methods
        public void Initialize()
        {
            ModuleName = "File Translator Module";
            EncryptedCollection = false;
            GlobalSettings = false;
            CustomSetupScreen = true;
            Keys = new[]
                {
                    Key_FileTranslator
                };
            // The default is passed as the string "false", while typeof(bool) gives the setting's
            // value type.
            AddItem(Key_FileTranslator, "Show File Translator", ModuleName, false, "false", "", Client.Infrastructure.Settings.SettingsImplementationLevel.Normal, typeof(bool));
        }
        #endregion
    }
}
