/*
 * Defines the menu security keys and pairs each with a display name as a SecuredKeyDescription.
 * Each description property builds a new object from one key constant and a fixed name whenever it
 * is read. Menus gathers nineteen of these descriptions into an array in a fixed order. All key
 * strings are distinct from one another, so each menu can be granted or refused separately.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Client.Models
{
  /// <summary>
  /// This class defines the MUI MenuKeys and passes back the settings neeed for the security menu
  /// </summary>
  public static class Security
  {
    #region Static constant Menu Keys

    /// <summary>
    /// The descriptions below copy these values into Key. Renaming a constant changes nothing at
    /// run time, but editing its string changes the key that every description built from it
    /// carries.
    /// </summary>
    public const string FileMenuKey = "FileMenu_632368ED-DBDF-40FB-85FE-07574E30A4A7";
    public const string ExitMenuKey = "ExitMenu_632368ED-DBDF-40FB-85FE-07574E30A4A7";
    public const string FileMaintenanceMenuKey = "FileMaintenance_632368ED-DBDF-40FB-85FE-07574E30A4A7";
    public const string EditMenuSettingsKey = "EditSettings_632368ED-DBDF-40FB-85FE-07574E30A4A7";
    public const string ModuleMaintenanceMenuKey = "ModuleMaintenance_632368ED-DBDF-40FB-85FE-07574E30A4A7";
    public const string DatabasesMenuKey = "DatabasesMenu_326C57ED-0200-48B8-8D85-B014C6417127";
    public const string DesktopShellMenuKey = "DesktopShellManager_60A40049-2AC8-488F-9497-B94E481B51E4";
    public const string TransactionProviderMenuKey = "TransactionProviderMenu_ADEDA6D8-90C3-4C7F-AC0C-FEBA85D03433";
    /// <summary>
    /// This key and the five after it share one suffix and differ only in their prefixes, which
    /// keeps them unique.
    /// </summary>
    public const string DatabaseUpateMenuKey = "UpdateDatabaseSchemaMenu_EDD8D2C4-0D31-4DBA-BB58-BACCA14BC042";
    /// <summary>
    /// BatchWizardMenuKey and IntegrationWizardeMenuKey have no description property in this class,
    /// so Menus never carries them.
    /// </summary>
    public const string BatchWizardMenuKey = "BatchWizardMenu_EDD8D2C4-0D31-4DBA-BB58-BACCA14BC042";
    public const string ClearUpdateSecurityMenuKey = "ClearUpdateFlagMenu_EDD8D2C4-0D31-4DBA-BB58-BACCA14BC042";
    public const string IntegrationWizardeMenuKey = "IntegrationWizardMenu_EDD8D2C4-0D31-4DBA-BB58-BACCA14BC042";
    public const string ProductCodeMenuKey = "ProductCodeMenu_EDD8D2C4-0D31-4DBA-BB58-BACCA14BC042";
    public const string DataSourcesMenuKey = "DataSourcesMenu_EDD8D2C4-0D31-4DBA-BB58-BACCA14BC042";
    public const string ControlPanelMenuSettingsKey = "ControlPanel-DBDF-40FB-85FE-07574E30A4A7";
    public const string PrintersMenuSettingsKey = "Printers-DBDF-40FB-85FE-07574E30A4A7"; 
    public const string FSMSMenuSettingKey = "FSMSDefault-DD8D2C4-0D31-4DBA-BB58-BACC";
    public const string ModuleRepositorySettingsKey = "ModuleRepository_05282016_ABGH";
    public const string StartUpSettingsKey = "StartUp_05282016_ABGH";
    public const string BackupRestoreSettingsKey = "BackupRestore_20160711_NZ";
    public const string ModuleVersionsKey = "ModuleVersions_20160711_NZ";
    public const string CICAutoLoginMenuSettingsKey = "CICAutoLogin-85FE-07574E30A4A7";
    public const string LocalizationSettingsKey = "Locationziation_06222015_ZABGH";

    #endregion

    #region Product Code GUID
    /// <summary>
    /// Product code identifier kept apart from the menu keys; no member of this class reads it.
    /// </summary>
    public const string GUID = "E12B68E1-5D10-4FF0-832C-1EBB95925187";
    #endregion

    #region Security Descriptions

    /// <summary>
    /// Each description getter returns a new SecuredKeyDescription on every read. Changing Key or
    /// Name on a returned object therefore leaves later reads and other callers unaffected.
    /// </summary>
    public static SecuredKeyDescription ModuleVersions
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = ModuleVersionsKey;
        sd.Name = "Menu: Module Versions";
        return sd;
      }
    }
    /// <summary>
    /// Backed by BackupRestoreSettingsKey, so the property name and key name differ.
    /// </summary>
    public static SecuredKeyDescription ToolboxBackupRestore
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = BackupRestoreSettingsKey;
        sd.Name = "Menu: Toolbox Backup / Restore";
        return sd;
      }
    }
    public static SecuredKeyDescription CICAutoLoginMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = CICAutoLoginMenuSettingsKey;
        sd.Name = "Menu: CIC Auto Login";
        return sd;
      }
    }
    public static SecuredKeyDescription LocalizationMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = LocalizationSettingsKey;
        sd.Name = "Menu: Localization";
        return sd;
      }
    }
    /// <summary>
    /// StartUpMenu is not in Menus, so code that only walks Menus never sees this key. It is
    /// reachable through this property alone.
    /// </summary>
    public static SecuredKeyDescription StartUpMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = StartUpSettingsKey;
        sd.Name = "Menu: Start Up";
        return sd;
      }
    }
    public static SecuredKeyDescription ModuleRepositoryMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = ModuleRepositorySettingsKey;
        sd.Name = "Menu: Module Repository Settings";
        return sd;
      }
    }
    public static SecuredKeyDescription ControlPanelMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = ControlPanelMenuSettingsKey;
        sd.Name = "Menu: Control Panel";
        return sd;
      }
    }
    public static SecuredKeyDescription PrintersMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = PrintersMenuSettingsKey;
        sd.Name = "Menu: Printers";
        return sd;
      }
    }
    public static SecuredKeyDescription FSMSDefaultMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = FSMSMenuSettingKey;
        sd.Name = "Menu: FSMS Default Server";
        return sd;
      }
    }
    public static SecuredKeyDescription DataSourcesMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = DataSourcesMenuKey;
        sd.Name = "Menu: DataSources";
        return sd;
      }
    }

    public static SecuredKeyDescription ProductCodeMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = ProductCodeMenuKey;
        sd.Name = "Menu: Product Codes";
        return sd;
      }
    }
    /// <summary>
    /// Backed by ClearUpdateSecurityMenuKey; its display name refers to update and restart.
    /// </summary>
    public static SecuredKeyDescription ClearUpdateMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = ClearUpdateSecurityMenuKey;
        sd.Name = "Menu: Update and Restart ";
        return sd;
      }
    }
    public static SecuredKeyDescription DesktopShellManagerMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = DesktopShellMenuKey;
        sd.Name = "Menu: Desktop Shell Manager";
        return sd;
      }
    }
    /// <summary>
    /// Backed by DatabaseUpateMenuKey and shown under the name Database Updates.
    /// </summary>
    public static SecuredKeyDescription DatabaseSchemaMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = DatabaseUpateMenuKey;
        sd.Name = "Menu: Database Updates";
        return sd;
      }
    }
    public static SecuredKeyDescription DatabasesMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = DatabasesMenuKey;
        sd.Name = "Menu: Databases";
        return sd;
      }
    }
    /// <summary>
    /// TransactionProviderMenu is also missing from Menus and can be reached only through this
    /// property.
    /// </summary>
    public static SecuredKeyDescription TransactionProviderMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = TransactionProviderMenuKey;
        sd.Name = "Menu: Transaction Provider";
        return sd;
      }
    }
    public static SecuredKeyDescription FileMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = FileMenuKey;
        sd.Name = "Menu: File";
        return sd;
      }
    }
    public static SecuredKeyDescription ExitMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = ExitMenuKey;
        sd.Name = "Menu: Exit";
        return sd;
      }
    }
    public static SecuredKeyDescription FileMaintenanceMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = FileMaintenanceMenuKey;
        sd.Name = "Menu: File Maintenance";
        return sd;
      }
    }
    /// <summary>
    /// Backed by EditMenuSettingsKey, so the property name and key name do not match here.
    /// </summary>
    public static SecuredKeyDescription SettingsMenu
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = EditMenuSettingsKey;
        sd.Name = "Menu: Application Settings";
        return sd;
      }
    }
    /// <summary>
    /// Uses ModuleMaintenanceMenuKey and is labelled as the legacy module maintenance menu.
    /// </summary>
    public static SecuredKeyDescription ModuleMaintenance
    {
      get
      {
        var sd = new SecuredKeyDescription();
        sd.Key = ModuleMaintenanceMenuKey;
        sd.Name = "Menu: Module Maintenance Legacy";
        return sd;
      }
    }
    #endregion

    /// <summary>
    /// Builds a new nineteen-element array on each read. Every element comes from a fresh getter
    /// call, so changing the array or any item in it never reaches later reads.
    /// </summary>
    public static SecuredKeyDescription[] Menus
    {
      get
      {
        // Order follows this initializer. It starts with FileMenu and ExitMenu and ends with
        // ToolboxBackupRestore and ModuleVersions, so any caller that relies on position depends
        // on this listing.
        var sd = new[] 
        {
          FileMenu, ExitMenu, FileMaintenanceMenu, SettingsMenu,
          ModuleMaintenance, DatabasesMenu, DesktopShellManagerMenu,
          DatabaseSchemaMenu, ClearUpdateMenu,ProductCodeMenu, DataSourcesMenu,
          ControlPanelMenu, PrintersMenu, FSMSDefaultMenu, ModuleRepositoryMenu,
          LocalizationMenu, CICAutoLoginMenu, ToolboxBackupRestore, ModuleVersions
        };
        return sd;
      }
    }
  }
}
