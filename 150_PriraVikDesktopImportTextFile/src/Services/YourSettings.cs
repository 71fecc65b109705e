using System;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Desktop.Import.TextFile.Services
{
    /// <summary>
    ///  This sample class, YourSettings, shows how to take the base plugin settings functionality from PriraVik.Client.Infrastructure, "Settings" folder,
    ///  then expand on the functionality to deliver settings unique to your project.
    /// </summary>
    public class YourSettings : BaseSettingClass
    {
        #region Const Keys
        /// <summary>
        ///  Keys in this example are the GUID keys that we setup in the settings class.
        /// </summary>
        public const string Key_YourName = "38170866-0c1b-4238-80b2-3edfeba9b1ce";
        public const string Key_YourName1 = "adc1a19a-00af-43b4-9196-e8d109b6202a";
        public const string Key_YourName2 = "4d6315d4-2569-416e-a308-d1766d7d2203";
        #endregion


        #region Constructors
        /// <summary>
        ///  Constructor taking the settings provider
        /// </summary>
        public YourSettings(ISettingsProvider provider)
        {
            //initalize the keys and provide all the default information about the keys.
            Initialize();
            // Initialize has already run by this point, so it always builds the items without a
            // provider set.
            SettingsProvider = provider;
        }

        /// <summary>
        ///  Default empty constructor
        /// </summary>
        public YourSettings()
        {
            //initalize the keys and provide all the default information about the keys.
            Initialize();
        }
        #endregion

        #region Initialize Method
        /// <summary>
        ///  Provide all default information about the keys supported by this plugin
        /// </summary>
        public void Initialize()
        {
            //note, because this is abstract, it must be set at implementation point
            ModuleName = "Import Provider Delimited Text File Module";

            // Both flags are fixed here for every instance, whichever constructor is used.
            EncryptedCollection = false;
            GlobalSettings = false;
            

            // Keys is the list of identifiers this module reports. The items added below are
            // registered separately through AddItem.
            Keys = new string[] { YourSettings.Key_YourName, YourSettings.Key_YourName1, YourSettings.Key_YourName2};

            //list of items for dropdown selection
            string[] list1 = new string[] { "Item 1", "Item 2", "Item 3" };

            //Add the individual settings items.  
            AddItem(Key_YourName, "Your Key 1", ModuleName, false, "", "", SettingsImplementationLevel.Local, typeof(System.String));


            AddItem(Key_YourName2, "Your Key 2 Selection", ModuleName, false, "Item 1", "", SettingsImplementationLevel.Local, typeof(System.String[]), list1);


            // This is the only item that passes true as the fourth argument, and it is the
            // password entry. Its default value is empty.
            AddItem(Key_YourName1, "Your Password Key", ModuleName, true, "", "", SettingsImplementationLevel.Local, typeof(System.String));

        }
        #endregion
    }
}
