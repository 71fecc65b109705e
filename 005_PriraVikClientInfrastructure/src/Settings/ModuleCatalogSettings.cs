/*
 * Keeps the list of module repositories and the update preferences as global, locally persisted
 * settings. The repository list is XML-serialized, encrypted with a fresh salt and stored in one
 * item as salt, separator and cipher text. The Repositories getter reverses this, and it also
 * accepts plain XML with no separator. DefaultRepository seeds the store with one built-in
 * repository the first time the list is empty. The provider name, module path and shell path are
 * all resolved through it, with fixed fallbacks when that fails.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Compression;
using PriraVik.Encryption;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data;
using System.Linq;
using System.IO;
using System.Text;
using Unity;

namespace PriraVik.Client.Infrastructure.Settings
{
    public partial class ModuleCatalogSettings : BaseSettingClass
    {

        #region Constants
        /// <summary>
        /// Fixed repository addresses. Only the production address seeds the store, and the beta
        /// address is the ModulePath fallback.
        /// </summary>
        public const string AlphaModuleRepositoryURL = "https://test.modules.example/alpha/";
        public const string BetaModuleRepositoryURL = "https://test.modules.example/toolbox/";
        public const string ProductionModuleRepositoryURL = "https://modules.example/toolbox/";

        #endregion

        #region Keys

        public const string Key_InstallUpdatesWithoutPrompt = "UpNoPrmpt_20161010";

        public const string Key_XML = "ModXMLData_20170207_NZ";

        public const string Key_DefaultProvider = "ModPrvdUniqueID_20170207_NZ";

        public const string Key_ShellDefaultProvider = "ShellProviderID_20170217_NZ";

        public const string Key_NeverUpdate = "NeverDownloadUpdates_20170509_NZ";

        #endregion

        /// <summary>
        /// Kept apart from the base Container property. The parameterless constructor leaves it
        /// null.
        /// </summary>
        private IUnityContainer _Container;
        /// <summary>
        /// Separates the salt from the cipher text in the stored repository value. It must never
        /// occur inside the salt, or Split would cut the value in the wrong place.
        /// </summary>
        private string devider = "^^|||^^";

        #region Constructor

        public ModuleCatalogSettings(ISettingsProvider provider, IUnityContainer container)
        {
            _Container = container;
            Initialize();
        }

        public ModuleCatalogSettings(IUnityContainer container)
        {
            _Container = container;
            Initialize();
        }

        public ModuleCatalogSettings()
        {
            _Container = null;
            Initialize();
        }


        #endregion

        #region Initialize

        public void Initialize()
        {
            CustomSetupScreen = true;
            ImagePackPath = "/PriraVik.Desktop.Client;component/Views/Images/WebRepository.png";
            ModuleName = "OnlineCatalogProvider";
            EncryptedCollection = true;
            PersistLocal = true;
            Keys = new[] { Key_InstallUpdatesWithoutPrompt, Key_XML, Key_DefaultProvider, Key_ShellDefaultProvider };
            EncryptedCollection = false;
            AddItem(Key_InstallUpdatesWithoutPrompt, "Update without prompt", ModuleName, false, "false", "", SettingsImplementationLevel.Global, typeof(bool));
            AddItem(Key_NeverUpdate, "Do Not Install Updates", ModuleName, false, "false", "", SettingsImplementationLevel.Global, typeof(bool));
            AddItem(Key_XML, "Repository XML", ModuleName, true, "", "", SettingsImplementationLevel.Global, typeof(string), new string[] { });
            AddItem(Key_DefaultProvider, "Default Provider", ModuleName, true, "", "", SettingsImplementationLevel.Global, typeof(string), new string[] { });
            AddItem(Key_ShellDefaultProvider, "Shell Default Provider", ModuleName, true, "", "", SettingsImplementationLevel.Global, typeof(string), new string[] { });
        }

        #endregion

        #region Methods
        /// <summary>
        /// Builds a new one-item list on every call, using the production address and the HTTP
        /// repository provider. DefaultRepository uses it to seed an empty store.
        /// </summary>
        private List<ModuleRepositorySettingItem> InitialRepository
        {
            get
            {
                List<ModuleRepositorySettingItem> list = new List<ModuleRepositorySettingItem>();

                ModuleRepositorySettingItem rs2 = new ModuleRepositorySettingItem();
                rs2.ModulePath = ProductionModuleRepositoryURL;
                rs2.Description = "Production";
                rs2.ProviderName = "PriraVik.Client.Infrastructure.ModuleRepository.HTTPRepository";
                list.Add(rs2);
                return list;
            }
        }
        
        #endregion;

        #region Properties

        /// <summary>
        /// Returns a list of repositories as being stored in settings.
        /// </summary>
        public List<ModuleRepositorySettingItem> Repositories
        {
            get
            {
                List<ModuleRepositorySettingItem> list = new List<ModuleRepositorySettingItem>();

                try
                {
                    // The stored text is either salt, separator and cipher text, or plain XML.
                    // Example: "abc^^|||^^XYZ" splits into "abc" and "XYZ", and XYZ is decrypted
                    // with salt abc. If splitting leaves fewer than two parts, the raw text goes
                    // to the deserializer.
                    string xml = GetSettingItem(Key_XML).Value;
                    if ( !string.IsNullOrEmpty(xml) && xml.Contains(devider))
                    {
                        var values = xml.Split(new string[] { devider }, StringSplitOptions.RemoveEmptyEntries);
                        if ( values.Length > 1)
                        {
                            string salt = values[0];
                            string storedValue = values[1];
                            Services.EncryptionHelper help = new Services.EncryptionHelper();
                            xml = help.Decrypt(storedValue, salt);
                        }
                    }

                    if (xml != null && xml.Length > 0)
                    {
                        using (System.IO.StringReader sin = new System.IO.StringReader(xml))
                        {
                            XmlSerializer ser = new XmlSerializer(typeof(List<ModuleRepositorySettingItem>));
                            list = (List<ModuleRepositorySettingItem>)ser.Deserialize(sin);

                            ser = null;
                        }
                    }
                }
                catch (Exception)
                {
                }
                return list;
            }
            set
            {
                StringBuilder sb = new StringBuilder();
                // A null or empty list serializes to an empty string, which is still encrypted and
                // stored with a new salt rather than being written as blank.
                if (value != null && value.Count > 0)
                {
                    try
                    {
                        using (System.IO.StringWriter os = new System.IO.StringWriter(sb))
                        {
                            XmlSerializer ser = new XmlSerializer(typeof(List<ModuleRepositorySettingItem>));
                            ser.Serialize(os, value);
                            ser = null;
                        }
                    }
                    catch (Exception)
                    { }
                }
                Services.EncryptionHelper help = new Services.EncryptionHelper();
                // A new salt is made on every assignment, so the stored text changes even when the
                // list does not. The getter recovers the salt from the prefix.
                string salt = help.CreateNewSalt(20, 7);
                string encryptedValue = salt + devider + help.Encrypt(sb.ToString(), salt);
                SetKey(Key_XML, encryptedValue);
                sb = null;
            }
        }

        /// <summary>
        /// Writes the value to every item whose key matches, and does nothing if none matches. Null
        /// is stored as an empty string.
        /// </summary>
        private void SetKey(string key, string value)   { if (value == null) value = ""; Values.Where(k => k.Key == key).ToList().ForEach(item => { item.Value = value; }); }

        public bool UpdateWithoutPrompt
        {
            get { return GetSettingItem(Key_InstallUpdatesWithoutPrompt).ValueBool; }
            set
            {
                Values.Where(k => k.Key == Key_InstallUpdatesWithoutPrompt).ToList().ForEach(item => { item.Value = value.ToString(); });
            }
        }
        public bool DoNotInstallUpdates
        {
            get { return GetSettingItem(Key_NeverUpdate).ValueBool; }
            set
            {
                Values.Where(k => k.Key == Key_NeverUpdate).ToList().ForEach(item => { item.Value = value.ToString(); });

            }
        }
        public string DefaultShellProviderKey
        {
            get { return GetSettingItem(Key_ShellDefaultProvider).Value; }
            set { string val = value; if (val == null) val = ""; SetKey(Key_ShellDefaultProvider, val); }
        }
        public string DefaultProviderKey
        {
            get { return GetSettingItem(Key_DefaultProvider).Value; }
            set { string val = value; if (val == null) val = ""; SetKey(Key_DefaultProvider, val); }
        }

        public ModuleRepositorySettingItem DefaultRepository
        {
            get
            {
                // When no repositories are stored, Load runs first, then the built-in list and
                // both default keys are written, then Save runs. All of this happens at Global
                // level with an empty state string. Later calls then find a one-item list.
                var lvl = SettingsImplementationLevel.Global;
                var state = "";

                var repositories = Repositories;
                if ( repositories == null || repositories.Count == 0)
                {
                    var rep = InitialRepository;
                    Load(lvl, state);
                    Repositories = rep;
                    this.DefaultProviderKey = rep[0].UniqueID;
                    this.DefaultShellProviderKey = rep[0].UniqueID;
                    Save(lvl, state);
                    return rep[0];
                }

                // With one repository, or when no entry matches DefaultProviderKey, the first
                // entry is used; otherwise the first matching entry is used. Example: with entries
                // A and B, default key B returns B, and default key C returns A.
                if (repositories.Count == 1 || repositories.Count(k => k.UniqueID == this.DefaultProviderKey) < 1)
                    return repositories[0];
                return repositories.FirstOrDefault(k => k.UniqueID == this.DefaultProviderKey);
            }
        }

        public ModuleRepositorySettingItem DefaultShellRepository
        {
            get
            {
                var repositories = Repositories;
                // An empty list defers to DefaultRepository, which also seeds the store. Otherwise
                // the same choice is made as in DefaultRepository, but using the shell provider
                // key.
                if (repositories == null || repositories.Count == 0)
                    return DefaultRepository;

                if (repositories.Count == 1 || repositories.Count(k => k.UniqueID == this.DefaultShellProviderKey) < 1)
                    return repositories[0];
                return repositories.FirstOrDefault(k => k.UniqueID == this.DefaultShellProviderKey);
            }
        }

        public string ProviderFullAssemblyName
        {
            get
            {
                try
                {
                    // Any exception while resolving the default repository, including during
                    // seeding, falls back to the full name of the HTTP repository type.
                    return DefaultRepository.ProviderName;
                }
                catch (Exception)
                {
                    return typeof(HTTPRepository).FullName;
                }
            }
        }

        public string ModulePath
        {
            get
            {
                try
                {
                    // On failure this falls back to the beta address, not the production address
                    // used for seeding.
                    return DefaultRepository.ModulePath;
                }
                catch (Exception)
                {
                    return BetaModuleRepositoryURL;
                }
            }
            set
            {
            }
        }

        public string ShellPath
        {
            get
            {
                // Always resolves to ModulePath, so it follows DefaultRepository rather than
                // DefaultShellRepository.
                return ModulePath;
            }
        }

        #endregion

    }
}
