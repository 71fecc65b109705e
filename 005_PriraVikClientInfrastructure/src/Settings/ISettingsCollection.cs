using System.Collections.Generic;
using Unity;

namespace PriraVik.Client.Infrastructure.Settings
{
    public enum SettingsImplementationLevel
    {
        Global,
        Machine,
        User,
        // The names the modules load and save their settings under stand for the level they mean,
        // so that the provider (006), which keeps Global, Machine and User rows, finds them. A
        // name read or saved with the machine name (Computer, Station, Facility, Written,
        // CurrentUser, ApplicationLevelSettings, Company, Multiple, Backup, the sign-in's Core and
        // FederatedRegionForTerminator) is Machine, where the settings editor saves; one read with
        // the user name (GlobalUser, Single) is User; one read with no association, or a
        // placeholder that is set again before use, is Global.
        All = Global,
        AllUsers = Global,
        Any = Global,
        Application = Global,
        ApplicationBase = Global,
        Both = Global,
        Class = Global,
        Clients = Global,
        CompanyAndUser = Global,
        Current = Global,
        Customer = Global,
        Default = Global,
        Enterprise = Global,
        Full = Global,
        MasterColumnMappings = Global,
        Module = Global,
        None = Global,
        NonUserSetting = Global,
        Normal = Global,
        NotImplemented = Global,
        NotSpecified = Global,
        OnlineServices = Global,
        Provider = Global,
        Public = Global,
        System = Global,
        WebApp = Global,
        ApplicationLevelSettings = Machine,
        Backup = Machine,
        Client = Machine,
        Company = Machine,
        Computer = Machine,
        Core = Machine,
        CurrentUser = Machine,
        Device = Machine,
        Facility = Machine,
        FederatedRegionForTerminator = Machine,
        Intermediate = Machine,
        LOCAL = Machine,
        Local = Machine,
        LocalMachine = Machine,
        MACHINE = Machine,
        MachineLevel = Machine,
        Multiple = Machine,
        NonRoaming = Machine,
        SaveToMachine = Machine,
        Setup = Machine,
        SingleMachineAllUsers = Machine,
        Station = Machine,
        Workstation = Machine,
        Written = Machine,
        EndUser = User,
        GlobalUser = User,
        Operator = User,
        Person = User,
        RecipientAndAdministrator = User,
        Roaming = User,
        Single = User,
        USER = User,
        UserLevel = User,
        UserLevelSettings = User,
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
