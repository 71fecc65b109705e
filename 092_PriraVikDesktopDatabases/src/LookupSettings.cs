/*
 * Defines the City/State/Zip lookup settings as two items kept under fixed keys: an enabled flag,
 * given "true" in AddItem, and a provider name, given empty strings. The items are registered in
 * the base setting class, and typed properties read and write them. Both constructors call
 * Initialize first, so the items exist before any property calls GetSettingItem.
 */
namespace PriraVik.Desktop.Databases
{
    using PriraVik.Client.Infrastructure.DataProviders;
    using PriraVik.Client.Infrastructure.Settings;

    public class LookupSettings : BaseSettingClass
    {

        #region Construct

        /// <summary>
        /// The Keys array, AddItem and both properties all use these constants, so an item can be
        /// looked up only by the same string it was registered under.
        /// </summary>
        public const string Key_ZipLookupEnabled = "c1ab2471-6f0b-4bf2-b80e-d7c7280e6f80";
        public const string Key_LookupProvider = "9446d036-b378-4a5c-bd73-0c2e87b88d36"; // City State Lookup Plugin provider

        public LookupSettings(ISettingsProvider provider)
        {
            this.Initialize();

            SettingsProvider = provider;
            CustomSetupScreen = true;
        }

        public LookupSettings()
        {
            this.Initialize();
            CustomSetupScreen = true;
        }

        public void Initialize()
        {
            ModuleName = "City/State/Zip Lookup";

            // These are group settings
            EncryptedCollection = false;
            GlobalSettings = true;
            
            Keys = new[] {Key_LookupProvider,Key_ZipLookupEnabled};

            AddItem(Key_ZipLookupEnabled, "City, State, Zip Enabled", ModuleName, false, "", "true", SettingsImplementationLevel.LOCAL, typeof(bool));
            AddItem(Key_LookupProvider, "Lookup Provider", ModuleName, false, "", "", SettingsImplementationLevel.LOCAL, typeof(string));
        }

        #endregion Construct

        #region Properties

        public string Provider
        {
            get
            {
                var val = GetSettingItem(Key_LookupProvider);
                // Returns the stored string as is, with no parsing. It stays empty until something
                // sets a provider, since both string arguments given to AddItem for this key are
                // empty.
                return val.Value;
            }
            set
            {
                var val = GetSettingItem(Key_LookupProvider);
                val.Value = value;
            }
        }
        public bool Enabled
        {
            get
            {
                var val = GetSettingItem(Key_ZipLookupEnabled);
                return val.ValueBool;
            }
            set
            {
                var val = GetSettingItem(Key_ZipLookupEnabled);
                // bool.ToString writes "True" or "False", capitalised, unlike the lowercase "true"
                // given for this item in AddItem. The getter reads the value back through
                // ValueBool.
                val.Value = value.ToString();
            }
        }

        #endregion Properties

    }
}
