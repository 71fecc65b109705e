/*
 * A bindable record of one help file's details: each property setter stores its value and then
 * raises PropertyChanged with that property's name, so WPF bindings refresh after every
 * assignment.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Desktop.RepositoryBuilder
{
    public class HelpFile : INotifyPropertyChanged
    {
        #region NotifyPropertyChange

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Raising is skipped when no handler is attached, so setters used before any binding
            // simply store the value.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion




        private string _FileName;
        public string HelpFileName { get { return _HelpFileName; } set { _HelpFileName = value; OnPropertyChanged(nameof(HelpFileName)); } }

        public string ModuleName { get { return _ModuleName; } set { _ModuleName = value; OnPropertyChanged(nameof(ModuleName)); } }

        public string ModuleID { get { return _ModuleID; } set { _ModuleID = value; OnPropertyChanged(nameof(ModuleID)); } }
        /// <summary>
        /// Nullable, and the constructor leaves it null to mean no publish date has been set.
        /// </summary>
        public DateTime? PublishDate { get { return _PublishDate; } set { _PublishDate = value; OnPropertyChanged(nameof(PublishDate)); } }

        public string Version { get { return _Version; } set { _Version = value; OnPropertyChanged(nameof(Version)); } }

        public string FileName { get { return _FileName; } set { _FileName = value; OnPropertyChanged(nameof(FileName)); } }

        public HelpFile()
        {
            FileName = "";
            ModuleID = "";
            Version = "0.0.0.1";
            PublishDate = null;
            HelpFileName = "";
            ModuleName = "";
        }

        private string _ModuleID;

        private DateTime? _PublishDate;
        private string _Version;

        private string _HelpFileName;
        private string _ModuleName;
    }
}
