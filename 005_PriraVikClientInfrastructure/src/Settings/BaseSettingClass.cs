using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using Unity;

namespace PriraVik.Client.Infrastructure.Settings
{
    /// <summary>
    /// Base of the settings collections. A collection declares its items with AddItem in its
    /// Initialize; Load reads the stored values over the declared defaults and Save writes them
    /// back, through the settings provider (the database) or, with PersistLocal or when no
    /// provider is at hand, to an XML file in the settings folder. Items of an encrypted
    /// collection, and encrypted items, are stored encrypted with a salt taken by
    /// SettingsEncryptionHelper; the salt's index is stored before the cipher text.
    /// </summary>
    public class BaseSettingClass : ISettingsCollection
    {
        private const int SaltLength = 7;
        private const string SaltDivider = "|";

        private string _LocalPath;

        public BaseSettingClass()
        {
            ModuleName = GetType().Name;
            Keys = new string[0];
            Values = new List<SettingItem>();
            ImagePackPath = "";
        }

        public string ModuleName { get; set; }
        public string[] Keys { get; set; }
        public List<SettingItem> Values { get; set; }
        public bool PersistLocal { get; set; }
        public bool EncryptedCollection { get; set; }
        public bool GlobalSettings { get; set; }

        [XmlIgnore]
        public IUnityContainer Container { get; set; }

        [XmlIgnore]
        public ISettingsProvider SettingsProvider { get; set; }

        public bool CustomSetupScreen { get; set; }
        public string ImagePackPath { get; set; }
        public virtual bool IntegrationSettings { get { return false; } }

        public string LocalFileName
        {
            get { return "Settings_" + ModuleName + ".xml"; }
        }

        public string LocalPath
        {
            get { return string.IsNullOrEmpty(_LocalPath) ? Paths.SettingsPath : _LocalPath; }
            set { _LocalPath = value; }
        }

        /// <summary>
        /// Runs the collection's own Initialize, which declares its items.
        /// </summary>
        void ISettingsCollection.Initialize()
        {
            var init = GetType().GetMethod("Initialize", Type.EmptyTypes);
            if (init != null && init.DeclaringType != typeof(BaseSettingClass))
            {
                init.Invoke(this, null);
            }
        }

        public void ClearItems()
        {
            Values.Clear();
        }

        public SettingItem GetSettingItem(string key)
        {
            return Values.FirstOrDefault(k => k.Key == key);
        }

        /// <summary>
        /// Declares an item, or replaces the one with the same key. value is the item's value and
        /// defaultValue the one it takes when value is empty.
        /// </summary>
        public void AddItem(string key, string name, string moduleName, bool encrypted, object value, string defaultValue,
            SettingsImplementationLevel level = SettingsImplementationLevel.Global, Type itemType = null, string[] allowedValues = null,
            bool resolveInterfaceTypes = false, bool resolveENUM = false, bool customSetupScreen = false)
        {
            string text = value == null ? "" : value.ToString();
            if (text.Length == 0 && !string.IsNullOrEmpty(defaultValue)) text = defaultValue;
            var item = new SettingItem
            {
                Key = key,
                Name = name,
                ModuleName = moduleName,
                Encrypted = encrypted,
                Value = text,
                DefaultValue = defaultValue ?? "",
                SettingImplementationLevel = level,
                ItemType = itemType ?? typeof(string),
                AllowedValues = allowedValues ?? new string[0],
                ResolveInterfaceTypes = resolveInterfaceTypes,
                ResolveENUM = resolveENUM,
                CustomSetupScreen = customSetupScreen
            };
            if (customSetupScreen) CustomSetupScreen = true;
            Values.RemoveAll(k => k.Key == key);
            Values.Add(item);
        }

        /// <summary>
        /// The same declaration under the parameter names that some collections pass by name:
        /// ValueString is the value and ValueInt the default.
        /// </summary>
        public void AddItem(string Key, string Description, string Region, bool Encrypted, string ValueString, string ValueInt,
            SettingsImplementationLevel Implementation, Type ItemType, string[] ItemTypeOptions)
        {
            AddItem(Key, name: Description, moduleName: Region, encrypted: Encrypted, value: ValueString, defaultValue: ValueInt,
                level: Implementation, itemType: ItemType, allowedValues: ItemTypeOptions);
        }

