/*
 * Declares the module's three provider-level settings for the framework in BaseSettingClass. Both
 * constructors run Initialize, which names the module, lists the three keys and registers each
 * item with its label, default and type. The provider constructor then attaches the given
 * ISettingsProvider.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Services;
using System.Windows;

namespace PriraVik.Desktop.ReturnTechnology.Batch.Services
{
    public class YourSettings : BaseSettingClass
    {
        public const string Key_YourName = "05cc0e65-7b41-49d1-8368-927a4e44d01c";
        public const string Key_YourName1 = "9074c879-cb89-4329-b5b3-d284451bf100";
        public const string Key_YourName2 = "5836f1b6-98bc-42b4-ad23-7e488fdc5aad";

        public YourSettings(ISettingsProvider provider)
            : base()
        {
            Initialize();
            // The provider is assigned after Initialize, so the items are registered before any
            // provider is set.
            base.SettingsProvider = provider;
        }
        public YourSettings()
            : base()
        {
            Initialize();
        }

        public void Initialize()
        {
            base.ModuleName = "Returns Tech Upload Module";
            base.EncryptedCollection = false;
            base.GlobalSettings = false;
            base.Keys = new[] { Key_YourName, Key_YourName1, Key_YourName2 };

            string[] options = new[] { "Item 1", "Item 2", "Item 3" };

            base.AddItem(Key_YourName, "Your Key 1", base.ModuleName, false, "", "", SettingsImplementationLevel.Provider, typeof(System.String), null);
            // A string-array setting that offers the three options and defaults to "Item 1".
            base.AddItem(Key_YourName2, "Your Key 2 Selection", base.ModuleName, false, "Item 1", "", SettingsImplementationLevel.Provider, typeof(string[]), options);
            // This is the only item that passes true as the fourth argument.
            base.AddItem(Key_YourName1, "Your Password Key", base.ModuleName, true, "", "", SettingsImplementationLevel.Provider, typeof(System.String), null);
        }
    }
}
