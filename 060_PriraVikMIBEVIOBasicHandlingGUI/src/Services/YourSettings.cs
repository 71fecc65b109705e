/*
 * Declares one module's settings: three fixed GUID keys and, in Initialize, a text entry, a choice
 * list and a password entry, each registered through the base class's AddItem. Both constructors
 * run Initialize first. The constructor that takes a provider then stores it in SettingsProvider,
 * so the items are registered before any provider is attached. The collection as a whole is marked
 * neither encrypted nor global, while the password item asks for encryption on its own.
 */
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Services
{
    public class YourSettings : BaseSettingClass
    {
        public YourSettings(ISettingsProvider provider)
        {
            Initialize();
            this.SettingsProvider = provider;
        }
        public YourSettings()
        {
            Initialize();
        }
        // GUID, you may use for your settings keys as wished
        public const string Key_YourName = "54965ab2-5ce7-44a9-bdf7-f677817219d4";
        public const string Key_YourName1 = "688d75fe-b801-4a1e-8b1b-ee33d8f42c8d";
        public const string Key_YourName2 = "2fa444c8-139d-4f42-8c28-96d3affec948";
        public void Initialize()
        {
            // ModuleName has to be set first, because every AddItem call below passes it as the
            // group.
            ModuleName = "Basic User Profile Module";

            this.EncryptedCollection = false;
            this.GlobalSettings = false;

            // Keys lists Key_YourName2, under which the choice list below registers its item.
            this.Keys = new string[] { Key_YourName, Key_YourName1, Key_YourName2 };

            // The first entry of this array is also the default value of the selection item.
            var choices = new string[] { "Item 1", "Item 2", "Item 3" };

            this.AddItem(
                key: Key_YourName,
                displayname: "Your Key 1",
                group: ModuleName,
                encrypt: false,
                value: string.Empty,
                section: string.Empty,
                implementationlevel: SettingsImplementationLevel.Intermediate,
                datatype: typeof(string),
                measurecalc: false,
                minmaxstep: false);
            // This uses Key_YourName2, so it does not share the text entry's key.
            this.AddItem(
                key: Key_YourName2,
                displayname: "Your Key 2 Selection",
                group: ModuleName,
                encrypt: false,
                value: choices[0],
                section: string.Empty,
                implementationlevel: SettingsImplementationLevel.Intermediate,
                datatype: typeof(string[]),
                choice: choices,
                measurecalc: false,
                minmaxstep: false);
            // Only this item passes encrypt: true; the other two store their values unencrypted.
            this.AddItem(
                key: Key_YourName1,
                displayname: "Your Password Key",
                group: ModuleName,
                encrypt: true,
                value: string.Empty,
                section: string.Empty,
                implementationlevel: SettingsImplementationLevel.Intermediate,
                datatype: typeof(string),
                measurecalc: false,
                minmaxstep: false);
        }
    }

}
