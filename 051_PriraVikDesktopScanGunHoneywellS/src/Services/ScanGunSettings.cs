/*
 * Defines the SF61 scan gun's stored settings as eight keyed items, all at facility level. They
 * cover enabling, the COM port and its line parameters, a polling value and a newline string.
 * Typed getters read single items back by key: they return text for values the caller parses and
 * cast the enum and boolean items. ReadSF61 loads an instance for this machine and feeds these
 * getters into the serial port setup.
 */
using System;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.ScanGun.Honeywell.SF61.Models;
using System.IO.Ports;

namespace PriraVik.Desktop.ScanGun.Honeywell.SF61.Services
{
    public class ScanGunSettings : BaseSettingClass
    {
        /// <summary>
        /// These key strings identify stored values, so changing one leaves values saved under the
        /// old key unread.
        /// </summary>
        public const string Key_Enabled = "SF61_Key_Enabled-KT20170314";
        public const string Key_Port = "SF61_Key_Port-KT20170314";
        public const string Key_PollingInterval = "SF61_PollingInterval-KT20170314";
        public const string Key_Baud = "SF61_Key_Baud-KT20170314";
        public const string Key_StopBits = "SF61_Key_StopBits-KT20170314";
        public const string Key_Parity = "SF61_Key_Parity-KT20170314";
        public const String Key_DataBits = "SF61_Key_DataBits-KT20170314";
        public const String Key_NewLineChar = "SF61_Key_NewLineChar-KT20170320";

        /// <summary>
        /// Initialize runs before the provider is assigned, so the items are defined without
        /// touching the provider.
        /// </summary>
        public ScanGunSettings(ISettingsProvider provider)
        {
            Initialize();
            SettingsProvider = provider;
            CustomSetupScreen = true;
            GlobalSettings = false;
        }

        /// <summary>
        /// Leaves SettingsProvider unset and applies only the flags.
        /// </summary>
        public ScanGunSettings()
        {
            Initialize();
            CustomSetupScreen = true;
            GlobalSettings = false;
        }

        public void Initialize()
        {
            ModuleName = "Honeywell SF61 Scan Gun Module";
            EncryptedCollection = false;
            GlobalSettings = false;

           // Keys names the same eight constants that AddItem defines below.
           Keys = new string[] {Key_Port, Key_PollingInterval, Key_Enabled,
                    Key_Baud, Key_StopBits, Key_Parity, Key_DataBits, Key_NewLineChar  };

            // Enabled is Boolean-typed and read back through ValueBool in GetEnabled.
            AddItem(Key_Enabled, "Enabled", ModuleName, false, "false", "", SettingsImplementationLevel.Facility,
                typeof(Boolean), null, false, false);

            AddItem(Key_Port, "COM Port", ModuleName, false, "COM1", "", SettingsImplementationLevel.Facility,
                typeof(String), null, false, false);

            AddItem(Key_PollingInterval, "Scale Polling", ModuleName, false, "5", "", SettingsImplementationLevel.Facility,
                typeof(String), null, false, false);

            AddItem(Key_Baud, "Baud Rate", ModuleName, false, "19200", "", SettingsImplementationLevel.Facility,
                typeof(String), null, false, false);

            AddItem(Key_DataBits, "Data Bits", ModuleName, false, "8", null, SettingsImplementationLevel.Facility,
                typeof(String), null, false, false);

            // Parity and StopBits are added as enum-typed items, which is why their getters read
            // ValueEnum rather than Value.
            AddItem(Key_Parity, "Parity", ModuleName, false, Parity.None, null, SettingsImplementationLevel.Facility,
                typeof(Parity), null, false, true);

            AddItem(Key_StopBits, "Stop Bits", ModuleName, false, StopBits.One, null, SettingsImplementationLevel.Facility,
                typeof(StopBits), null, false, true);

            AddItem(Key_NewLineChar, "New Line Char", ModuleName, false, "\n", null, SettingsImplementationLevel.Facility,
                typeof(String), null, false, false);
        }

        public string GetNewLineChar()
        {
            SettingItem item = GetSettingItem(Key_NewLineChar);
            return item.Value;
        }

        public StopBits GetStopBits()
        {
            SettingItem item = GetSettingItem(Key_StopBits);
            // ValueEnum is cast straight to StopBits, matching the StopBits type given to this
            // item in Initialize.
            return (StopBits)item.ValueEnum;
        }

        public Parity GetParity()
        {
            SettingItem item = GetSettingItem(Key_Parity);
            return (Parity)item.ValueEnum;
        }

        public String GetDataBits()
        {
            SettingItem item = GetSettingItem(Key_DataBits);
            return item.Value;
        }

        /// <summary>
        /// Returned as text; ReadSF61 parses it with int.Parse, so "19200" becomes 19200.
        /// </summary>
        public String GetBaudRate()
        {
            SettingItem item = GetSettingItem(Key_Baud);
            return item.Value;
        }

        public String GetPollingInterval()
        {
            SettingItem item = GetSettingItem(Key_PollingInterval);
            return item.Value;
        }

        public Boolean GetEnabled()
        {
            SettingItem item = GetSettingItem(Key_Enabled);
            // ReadSF61 checks this before creating any listener; false leaves the port closed.
            return item.ValueBool;
        }

        public String GetPort()
        {
            SettingItem item = GetSettingItem(Key_Port);
            return item.Value;
        }
    }
}
