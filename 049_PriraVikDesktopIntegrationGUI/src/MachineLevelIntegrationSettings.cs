using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Desktop.Integration.GUI
{

    /// <summary>
    /// Machine-level integration settings.
    /// </summary>
    public class MachineLevelIntegrationSettings : BaseSettingClass
    {
        #region Keys

        /// <summary>
        /// Key for the enabled setting.
        /// </summary>
        public const string Key_Enabled = "UsrLvlLinkPrfl_Enabled";
        /// <summary>
        /// Key for the Profile Name setting.
        /// </summary>
        public const string Key_ProfileName = "usrLvlLinkPrfl_Name";

        /// <summary>
        /// Link User Level Settings name.
        /// </summary>
        public const string SETTINGS_NAME = "Link User Level Settings";

        #endregion

        #region Constructors and Initialization

        /// <summary>
        ///  Initialize the object with the supplied provider.
        /// </summary>
        /// <remarks>Used for custom providers.</remarks>
        /// <param name="provider">Provider to use for getting/setting settings</param>
        public MachineLevelIntegrationSettings(ISettingsProvider provider)
        {
            // Initialize runs first, so the items exist before the provider is assigned.
            Initialize();
            SettingsProvider = provider;
        }

        /// <summary>
        ///  Initialize the object.
        /// </summary>
        /// <remarks>Used for init.</remarks>
        public MachineLevelIntegrationSettings()
        {
            Initialize();
        }

        /// <summary>
        /// Standard init function.
        /// </summary>
        public void Initialize()
        {
            ModuleName = SETTINGS_NAME;
            EncryptedCollection = false;
            // Not global, and both items are Machine level, so each machine keeps its own enabled
            // flag and profile name.
            GlobalSettings = false;
            CustomSetupScreen = true;

            // The key strings are matched exactly as written, including the different casing of
            // their first letters.
            Keys = new[] { Key_Enabled, Key_ProfileName};

            // The default is the string "false", typed as bool, so the feature starts disabled.
            // The profile name defaults to "Default".
            AddItem(Key_Enabled, "Enabled", ModuleName, false, "false", "", SettingsImplementationLevel.Machine, typeof(bool), null, false, false);
            AddItem(Key_ProfileName, "Profile Name", ModuleName, false, "Default", "", SettingsImplementationLevel.Machine, typeof(string), null, false, false);
        }

        #endregion
    }
}
