/*
 * Defines the stored shape of a provider configuration and the description of each setting a
 * provider accepts. EDIProviderSettings is what EDISettingsProvider saves. In FormatSettings,
 * DropProviderSetting entries from a provider's SettingsItems decide which stored pairs are read
 * and how their text is converted.
 */
using System;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public class EDISavedSetting
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public EDISavedSetting()
        {
            Key = "";
            Value = "";
        }
    }

    public class EDIProviderSettings
    {
        public string Description { get; set; }
        public string UniqueID { get; set; }
        public string ProviderType { get; set; }
        /// <summary>
        /// Pairs are matched against DropProviderSetting.Key, and keys the provider does not
        /// declare are ignored when its settings are built.
        /// </summary>
        public List<PELVAVIOKeyValuePair> Settings { get; set; }

        public EDIProviderSettings()
        {
            Description = "";
            UniqueID = "";
            ProviderType = "";
            Settings = new List<PELVAVIOKeyValuePair>();
        }
    }

    public class DropProviderSetting
    {
        public string Name { get; set; }
        public string Key { get; set; }
        /// <summary>
        /// Should be encripted on front end and decrypted on back end.
        /// </summary>
        public bool Encrypted { get; set; }
        public EDISettingControlType DisplayType { get; set; }
        /// <summary>
        /// FormatSettings converts enum, bool, double, Int32 and decimal types; any other type gets
        /// the stored string as is.
        /// </summary>
        public Type SettingType { get; set; }
        public List<Object> AllowedTypes { get; set; }
       

        public DropProviderSetting()
        {
            Name = "";
            Key = "";
            Encrypted = false;
            DisplayType = EDISettingControlType.TextBox;
            SettingType = typeof (string);
            AllowedTypes=new List<object>();

        }
    }
}
