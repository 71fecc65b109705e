using System;

namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// One item of a module's backup list (a BackupFields entry): a provider, a setting type, a
    /// file, or the files with an extension in a folder. The user ticks it to back it up or restore it.
    /// </summary>
    public class BackupFieldViewModel : BaseViewModel
    {
        private bool _isSelected;
        public bool IsSelected { get { return _isSelected; } set { _isSelected = value; OnPropertyChanged("IsSelected"); } }

        public string Description { get; set; }
        public string FileExtension { get; set; }
        public string FilePath { get; set; }
        public string BasePath { get; set; }
        public string SettingType { get; set; }
        public string SubSettingType { get; set; }

        /// <summary>
        /// The IBackupRestoreProvider type that backs up and restores this item, when its module gives one.
        /// </summary>
        public Type ItemProvider { get; set; }

        public bool ItemProviderEnabled { get { return ItemProvider != null; } }
    }
}
