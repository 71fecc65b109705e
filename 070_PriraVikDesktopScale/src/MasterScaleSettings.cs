/*
 * Holds the scale module's three settings (whether the scale is on, the scale type and the
 * dimensioning scale type) as items in a BaseSettingClass collection keyed by fixed strings. Both
 * constructors run Initialize, which names the module, sets its flags and adds each item with its
 * default. The typed properties then look items up by key, so Initialize must run before any
 * property is used. The string properties never return or store null.
 */
using System;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Desktop.Scale
{
    public class MasterScaleSettings : BaseSettingClass
    {

        /// <summary>
        /// Storage keys; changing one makes previously saved values unreachable under the new key.
        /// </summary>
        public const string Key_Enabled = "MSScale_Enabled_20171120";
        public const string Key_ScaleType = "MSScale_Type_20171120";
        public const string Key_DimScaleType = "MSDimScale_Type_20171120";

        /// <summary>
        /// Initialize runs before the provider is assigned, so items are added while
        /// SettingsProvider is still unset.
        /// </summary>
        public MasterScaleSettings(ISettingsProvider provider)
        {
           this.Initialize();
           SettingsProvider = provider;
        }

        public MasterScaleSettings()
        {
           this.Initialize();
        }

        public void Initialize()
        {
            this.ModuleName = "Master Scale Settings";
            this.EncryptedCollection = false;
            this.GlobalSettings = false;
            this.CustomSetupScreen = true;

            // Keys lists Key_Enabled and Key_ScaleType only; Key_DimScaleType is added below but
            // is not in this array.
            this.Keys = new[]
            {
                Key_Enabled,
                Key_ScaleType
            };

            // Defaults: the scale is off, the type is "PriraVik.Scale.Mettler", and there is no
            // dimensioning scale.
            this.AddItem(Key_Enabled, "Scale Enabled", this.ModuleName, false, "false", "", SettingsImplementationLevel.Full, typeof (bool), null, false, false);
            this.AddItem(Key_ScaleType, "Scale Type", this.ModuleName, false, "PriraVik.Scale.Mettler","", SettingsImplementationLevel.Full, typeof(string), null, false, false);
            this.AddItem(Key_DimScaleType, "DIM Scale Type", this.ModuleName, false, "", "", SettingsImplementationLevel.Full, typeof(string), null, false, false);
        }

        public bool Enabled
        {
            get { return this.GetSettingItem(Key_Enabled).ValueBool; }
            // bool.ToString writes "True" or "False", which differs in case from the "false"
            // default string.
            set { this.GetSettingItem(Key_Enabled).Value = value.ToString(); }
        }

        public string ScaleType
        {
            get
            {
                var item = this.GetSettingItem(Key_ScaleType);
                // A null or empty stored value is returned as string.Empty, so callers never see
                // null.
                if (string.IsNullOrEmpty(item.Value))
                {
                    return string.Empty;
                }
                return item.Value;
            }
            set
            {
                var item = this.GetSettingItem(Key_ScaleType);

                // Null is stored as an empty string, so a later get returns string.Empty.
                if (value == null)
                {
                    item.Value = string.Empty;
                }
                else
                {
                    item.Value = value;
                }
            }
        }

        public string DimScaleType
        {
            get
            {
                var item = this.GetSettingItem(Key_DimScaleType);
                // Same null-to-empty mapping as ScaleType, for the dimensioning scale item.
                if (string.IsNullOrEmpty(item.Value))
                {
                    return string.Empty;
                }
                return item.Value;
            }
            set
            {
                var item = this.GetSettingItem(Key_DimScaleType);

                // Null is stored as an empty string rather than null.
                if (value == null)
                {
                    item.Value = string.Empty;
                }
                else
                {
                    item.Value = value;
                }
            }
        }


    }
}
