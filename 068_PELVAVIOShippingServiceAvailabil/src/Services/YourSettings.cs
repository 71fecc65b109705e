/*
 * Defines this module's setting entries. Both constructors call Initialize, which fills in the
 * module name and flags, the three keys and one AddItem call per key. The provider constructor
 * assigns SettingsProvider only after Initialize has run.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;

namespace PELVAVIO.Shipping.ServiceAvailability.Services
{
    public class YourSettings : BaseSettingClass
    {
        public const string Key_YourName = "030f83fc-a9a2-4c64-ab3c-1f835676b778";
        public const string Key_YourName1 = "62539359-4817-47dc-81a0-a790212bfd18";
        public const string Key_YourName2 = "dc5d6e64-1ef1-415d-b6c7-2deb8bc6d88f";

        public YourSettings(ISettingsProvider provider)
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
            ModuleName = "PELVAVIO Service Availability Module";
            EncryptedCollection = false;
            GlobalSettings = false;

            // Each key listed in Keys has one item added below.
            Keys = new string[] { Key_YourName, Key_YourName1, Key_YourName2 };

            // These are the choices for the selection setting. Its default, "Item 1", is the first
            // of them.
            string[] Choice = {
                 "Item 1",
                 "Item 2",
                 "Item 3"
            };

            AddItem(Key_YourName, "Your Key 1", ModuleName, false, "", "",
                SettingsImplementationLevel.EndUser, typeof(string), null, false, false);
            // Items are added in the order first key, third key, second key, which differs from
            // their order in Keys.
            AddItem(Key_YourName2, "Your Key 2 Selection", ModuleName, false, "Item 1", "",
               SettingsImplementationLevel.EndUser, typeof(string[]), Choice, false, false);

            // This call differs from the first plain string item only in passing true as its
            // fourth argument.
            AddItem(Key_YourName1, "Your Password Key", ModuleName, true, "", "",
                SettingsImplementationLevel.EndUser, typeof(string), null, false, false);
        }
    }
}
