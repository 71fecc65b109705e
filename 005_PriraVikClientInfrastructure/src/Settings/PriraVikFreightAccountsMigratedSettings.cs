/*
 * Defines a single machine-level, non-global boolean setting that records whether one account
 * migration has run, exposed as Migrated. Both constructors call Initialize to register the module
 * name, flags, key list and item. The constructor that takes a provider then attaches the
 * ISettingsProvider, so values can be loaded later, outside construction.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.DataProviders;
using System.Security.Principal;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.Settings
{
    public class PriraVikFreightAccountsMigratedSettings : BaseSettingClass
    {
        // This is used to create instances of the setting throughout the applications.  it should not be removed
        public PriraVikFreightAccountsMigratedSettings(ISettingsProvider provider)
        {
            // We cannot load here.
            //  we are within a construction here and eventhing within is null.
            Initialize();
            this.SettingsProvider = provider;
            //then accessed later in the application.
        }

        public PriraVikFreightAccountsMigratedSettings()
        {
            Initialize();
        }

        public void Initialize()
        {
            ModuleName = "LORLEBEX Acct Migration";

            // These settings can be local to this machine or global across the enterprise
            GlobalSettings = false;

            // Only used for global settings, not for this frist-time-only bool
            PersistLocal = false;

            // This setting uses a custom setup screen, which is created elsewhere
            // via the below property.
            CustomSetupScreen = true;

            // All Keys
            this.Keys = new string[] { PriraVikFreightAccountsMigratedSettings.Key_Migration };

            // Registers Key_Migration as a bool item at SettingsImplementationLevel.Machine,
            // consistent with GlobalSettings = false above.
            AddItem(Key_Migration
                , "LORLEBEX Moved To Addl Accts"
                , ModuleName
                , false
                , "false"
                , ""
                , SettingsImplementationLevel.Machine
                , typeof(bool)
                , null
                , false
                , false);
        }

        /// <summary>
        /// Help with val conversion
        /// </summary>
        public bool Migrated
        {
            get { return this.GetSettingItem(Key_Migration).ValueBool; }
            // bool.ToString stores "True" or "False", and the getter reads the value back through
            // ValueBool.
            set { this.GetSettingItem(Key_Migration).Value = value.ToString(); }
        }

        /// <summary>
        /// Stored values are looked up by this exact string, so changing it loses any flag already
        /// saved.
        /// </summary>
        public const string Key_Migration = "LORLEBEXAcctMig_20180206_NZ";

    }
}
