/*
 * Registers one user-level setting under a fixed key, with SettingFileType.Global's name as its
 * default. The setting is neither encrypted nor persisted locally, and it uses a custom setup
 * screen.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using Unity;

namespace PriraVik.Client.Infrastructure.Settings
{
    public class FSMSDefaultServerSettings : BaseSettingClass
    {
        public const string FSMSDefaultServersGlobalKey = "FSMSDftSrv-860180A-32FF-4D29-9B24-5A1837BF";

        public FSMSDefaultServerSettings(ISettingsProvider provider, IUnityContainer container)
        {
            Initialize();
            SettingsProvider = provider;
            Container = container;
            CustomSetupScreen = true;

        }

        /// <summary>
        /// This constructor leaves SettingsProvider unset and only records the container.
        /// </summary>
        public FSMSDefaultServerSettings(IUnityContainer container)
        {
            Initialize();
            Container = container;
            CustomSetupScreen = true;

        }

        public void Initialize()
        {

            ModuleName = "FSMS Default Server Settings";
            EncryptedCollection = false;
            PersistLocal = false;
            CustomSetupScreen = true;
            GlobalSettings = false;

            Keys = new string[] { FSMSDefaultServersGlobalKey };



            // The default value is the enum name as a string, while the declared type is
            // SettingFileType.
            AddItem(
                FSMSDefaultServersGlobalKey,
                "FSMS Default Server Settings Saved",
                ModuleName,
                false,
                SettingFileType.Global.ToString(),
                "",
                SettingsImplementationLevel.User,
                typeof(SettingFileType),
                null, true, false);



        }
    }

}
