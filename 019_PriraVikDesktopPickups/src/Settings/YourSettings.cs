/*
 * Defines three string settings for the Pickups Module, each keyed by a fixed GUID string: a plain
 * text value, a drop-down choice among three items defaulting to Item 1, and a masked password
 * value. The settings are neither encrypted nor global. Both constructors run Initialize, and the
 * constructor that takes a provider assigns SettingsProvider only after that.
 */
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Desktop.Pickups.Settings
{
    public class YourSettings : BaseSettingClass
    {
        public const string Key_YourName = "069b9e5b-1b80-4415-904b-6af2abaeac28";
        public const string Key_YourName1 = "a0cd0e0f-52b2-4ad8-ab2d-63a6c2b74549";
        public const string Key_YourName2 = "1d02cb4c-20f0-418f-8d82-316ecda3c48f";

        /// <summary>
        /// Initialize runs before SettingsProvider is assigned, so Initialize cannot rely on the
        /// provider.
        /// </summary>
        public YourSettings(ISettingsProvider provider)
        {
            Initialize();
            this.SettingsProvider = provider;
        }

        public YourSettings()
        {
            Initialize();
        }

        public void Initialize()
        {
            // Define your settings Here
            ModuleName = "Pickups Module"; // Provide a module name to filter per module
            EncryptedCollection = false;
            GlobalSettings = false;

            // Keys lists all three keys, in a different order from the AddItem calls below.
            this.Keys = new string[] { Key_YourName, Key_YourName1, Key_YourName2 };
            string[] items = new string[] { "Item 1", "Item 2", "Item 3" };

            // The first two items have their own keys.
            AddItem(Key_YourName, "Your Key 1", ModuleName, false, "", "", SettingsImplementationLevel.RecipientAndAdministrator, typeof(string));          // Adds a setting
            AddItem(Key_YourName2, "Your Key 2 Selection", ModuleName, false, "Item 1", "", SettingsImplementationLevel.RecipientAndAdministrator, typeof(string[]), items);  // Drop down list
            AddItem(Key_YourName1, "Your Password Key", ModuleName, true, "", "", SettingsImplementationLevel.RecipientAndAdministrator, typeof(string));           // Password asterisks
        }
    }

}
