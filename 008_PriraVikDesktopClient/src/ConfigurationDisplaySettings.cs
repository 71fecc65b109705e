using System;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using Unity;

namespace PriraVik.Desktop.Client
{
    /// <summary>
    /// Whether the control panel shows the basic or all configuration items.
    /// </summary>
    public class ConfigurationDisplaySettings : BaseSettingClass
    {
        public const string Key_DisplayType = "CfgDisplayType_Shell";

        public ConfigurationDisplaySettings(ISettingsProvider provider, IUnityContainer container)
        {
            ModuleName = "Configuration Menu Options";
            EncryptedCollection = false;
            GlobalSettings = true;
            Keys = new[] { Key_DisplayType };
            AddItem(Key_DisplayType, "Configuration Items Shown", ModuleName, false, SettingsDisplayTypes.basic.ToString(), "", SettingsImplementationLevel.Global, typeof(SettingsDisplayTypes));
            SettingsProvider = provider;
            Container = container;
        }

        public SettingsDisplayTypes SelectedDisplayType
        {
            get
            {
                SettingsDisplayTypes t;
                return Enum.TryParse(GetSettingItem(Key_DisplayType).Value, out t) ? t : SettingsDisplayTypes.basic;
            }
        }
    }
}
