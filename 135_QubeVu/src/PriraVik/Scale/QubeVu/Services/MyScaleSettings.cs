using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Scale.QubeVu.Models;

namespace PriraVik.Scale.QubeVu.Services
{
    public class MyScaleSettings : BaseSettingClass
    {
        #region Variables
        public const string Key_IP = "IP_DimensionalizerQubeVu";
        public const string Key_TimeOut = "TimeOut_DimensionalizerQubeVu";
        public const string Key_Mode = "Mode_DimensionalizerQubeVu";
        #endregion
        #region Constructors

        /// <summary>
        /// Initialize runs before the provider is assigned, so item setup does not depend on the
        /// provider.
        /// </summary>
        public MyScaleSettings(PriraVik.Client.Infrastructure.DataProviders.ISettingsProvider provider)
        {
            Initialize();
            this.SettingsProvider = provider;
        }
        public MyScaleSettings()
        {
            Initialize();
        }

        #endregion

        public void Initialize()
        {
            ModuleName = ModuleName = "QubeVu Dimensionalizer";
            EncryptedCollection = false;
            GlobalSettings = false;
            CustomSetupScreen = true;
            // Keys lists the three item keys in the same order as the AddItem calls below.
            Keys = new string[]
            {
                Key_IP,
                Key_TimeOut,
                Key_Mode
            };

            AddItem(Key_IP,
                 Description: "IP of QubeVu",
                 Region: ModuleName,
                 Encrypted: false,
                 ValueString: @"169.254.1.1",
                 ValueInt: "",
                 Implementation: SettingsImplementationLevel.Local,
                 ItemType: typeof(string),
                 ItemTypeOptions: null);
            // The default timeout is given as the text 1000 with item type int; ScaleImplemenation
            // reads it through ValueInt.
            AddItem(Key_TimeOut,
                 Description: "TimeOut",
                 Region: ModuleName,
                 Encrypted: false,
                 ValueString: @"1000",
                 ValueInt: "",
                 Implementation: SettingsImplementationLevel.Local,
                 ItemType: typeof(int),
                 ItemTypeOptions: null);
            // The default is stored as the text DIMS with item type Mode. ScaleImplemenation casts
            // this item's ValueEnum to Mode.
            AddItem(Key_Mode,
                 Description: "Mode",
                 Region: ModuleName,
                 Encrypted: false,
                 ValueString: @"DIMS",
                 ValueInt: "",
                 Implementation: SettingsImplementationLevel.Local,
                 ItemType: typeof(Mode),
                 ItemTypeOptions: null);
        }



    }
}
