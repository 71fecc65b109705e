/*
 * Defines the two device-level settings of the City/State/Zip lookup module, an on/off flag and a
 * provider name, and exposes them as typed properties. Both constructors run Initialize first to
 * register the items, so the properties can find them by key. The constructor that takes a
 * provider then attaches that settings store.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.Database.GUI
{
    public class LookupSettings : BaseSettingClass
    {
        #region Setting Keys
        /// <summary>
        /// Items are found by these exact strings, both when they are registered in Initialize and
        /// when the properties below look them up.
        /// </summary>
        public const string Key_ZipLookupEnabled = "c1ab2471-6f0b-4bf2-b80e-d7c7280e6f80";
        public const string Key_LookupProvider = "9446d036-b378-4a5c-bd73-0c2e87b88d36";
       #endregion Setting Keys

        #region Constructor

        public LookupSettings(ISettingsProvider provider)
        {
            Initialize();
            SettingsProvider = provider;
            CustomSetupScreen = true;
        }

        public LookupSettings()
        {
            Initialize();
            CustomSetupScreen = true;
        }
        #endregion Constructor

        #region Public Methods
        /// <summary>
        /// Initailze the setting with values.
        /// </summary>
        public void Initialize()
        {
            ModuleName = "City/State/Zip Lookup";
            EncryptedCollection = false;
            GlobalSettings = true;

            // Keys lists every item this class owns, and each entry has a matching AddItem call
            // below.
            Keys = new string[] { Key_LookupProvider, Key_ZipLookupEnabled };
            AddItem(Key_ZipLookupEnabled, "City, State, Zip Enabled", ModuleName, false, "", "true", SettingsImplementationLevel.Device, typeof(bool),null);
            AddItem(Key_LookupProvider, "Lookup Provider", ModuleName, false, "", "",  SettingsImplementationLevel.Device, typeof(string),null);
        }

        #endregion Public Methods

        #region Properties

        public string Provider
        {
            get { return GetSettingItem(Key_LookupProvider).Value; }
            set 
            {
                var settingItem = GetSettingItem(Key_LookupProvider);
                settingItem.Value = value;
            }
        }


        /// <summary>
        /// The setter stores the flag as bool.ToString(), that is "True" or "False", and the getter
        /// reads it back through ValueBool.
        /// </summary>
        public bool Enabled
        {
            get { return GetSettingItem(Key_ZipLookupEnabled).ValueBool; }
            set
            {
                var settingItem = GetSettingItem(Key_ZipLookupEnabled);
                settingItem.Value = value.ToString();
            }
        }

 
        #endregion Properties
    }
}
