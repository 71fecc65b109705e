/*
 * Defines a module-level settings catalog of three keyed string entries for the Repository
 * Downloader module, built on BaseSettingClass. Both constructors build the catalog through
 * Initialize, and one of them also attaches a settings provider.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using System;

namespace RepositoryDownloader.Services
{
    /// <summary>
    /// Settings for the current client
    /// </summary>
    public class YourSettings : BaseSettingClass
    {

        public YourSettings(ISettingsProvider provider)
        {
            // The catalog is built before the provider is assigned, so Initialize runs without
            // this provider in place.
            Initialize();
            base.SettingsProvider = provider;
        }

        public YourSettings()
        {
            Initialize();
        }

        public const String Key_YourName = "5fa4b911-7c8c-4751-a6e6-1a714451242e";

        public const String Key_YourName1 = "4f4acdf0-4817-4aa9-8302-cc021de0d22a";

        public const String Key_YourName2 = "19bed637-e613-4f41-a98b-15b5599305ae";

        /// <summary>
        /// Loads Setitings Catalog.
        /// </summary>
        public void Initialize()
        {
            base.ModuleName = "Repository Downloader Module";
            base.EncryptedCollection = false;
            base.GlobalSettings = false;
            // Keys lists the same three constants that the AddItem calls below register.
            base.Keys = new string[] { Key_YourName, Key_YourName1, Key_YourName2 };

            // Choice list for the second entry, whose default below is its first element, Item 1.
            String[] items = new[] { "Item 1", "Item 2", "Item 3" };

            base.AddItem(Key_YourName, "Your Key 1", ModuleName, false, "", "", SettingsImplementationLevel.Module, typeof(string), null, false, false);

            base.AddItem(Key_YourName2, "Your Key 2 Selection", ModuleName, false, "Item 1", "", SettingsImplementationLevel.Module, typeof(string[]), items, false, false);

            // The only entry registered with true in the fourth argument; its other arguments
            // match the first entry's.
            base.AddItem(Key_YourName1, "Your Password Key", ModuleName, true, "", "", SettingsImplementationLevel.Module, typeof(string), null, false, false);

        }
    }
}
