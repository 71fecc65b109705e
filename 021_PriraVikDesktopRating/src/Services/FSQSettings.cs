/*
 * Defines the settings collection that the FSQ service reads. It holds two application-level items
 * under the module name "Rates FSQ Test Environment": an enabled flag and a pick list of test
 * environments. Both constructors run Initialize, and the provider-taking constructor then assigns
 * SettingsProvider.
 */
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Desktop.Rating.Services
{
    public class FSQSettings : BaseSettingClass
    {
        /// <summary>
        /// FSQService looks up items by these constants, so changing either key also changes which
        /// stored value is found.
        /// </summary>
        public const string Key_TestEnvironment = "FSQTestEnvironment-20171110";
        public const string Key_Enabled = "FSQEnabled-20171110";

        public FSQSettings(PriraVik.Client.Infrastructure.DataProviders.ISettingsProvider provider)
        {
            Initialize();
            SettingsProvider = provider;
        }

        public FSQSettings()
        {
            Initialize();
        }

        public void Initialize()
        {
            // The first entry, "Select", is the same string passed for this item in the AddItem
            // call below.
            string[] TestEnv = new string[] { "Select", "L2_Testing", "L3_Testing", "L6_Testing" };

            ModuleName = "Rates FSQ Test Environment";
            EncryptedCollection = false;
            GlobalSettings = false;
            // Every key listed here gets an item below, and FSQService calls First on each of
            // them, so a key left out would make loading throw.
            Keys = new string[] { Key_Enabled, Key_TestEnvironment };
            AddItem(Key_Enabled, "Enabled", ModuleName, false, "", "", SettingsImplementationLevel.ApplicationLevelSettings, typeof(bool),
                    null, false, false);
            AddItem(Key_TestEnvironment, "LORLEBEX Spot Quote Test Environment", ModuleName, false, "Select", "", SettingsImplementationLevel.ApplicationLevelSettings, typeof(string[]),
                    TestEnv, false, false);
        }
    }
}
