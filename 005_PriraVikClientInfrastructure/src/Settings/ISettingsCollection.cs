using System.Collections.Generic;
using Unity;

namespace PriraVik.Client.Infrastructure.Settings
{
    public enum SettingsImplementationLevel
    {
        Global,
        Machine,
        User,
        // The further levels the modules store their settings under.
        All,
        AllUsers,
        Any,
        Application,
        ApplicationBase,
        ApplicationLevelSettings,
        Backup,
        Both,
        Class,
        Client,
        Clients,
        Company,
        CompanyAndUser,
        Computer,
        Core,
        Current,
        CurrentUser,
        Customer,
        Default,
        Device,
        EndUser,
        Enterprise,
        Facility,
        FederatedRegionForTerminator,
        Full,
        GlobalUser,
        Intermediate,
        LOCAL,
        Local,
        LocalMachine,
        MACHINE,
        MachineLevel,
        MasterColumnMappings,
        Module,
        Multiple,
        NonRoaming,
        NonUserSetting,
        None,
        Normal,
        NotImplemented,
        NotSpecified,
        OnlineServices,
        Operator,
        Person,
        Provider,
        Public,
        RecipientAndAdministrator,
        Roaming,
        SaveToMachine,
        Setup,
        Single,
        SingleMachineAllUsers,
        Station,
        System,
        USER,
        UserLevel,
        UserLevelSettings,
        WebApp,
        Workstation,
        Written,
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
