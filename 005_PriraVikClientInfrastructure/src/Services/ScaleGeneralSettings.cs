using System;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// How often the screens poll the scale, kept per machine. Each read loads the stored value and
    /// each set saves it at once.
    /// </summary>
    public class ScaleGeneralSettings : BaseSettingClass, IScaleGeneralSettings
    {
        public const string Key_PollTime = "ScaleGeneral_PollTimeInSeconds";

        public ScaleGeneralSettings(ISettingsProvider provider)
        {
            Initialize();
            SettingsProvider = provider;
        }

        public ScaleGeneralSettings()
        {
            Initialize();
        }

        public void Initialize()
        {
            ModuleName = "Scale General Settings";
            EncryptedCollection = false;
            GlobalSettings = false;
            Keys = new[] { Key_PollTime };
            AddItem(Key_PollTime, "Scale Poll Time In Seconds", ModuleName, false, "", "1", SettingsImplementationLevel.Machine, typeof(int));
        }

        public int ScalePollTimeInSeconds
        {
            get
            {
                Load(SettingsImplementationLevel.Machine, Environment.MachineName);
                return GetSettingItem(Key_PollTime).ValueInt;
            }
            set
            {
                Load(SettingsImplementationLevel.Machine, Environment.MachineName);
                GetSettingItem(Key_PollTime).ValueInt = value;
                Save(SettingsImplementationLevel.Machine, Environment.MachineName);
            }
        }

        public int ScalePollTimeInMilliseconds
        {
            get { return ScalePollTimeInSeconds * 1000; }
        }
    }
}
