/*
 * Declares a user-level settings collection for the "Rates Module" with three items: a free-text
 * entry, a pick list of three menu items, and a third item labelled as a password key. Both
 * constructors follow the same order as the other setting classes: Initialize first, then the
 * provider when one is given.
 */
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Desktop.Rating.Services
{
    public class YourSettings : BaseSettingClass
    {
        public const string Key_YourName = "a32062ab-94e2-4974-8896-ce0da3e1cdfd";
        public const string Key_YourName1 = "09587412-18b8-4de6-b7cc-454702151933";
        public const string Key_YourName2 = "e019a4cc-a4f0-465f-aebd-df03b1bc88ee";

        public YourSettings(PriraVik.Client.Infrastructure.DataProviders.ISettingsProvider provider)
        {
            Initialize();
            SettingsProvider = provider;
        }

        public YourSettings()
        {
            Initialize();
        }

        public void Initialize()
        {
            // The first entry, "Item 1", is the same string passed with the pick-list item below.
            string[] menuItems = new string[] { "Item 1", "Item 2", "Item 3" };

            ModuleName = "Rates Module";
            EncryptedCollection = false;
            GlobalSettings = false;
            // Each registered key gets one item below.
            Keys = new string[] { Key_YourName, Key_YourName1, Key_YourName2 };
            AddItem(Key_YourName, "Your Key 1", ModuleName, false, "", "", SettingsImplementationLevel.UserLevelSettings, typeof(string),
                    null, false, false);
            // Uses Key_YourName2, so the first two items have separate keys.
            AddItem(Key_YourName2, "Your Key 2 Selection", ModuleName, false, "Item 1", "", SettingsImplementationLevel.UserLevelSettings, typeof(string[]),
                    menuItems, false, false);
            // This is the only item that passes true as the fourth AddItem argument. Its key is
            // second in Keys, even though the item is added last.
            AddItem(Key_YourName1, "Your Password Key", ModuleName, true, "", "", SettingsImplementationLevel.UserLevelSettings, typeof(string), 
                    null, false, false);
        }
    }
}
