/*
 * Declares the Repository Builder module's user-level settings: a module repository path, plus an
 * FTP address, user ID, sFTP flag and port. Each one is registered through AddItem with a default
 * value, a label and a value type. Both constructors run Initialize. Only the provider-taking
 * constructor also assigns SettingsProvider, and it does so after the items already exist.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using System;


namespace PriraVik.Desktop.RepositoryBuilder.Services
{
    public class YourSettings : BaseSettingClass
    {
        public const string Key_RepositoryPath = "Modules-44F1-repPath-20180820";
        public const string Key_URLPath = "Repo_FTPUrl";
        public const string Key_UserID = "Repo_FTP_USERID";
        public const string Key_IsFTP = "Repo_IsFTP";
        public const string Key_Port = "Repo_Port";

        public YourSettings(ISettingsProvider provider) : base()
        {
            ImagePackPath = "/PriraVik.Desktop.RepositoryBuilder;component/Views/Images/DownloadIcon.png";
            Initialize();
            SettingsProvider = provider;
        }

        public YourSettings() : base()
        {
            ImagePackPath = "/PriraVik.Desktop.RepositoryBuilder;component/Views/Images/DownloadIcon.png";
            Initialize();
        }

        public void Initialize()
        {
            this.ModuleName = "Repository Builder Module";

            this.EncryptedCollection = false;
            this.GlobalSettings = true;

            // Keys holds just the repository path key; the other four items are registered with
            // AddItem alone.
            this.Keys = new[]
            {
                Key_RepositoryPath
            };
            string stage = @"C:\0_ToolboxCatalog\";
            // The user ID default is the logged-in account name, read each time Initialize runs.
            string UserID = System.Environment.UserName;
            string URLPath = "sftp://repo-host.corp.example";
            AddItem(Key_RepositoryPath, "Module Repository Path", ModuleName, false, stage, "", SettingsImplementationLevel.User, typeof(string));
            AddItem(Key_URLPath, "FTP Repo", ModuleName, false, URLPath, "", SettingsImplementationLevel.User, typeof(string));
            // Defaults are passed as strings, even for the bool-typed sFTP item; the target type
            // is given as the last argument.
            AddItem(Key_IsFTP, "sFTP", ModuleName, false, "true", "", SettingsImplementationLevel.User, typeof(bool));
            AddItem(Key_UserID, "Employee ID", ModuleName, false, UserID, "", SettingsImplementationLevel.User, typeof(string));
            AddItem(Key_Port, "Server Port", ModuleName, false, "22", "", SettingsImplementationLevel.User, typeof(string));
        }

    }
}
