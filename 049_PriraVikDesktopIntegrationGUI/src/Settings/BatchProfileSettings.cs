/*
 * Defines a machine-level settings module with one Boolean key that says whether batch profiles
 * are password protected. Both constructors call Initialize to register that key with the default
 * "false". The property reads and writes that entry in Values.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Linq;
using System.Windows.Controls;

namespace PriraVik.Desktop.Integration.GUI
{
    public class BatchProfileSettings : BaseSettingClass
    {
        public const string Key_PasswordProtect = "PwdPrtBatchLink";
        public const string SETTING_NAME = "Link Batch Profile";
       
        public BatchProfileSettings(ISettingsProvider provider)
        {
            Initialize();
            SettingsProvider = provider;
        }

        public BatchProfileSettings()
        {
            Initialize();
        }

        public void Initialize()
        {
            ModuleName = SETTING_NAME;
            EncryptedCollection = false;
            GlobalSettings = true;
            CustomSetupScreen = true;
            Keys = new string[] { Key_PasswordProtect };

            AddItem(Key_PasswordProtect, "Password Protect Batch", ModuleName, false, "false", "", SettingsImplementationLevel.Machine, typeof(Boolean), null, false, false);
        }

        public bool PasswordProtectBatchProfile
        {
            get
            {
                // First throws InvalidOperationException if Values holds no entry with this key.
                return Values.First(k => k.Key == Key_PasswordProtect).ValueBool;
            }

            set
            {
                // Stores the bool as text through ToString, so true is saved as "True".
                Values.First(k => k.Key == Key_PasswordProtect).Value = value.ToString();
            }
        }


    }
}
