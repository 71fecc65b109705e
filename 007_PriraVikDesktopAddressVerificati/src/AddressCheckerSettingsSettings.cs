namespace PriraVik.Desktop.AddressVerification
{
    using PriraVik.Client.Infrastructure.DataProviders;
    using PriraVik.Client.Infrastructure.Settings;
    using PriraVik.BusinessObjects;
    
    /// <summary>
    /// Address Checker settings.
    /// This class implements the BaseSettings, and is intended to be used with the setting module
    /// to allow the end user to set various settings for the Address checker.
    /// 
    /// Settings supported:
    /// 
    /// NAME                            DEFAULT
    ///Street Accuracy                  AddressVerificationMatchType.LOOSE
    ///Directional Accuracy            AddressVerificationMatchType.LOOSE
    /// </summary>
    public class AddressCheckerSettingsSettings : BaseSettingClass
    {
        /// <summary>
        /// The two items are stored under these key strings. Renaming a key detaches that item from
        /// any value saved under the old key.
        /// </summary>
        public const string Key_DirectionalAccurac = "directionalAccurac-fd5935d07cf4";
        public const string Key_StreetAccuracy = "streetAccuracy-8ccd6194b637";
        public AddressCheckerSettingsSettings(ISettingsProvider provider)
        {
            // In this constructor the defaults are populated before the provider is assigned. The
            // parameterless constructor never assigns a provider.
            Initialize();
            SettingsProvider = provider;
            ImagePackPath = @"/PriraVik.Desktop.AddressVerification;component/Views/Images/Verify.png";
        }

        public AddressCheckerSettingsSettings()
        {
            ImagePackPath = @"/PriraVik.Desktop.AddressVerification;component/Views/Images/Verify.png";
            Initialize();
        }

        /// <summary>
        /// Initialize this instance.
        ///
        /// This populates the default values in 
        /// all of the settings. This method is normally
        /// called automatically. However, if you wish to
        /// override a value permanently, call this method
        /// after you have set the value.
        ///
        /// Setting the value here is the same as setting
        /// the value in the Items array.
        /// </summary>
        public void Initialize()
        {
            this.ModuleName = "Address Checker Module";
            this.EncryptedCollection = false;
            this.GlobalSettings = false;
            // Both keys added by the AddItem calls below also appear here. The array lists
            // directional first, while the items are added street first.
            this.Keys = new[] { Key_DirectionalAccurac, Key_StreetAccuracy };
			// Each default is the text "LOOSE", paired with the AddressVerificationMatchType type.
			// The User implementation level and GlobalSettings = false make these per-user values.
			this.AddItem(Key_StreetAccuracy, "Street Accuracy", ModuleName, false, "LOOSE", "", PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.User, typeof(AddressVerificationMatchType), null, false, true);
			this.AddItem(Key_DirectionalAccurac, "Directional Accuracy", ModuleName, false, "LOOSE", "", PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.User, typeof(AddressVerificationMatchType), null, false, true);
            
        }
    }
}
