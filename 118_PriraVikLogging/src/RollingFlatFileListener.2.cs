/*
 * Stores rolling-file settings: a size limit in kilobytes, a RollInterval and a maximum count of
 * archived files, each raising PropertyChanged when set. Every Listener holds one in
 * RollingFlatFileData.
 */
using System;

namespace PriraVik.Logging
{
    /// <summary>
    /// The numeric values are not in time order: Day is 0 and is the default, and Never is 5.
    /// </summary>
    [Serializable]
    public enum RollInterval
    {
        Day = 0,
        Hour = 1,
        Month = 2,
        Week = 3,
        Year = 4,
        Never = 5
    }

    [Serializable]
    public class RollingFlatFileListener : BaseLogItem
    {
        int _MaxArchivedFiles;
        RollInterval _RollingInterval;
        int _RollSizeKb;

        public int MaxArchivedFiles
        {
            get { return _MaxArchivedFiles; }
            set {
                _MaxArchivedFiles = value;
                this.OnPropertyChanged("MaxArchivedFiles");
            }
        }

        public int RollSizeKb
        {
            get { return _RollSizeKb; }
            set {
                _RollSizeKb = value;
                this.OnPropertyChanged("RollSizeKb");
            }
        }

        public RollInterval RollingInterval
        {
            get { return _RollingInterval; }
            set {
                _RollingInterval = value;
                this.OnPropertyChanged("RollingInterval");
            }
        }

        /// <summary>
        /// The defaults are 5 archived files, a 2048 KB (2 MB) size and a daily interval;
        /// ValidateModulesAndAdd lowers the archive count to 3 for the modules it adds.
        /// </summary>
        public RollingFlatFileListener()
        {
            this.MaxArchivedFiles = 5;
            this.RollSizeKb = 2048;
            this.RollingInterval = RollInterval.Day;
        }
    }
}