        public void Load(SettingsImplementationLevel level = SettingsImplementationLevel.Global, string implementationAssociation = "")
        {
            ISettingsProvider provider = Provider();
            IEnumerable<SettingItem> stored;
            if (provider != null)
            {
                stored = provider.GetItem(ModuleName, level, implementationAssociation ?? "") ?? new SettingItem[0];
            }
            else
            {
                stored = ReadLocal(level, implementationAssociation);
            }
            foreach (SettingItem s in stored)
            {
                SettingItem item = GetSettingItem(s.Key);
                if (item == null) continue;
                item.ID = s.ID;
                item.Value = IsEncrypted(item) ? DecryptValue(s.Value) : s.Value;
                item.SettingImplementationLevel = level;
                item.SettingImplementationLevelID = implementationAssociation ?? "";
            }
        }

        public void Save(SettingsImplementationLevel level = SettingsImplementationLevel.Global, string implementationAssociation = "")
        {
            var items = new List<SettingItem>();
            foreach (SettingItem item in Values)
            {
                var copy = (SettingItem)item.Clone();
                copy.ModuleName = ModuleName;
                copy.SettingImplementationLevel = level;
                copy.SettingImplementationLevelID = implementationAssociation ?? "";
                if (IsEncrypted(item)) copy.Value = EncryptValue(item.Value);
                items.Add(copy);
            }
            ISettingsProvider provider = Provider();
            if (provider != null)
            {
                provider.SaveAll(items, level, implementationAssociation ?? "");
            }
            else
            {
                WriteLocal(items, level, implementationAssociation);
            }
        }

        private bool IsEncrypted(SettingItem item)
        {
            return EncryptedCollection || item.Encrypted;
        }

        private static string EncryptValue(string value)
        {
            int index = SettingsEncryptionHelper.RandomIndex(SaltLength);
            string salt = SettingsEncryptionHelper.CreateNewSalt(index, SaltLength);
            return index + SaltDivider + SettingsEncryptionHelper.Encrypt(value, salt);
        }

        private static string DecryptValue(string stored)
        {
            if (string.IsNullOrEmpty(stored)) return "";
            int split = stored.IndexOf(SaltDivider, StringComparison.Ordinal);
            int index;
            if (split < 1 || !int.TryParse(stored.Substring(0, split), out index)) return stored;
            string salt = SettingsEncryptionHelper.CreateNewSalt(index, SaltLength);
            return SettingsEncryptionHelper.Decrypt(stored.Substring(split + 1), salt);
        }

        private ISettingsProvider Provider()
        {
            if (PersistLocal) return null;
            if (SettingsProvider == null && Container != null && Container.IsRegistered<ISettingsProvider>())
            {
                SettingsProvider = Container.Resolve<ISettingsProvider>();
            }
            return SettingsProvider;
        }

        /// <summary>
        /// A local collection keeps one file for each level and association unless it holds one
        /// machine-wide value (the database connection), which every level and association reads.
        /// </summary>
        protected virtual bool LocalFileForEachLevel { get { return true; } }

        private string LocalFile(SettingsImplementationLevel level, string association)
        {
            if (!LocalFileForEachLevel) { level = SettingsImplementationLevel.Global; association = ""; }
            string name = Path.GetFileNameWithoutExtension(LocalFileName) + "_" + level.MemberName() +
                (string.IsNullOrEmpty(association) ? "" : "_" + association) + Path.GetExtension(LocalFileName);
            return Path.Combine(LocalPath, name);
        }

        private IEnumerable<SettingItem> ReadLocal(SettingsImplementationLevel level, string association)
        {
            string file = LocalFile(level, association);
            if (!File.Exists(file)) return new SettingItem[0];
            var serializer = new XmlSerializer(typeof(List<SettingItem>));
            using (var reader = new StreamReader(file))
            {
                return (List<SettingItem>)serializer.Deserialize(reader);
            }
        }

        private void WriteLocal(List<SettingItem> items, SettingsImplementationLevel level, string association)
        {
            string file = LocalFile(level, association);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var serializer = new XmlSerializer(typeof(List<SettingItem>));
            using (var writer = new StreamWriter(file, false))
            {
                serializer.Serialize(writer, items);
            }
            FileIOSecurity.AdjustReadWriteFile(file);
        }
    }
}
