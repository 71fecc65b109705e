using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using System;

namespace PELVAVIO.NewInstall.GUI
{
    public class YourSettings : BaseSettingClass
    {
        #region YourKeys

        public const string Key_YourName = "e49c0770-544a-413f-be96-c4410c38fb47";
        public const string Key_YourName1 = "6f6ae02d-1a9e-40d7-8a08-ce061b2252a7";
        public const string Key_YourName2 = "c1559b5f-7749-4429-99af-9cd9d2542c71";

        #endregion YourKeys

        #region Constructor

        /// <summary>
        /// The provider is assigned after Initialize, so the items added there are created before
        /// SettingsProvider is set.
        /// </summary>
        public YourSettings(ISettingsProvider provider) // Required for work... do not add new code here.
        {
            Initialize();
            base.SettingsProvider = provider;
        }

        public YourSettings() // default install we can use the .NET setting
        {
            Initialize();
        }

        #endregion Constructor

        #region Settings

        /// <summary>
        /// Both constructors call this, so it runs once for every instance.
        /// </summary>
        public void Initialize()
        {
            base.ModuleName = "PELVAVIO New Install Wizard Module";  // You may not pass a null or string.empty value for a ModuleName
            base.EncryptedCollection = false;
            // False stores the setting separately for each computer user.
            base.GlobalSettings = false; // Store this setting with every computer user - Do not want this unless you want everyone in the county to have the same setting
            // Only keys listed here are decrypted, so a key added through AddItem but missing from
            // this array is never decrypted.
            base.Keys = new String[] // Important for ONLY decrypting ... the Keys must be included in teh string array
            {
                YourSettings.Key_YourName,
                YourSettings.Key_YourName1,
                YourSettings.Key_YourName2
            };

            // These are the choices for the selection setting below, and its default of "Item 1"
            // must be one of them.
            String[] list = { "Item 1", "Item 2", "Item 3" };

            // Add all the setting keys... each settings is created with the settings Viewer
            #region Setting Registry//Settings Builder

            base.AddItem(Key_YourName, "Your Key 1", ModuleName,
                         false, "", "",
                         SettingsImplementationLevel.System, typeof(System.String),
                         null, false, false);

            // This item uses Key_YourName2, so it and the item above have separate keys.
            base.AddItem(Key_YourName2, "Your Key 2 Selection", ModuleName,
                         false, "Item 1", "",
                         SettingsImplementationLevel.System, typeof(string[]),
                         list, false, false);

            // The true fourth argument is set only on this item among the three.
            base.AddItem(Key_YourName1, "Your Password Key", ModuleName,
                        true, "", "",
                        SettingsImplementationLevel.System, typeof(System.String),
                        null, false, false);

        }
        #endregion

        #endregion Settings
    }
}
