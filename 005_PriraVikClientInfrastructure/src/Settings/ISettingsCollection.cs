using System.Collections.Generic;
using Microsoft.Practices.Unity;

namespace PriraVik.Client.Infrastructure.Settings
{
    public enum SettingsImplementationLevel
    {
        Global,
        Machine,
        User
    }

    /// <summary>
    /// Load and Save default to Global level with no association, so callers must pass both to
    /// reach machine or user settings.
    /// </summary>
    public interface ISettingsCollection
    {
        string ModuleName { get; set; }

        string[] Keys { get; set; }

        List<SettingItem> Values { get; set; }

        bool PersistLocal { get; set; }

        string LocalFileName { get; }

        string LocalPath { get; set; }

        void Save(SettingsImplementationLevel level = SettingsImplementationLevel.Global, string implementationAssociation = "");

        void Load(SettingsImplementationLevel level = SettingsImplementationLevel.Global, string implementationAssociation = "");

        /// <summary>
        /// Marks the collection as stored encrypted.
        /// </summary>
        bool EncryptedCollection { get; set; }

        bool GlobalSettings { get; set; }

        void Initialize();

        IUnityContainer Container { get; set; }

        void ClearItems();

        bool CustomSetupScreen { get; }

        string ImagePackPath { get; }
        bool IntegrationSettings { get; }
    }
}
