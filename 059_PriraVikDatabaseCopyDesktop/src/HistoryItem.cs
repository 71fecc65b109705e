/*
 * Holds one history entry as a file name plus a timestamp and raises PropertyChanged when either
 * is set, so bound lists refresh. A display name and a settings-folder path are derived from the
 * file name on each read; they raise no notifications of their own.
 */
namespace PriraVik.DatabaseCopy.Desktop
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using PriraVik.Client.Infrastructure;

    public class HistoryItem : INotifyPropertyChanged
    {
        private string _FileName;

        private DateTime _FileDateTime;

        public string FileName
        {
            get
            {
                return this._FileName;
            }

            set
            {
                this._FileName = value;
                this.OnPropertyChanged("FileName");
            }
        }

        /// <summary>
        /// This is a windows OS oriented value.
        /// </summary>
        public string FileNameDisplay
        {
            get
            {
                // Drops the directory and the extension, so "copy.xml" shows as "copy"; a null
                // FileName gives null here.
                return Path.GetFileNameWithoutExtension(this.FileName);
            }
        }

        public string FileNameFullPath
        {
            get
            {
                // Path.Combine throws on a null FileName, and if FileName is already rooted it is
                // returned unchanged instead of being placed under the settings folder.
                return Path.Combine(Paths.SettingsPath, this.FileName);
            }
        }

        public DateTime FileDateTime
        {
            get
            {
                return this._FileDateTime;
            }

            set
            {
                this._FileDateTime = value;
                this.OnPropertyChanged("FileDateTime");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event field is null, so raising without this check would
            // throw.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
