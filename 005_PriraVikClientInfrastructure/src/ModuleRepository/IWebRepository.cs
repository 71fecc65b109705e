/*
 * Contract for a remote repository of downloadable content. The Get…List calls return its catalog
 * for each kind of item, the Download overloads fetch a chosen item to a path, and AsyncDownload
 * and CancelAsyncDownload start and stop a single file transfer. SetRepositorySettings passes in a
 * setting item. The paired Visible and Text properties (user name, machine name, password and ten
 * keys) say which credential fields apply and what to label them.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Security;


namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    public interface IWebRepository
    {
        DateTime LastUpdate { get; }

        List<SeedItem> GetSeedList();

        List<OnlineModule> GetModuleList();

        List<OnlinePackageRepositoryItem> GetPackageList();

        List<OnlineHelpItem> GetHelpList();

        List<OnlineImageItem> GetImageList();

        List<ShellRepositoryItem> GetShellList();

        List<OnlineCoreLibraryItem> GetCoreLibraryList();

        List<EulaItem> GetEULAList();

        List<OnlineModule> GetCoreModules();

        /// <summary>
        /// Downloads the specified p.
        /// </summary>
        /// <param name="p">The p.</param>
        /// <param name="Path">The path.</param>
        List<DownloadItem> Download(OnlinePackageGroup p, string Path);

        /// <summary>
        /// Unlike the package-group overload, which returns a list of DownloadItem, each
        /// single-item overload returns one DownloadItem.
        /// </summary>
        DownloadItem Download(OnlineHelpItem p, string Path);

        DownloadItem Download(SeedItem p, string Path);

        DownloadItem Download(OnlineImageItem p, string Path);

        string RepositoryID { get; }

        /// <summary>
        /// Gets the catalog path.
        /// Used to show where to place custom package repositories
        /// </summary>
        /// <value>The catalog path.</value>
        string CatalogPath { get; }

        void CancelAsyncDownload();

        void AsyncDownload(DownloadFile file);

        string RepositoryURL { get; }

        void SetRepositorySettings(ModuleRepositorySettingItem s);

        string RepositoryName { get; }

        bool UserNameVisible { get; }

        string UserNameText { get; }

        bool MachineNameVisible { get; }

        string MachineNameText { get; }

        bool PasswordVisible { get; }

        string PasswordText { get; }

        /// <summary>
        /// Key1 to Key10 repeat one pattern: KeyNVisible tells whether that field applies, and
        /// KeyNText gives its label.
        /// </summary>
        bool Key1Visible { get; }

        string Key1Text { get; }

        bool Key2Visible { get; }

        string Key2Text { get; }

        bool Key3Visible { get; }

        string Key3Text { get; }

        bool Key4Visible { get; }

        string Key4Text { get; }

        bool Key5Visible { get; }

        string Key5Text { get; }

        bool Key6Visible { get; }

        string Key6Text { get; }

        bool Key7Visible { get; }

        string Key7Text { get; }

        bool Key8Visible { get; }

        string Key8Text { get; }

        bool Key9Visible { get; }

        string Key9Text { get; }

        bool Key10Visible { get; }

        string Key10Text { get; }
    }
}
