/*
 * Declares the per-user Default Modules group with one string item, edited on a custom setup
 * screen. The constructors run Initialize first and may then attach a settings provider.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Compression;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.Settings
{
    public partial class StartupModuleSettings : BaseSettingClass
    {
        #region Constants
        public const string SplitConstant = "~^~";

        #endregion

        #region Keys

        /// <summary>
        /// The key string is the item's identity. Keys and AddItem must both use this constant.
        /// </summary>
        public const string Key_DefaultModule = "DftModule-6b5244396030";


        #endregion
        #region Constructor

        public StartupModuleSettings(ISettingsProvider provider)
        {
            Initialize();
            SettingsProvider = provider;
        }

        public StartupModuleSettings()
        {
            Initialize();
        }

        #endregion
        #region Initialize

        public void Initialize()
        {
            ModuleName = "Default Modules";
            ImagePackPath = "/PriraVik.Desktop.Client;component/Views/Images/StartFlag.png";
            EncryptedCollection = false;
            GlobalSettings = false;
            CustomSetupScreen = true;
            Keys = new[] { Key_DefaultModule };
            // Unlike the locale groups, this group never sets PersistLocal, so it keeps its
            // base-class value.
            AddItem(Key_DefaultModule, "Default Modules", ModuleName, false, "", "", SettingsImplementationLevel.User, typeof(string), customSetupScreen: true);
        }


        #endregion
    }
}
