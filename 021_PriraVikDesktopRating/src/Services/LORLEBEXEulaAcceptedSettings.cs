/*
 * Holds one application-level flag that records whether the spot-quote EULA was viewed, and it
 * uses a custom setup screen. The EULAAccepted property reads and writes that single stored item
 * as a bool.
 */
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Desktop.Rating.Services
{
    public class LORLEBEXEulaAcceptedSettings : BaseSettingClass
    {
        public const string SETTINGS_NAME = "LORLEBEX SPOT SETTINGS";
        public const string Key_Eula = "FXFEULAKey_20160801_NZ";
        
        public LORLEBEXEulaAcceptedSettings(PriraVik.Client.Infrastructure.DataProviders.ISettingsProvider provider)
        {
            Initialize();
            SettingsProvider = provider;
        }

        public LORLEBEXEulaAcceptedSettings()
        {
            Initialize();
        }

        public void Initialize()
        {
            ModuleName = "LORLEBEX Spot Quote";
            EncryptedCollection = false;
            GlobalSettings = false;
            CustomSetupScreen = true;
            Keys = new string[] { Key_Eula };
            // The item is declared with typeof(string), so the property below stores the bool as
            // text and reads it back through ValueBool.
            AddItem(Key_Eula, "LORLEBEX Spot Quote EULA Viewed", ModuleName, false, false, "", SettingsImplementationLevel.ApplicationLevelSettings, typeof(string),
                    null, false, false);
        }

        /// <summary>
        /// Both accessors go through GetSettingItem with Key_Eula, so the item must already exist;
        /// each constructor runs Initialize first, which adds it.
        /// </summary>
        public bool EULAAccepted
        {
            get
            {
                return GetSettingItem(Key_Eula).ValueBool;
            }

            set
            {
               // bool.ToString stores "True" or "False" as the item's text.
               GetSettingItem(Key_Eula).Value = value.ToString();
            }
        }
    }
}
