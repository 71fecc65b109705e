/*
 * Root settings object, written to and read from a LogSettings.XML file with XmlSerializer. It
 * owns the list of event categories and the three filter objects. Load copies those four
 * properties from a freshly deserialized instance into this one, and Save serializes this instance
 * back. ValidateModulesAndAdd adds a category for each module name not yet listed and then always
 * saves, so the usual sequence is Load followed by ValidateModulesAndAdd. After each save, the
 * Everyone group is given full control of the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Security.AccessControl;

namespace PriraVik.Logging
{
    /// <summary>
    /// The numeric values start at All = 0 and Off = 1; EventCategory defaults to All, and
    /// ValidateModulesAndAdd gives new modules other than STARTUP Off.
    /// </summary>
    [Serializable]
    public enum Severity
    {
        All = 0,
        Off = 1,
        Critcal = 2,
        Error = 3,
        Warning = 4,
        Information = 5,
        Verbose = 6,
        ActivityTracing = 7
    }

    [Serializable()]
    public class LogSettings : BaseLogItem
    {
        /// <summary>
        /// Fixed name of the settings file, joined to the folder passed to Save and Load.
        /// </summary>
        public const string FileName = "LogSettings.XML";
        private List<EventCategory> _events;
        private LoggingEnabledFilter _loggingFilters;
        private CategoryFilter _categoryFilters;
        private PriorityFilter _priorityFilters;
        

        public PriorityFilter PriorityFilters
        {
            get { return _priorityFilters; }
            set { _priorityFilters = value; OnPropertyChanged("PriorityFilters"); }
        }

        public List<EventCategory> Events
        {
            get { return _events; }
            set
            {
                _events = value;
                this.OnPropertyChanged("Events");
            }
        }

        public CategoryFilter CategoryFilters
        {
            get { return _categoryFilters; }
            set
            {
                _categoryFilters = value;
                this.OnPropertyChanged("CategoryFilters");
            }
        }

        public LoggingEnabledFilter LoggingFilters
        {
            get { return _loggingFilters; }
            set { 
                _loggingFilters = value;
                this.OnPropertyChanged("LoggingFilters");
            }
        }

        /// <summary>
        /// All four members start non-null, so the object is usable even when Load finds no file;
        /// XmlSerializer also needs this parameterless constructor.
        /// </summary>
        public LogSettings()
        {
            this.Events = new List<EventCategory>();
            this.LoggingFilters = new LoggingEnabledFilter();
            this.CategoryFilters = new CategoryFilter();
            this.PriorityFilters = new PriorityFilter();
        }

        /// <summary>
        /// Saves the info about the settings in the configuration directory
        /// </summary>
        /// <param name="folderPath">path to store the configuration to</param>
        public void Save(string folderPath)
        {
            // The path is built with a literal backslash separator, in Windows style.
            string fileName = folderPath + "\\" + FileName;

            // Creating the folder first lets Save succeed on a first run, when the configuration
            // directory does not exist yet.
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            XmlSerializer xs = new XmlSerializer(typeof(LogSettings));
            // Because the old file is deleted, the new file starts with the folder's inherited
            // permissions, so the access rule from AdjustReadWriteFile has to be applied again
            // after each write, as the last line does.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            // The using block disposes the writer, which flushes and closes the file before its
            // permissions are changed below.
            using (TextWriter tr = new StreamWriter(fileName))
            {
                xs.Serialize(tr, this);
            }

            xs = null;
            AdjustReadWriteFile(fileName);
        }

        /// <summary>
        /// Adds an allow rule giving the Everyone group full control to the file's existing ACL.
        /// Any failure, such as a missing file, no right to change permissions or a platform
        /// without Windows ACLs, is caught and dropped, so Save does not fail at this step.
        /// </summary>
        public static void AdjustReadWriteFile(string filename)
        {
            try
            {
                FileSystemAccessRule fAccessControl = new FileSystemAccessRule("Everyone", FileSystemRights.FullControl, AccessControlType.Allow);
                FileSecurity fSecurity = File.GetAccessControl(filename);

                fSecurity.AddAccessRule(fAccessControl);
                File.SetAccessControl(filename, fSecurity);
            }
            catch (Exception ex)
            {
                string exception_to_handle = ex.Message.ToString();
            }
        }

        /// <summary>
        /// Add modules used in the application that aren't currently in the settings file and add it.
        /// </summary>
        /// <param name="moduleName">name of modules in the application</param>
        /// <param name="folderName">folder name that the settings file is located</param>
        public void ValidateModulesAndAdd(string[] moduleName, string folderName)
        {
            // Names are matched to existing categories by exact, case-sensitive equality. A name
            // repeated in moduleName is added only once, because the later pass finds the category
            // the earlier one added. A null array throws in the foreach.
            foreach (string name in moduleName)
            {
                if (_events.Count(k => k.Name == name) < 1)
                {
                    EventCategory cat = new EventCategory();
                    cat.Name = name;
                    // A new module starts at Severity.Off; only a module named STARTUP, in any
                    // letter case, is switched to Severity.All below.
                    cat.MinimumSeverity = Severity.Off;

                    Listener list = new Listener();
                    list.FlatFileData = new FlatFileListener();
                    // Example: the module name Data Access gives the file name Log_Data
                    // Access.log, with the space kept.
                    list.FlatFileData.FileName = "Log_" + name + ".log";
                    list.RollingFlatFileData = new RollingFlatFileListener();
                    // Three archived files, fewer than the RollingFlatFileListener default of
                    // five.
                    list.RollingFlatFileData.MaxArchivedFiles = 3;
                    list.WindowsEventLogData = new EventLogListener();
                    list.ListenerType = ListenerTypes.RollingFlatFile;
                    // Example: Data Access becomes DataAccess_Listener_ followed by a new GUID, so
                    // the listener name is different every time a category is created.
                    list.Name = name.Replace(" ","") + "_Listener_" + Guid.NewGuid().ToString();

                    // ToUpper makes the STARTUP check case-insensitive. AutoFlush is already true
                    // from the EventCategory constructor, so in effect only the severity changes.
                    if (name.ToUpper() == "STARTUP")
                    {
                        cat.MinimumSeverity = Severity.All;
                        cat.AutoFlush = true;
                    }
                    cat.Listener = list;

                    _events.Add(cat);
                }
            }

            // Saves even when no category was added, which rewrites the file and applies the
            // permissions again.
            Save(folderName);
        }

        /// <summary>
        /// Replaces this object's four settings with those read from the file; if the file does not
        /// exist, nothing changes and the constructor defaults remain.
        /// </summary>
        public void Load(string folderPath)
        {
            string fileName = folderPath + "\\" + FileName;

            try
            {
                if (File.Exists(fileName))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(LogSettings));
                    using (TextReader tr = new StreamReader(fileName))
                    {
                        // Deserialization builds a separate instance through the parameterless
                        // constructor. Handlers on this object's PropertyChanged therefore stay
                        // attached while the setters below copy the values in, and each setter
                        // raises its own event.
                        LogSettings tempLogSettings = (LogSettings)xs.Deserialize(tr);
                        this.CategoryFilters = tempLogSettings.CategoryFilters;
                        this.Events = tempLogSettings.Events;
                        this.LoggingFilters = tempLogSettings.LoggingFilters;
                        this.PriorityFilters = tempLogSettings.PriorityFilters;
                    }
                }
            }
            catch (Exception)
            {
                // Any read or deserialize error, such as malformed XML, deletes the file, so the
                // next Save writes a fresh one from the current in-memory values; nothing is
                // reported to the caller.
                TryDelete(fileName);
            }
        }

        /// <summary>
        /// Best-effort removal: a file that cannot be deleted, for example because it is locked, is
        /// left in place and the error is dropped.
        /// </summary>
        void TryDelete(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch (Exception)
            { }
        }
    }
}
