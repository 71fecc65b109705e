using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.Settings
{
    /// <summary>
    /// One setting of a settings collection: its key, display name, value (kept as text) and
    /// how it is edited (type, allowed values) and stored (level, association, encryption).
    /// </summary>
    [Serializable]
    public class SettingItem : ICloneable
    {
        public SettingItem()
        {
            Key = "";
            Name = "";
            ModuleName = "";
            Value = "";
            DefaultValue = "";
            SettingImplementationLevelID = "";
            AllowedValues = new string[0];
        }

        public int ID { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
        public string ModuleName { get; set; }
        public string Value { get; set; }
        public string DefaultValue { get; set; }
        public bool Encrypted { get; set; }
        public bool CustomSetupScreen { get; set; }
        public SettingsImplementationLevel SettingImplementationLevel { get; set; }
        public string SettingImplementationLevelID { get; set; }
        public string[] AllowedValues { get; set; }
        public bool ResolveInterfaceTypes { get; set; }
        public bool ResolveENUM { get; set; }
        /// <summary>Shown masked on a settings screen (its item's TextVisible is HiddenField).</summary>
        [XmlIgnore]
        public bool HiddenField { get; set; }

        [XmlIgnore]
        public Type ItemType { get; set; }

        [XmlIgnore]
        public List<object> EnumValues { get; set; }

        [XmlIgnore]
        public bool ValueBool
        {
            get
            {
                bool b;
                return bool.TryParse((Value ?? "").Trim(), out b) && b;
            }
        }

        [XmlIgnore]
        public int ValueInt
        {
            get
            {
                int i;
                int.TryParse((Value ?? "").Trim(), out i);
                return i;
            }
            set { Value = value.ToString(); }
        }

        /// <summary>
        /// The value as a member of the item's enum type (0 when it names none).
        /// </summary>
        [XmlIgnore]
        public object ValueEnum
        {
            get
            {
                if (ItemType == null || !ItemType.IsEnum) return null;
                try
                {
                    return Enum.Parse(ItemType, Value ?? "", true);
                }
                catch (ArgumentException)
                {
                    return Enum.ToObject(ItemType, 0);
                }
            }
            set { Value = value == null ? "" : value.ToString(); }
        }

        public object Clone()
        {
            var c = (SettingItem)MemberwiseClone();
            c.AllowedValues = AllowedValues == null ? null : (string[])AllowedValues.Clone();
            c.EnumValues = EnumValues == null ? null : new List<object>(EnumValues);
            return c;
        }
    }
}
