/*
 * Reporting service settings shaped for XmlSerializer, holding the transmit time, save interval,
 * enabled flag, level, host URL, unique ID and migration state. It derives from BaseModel, but
 * only the two dates, MigrationPostponeCount and SQLCEMigrated raise change notifications; the
 * other setters change silently. CloneObject returns a separate instance with every stored value
 * copied.
 */
using System;
using System.Xml.Serialization;

namespace PriraVik.Reporting.Service
{
    [Serializable]
    public class Settings : BaseModel
    {
        private TimeSpan _TransmitTime;
        private int _SaveInterval;
        private bool _ReportingServiceEnabled;
        private BusinessObjects.Levels _Level;
        private string _HostURL;
        private string _UniqueID;

        private DateTime _LastTransmitDate;
        private DateTime _LastUpdateDate;
        private int _MigrationPostponeCount;
        private bool _SQLCEMigrated;
        
        /// <summary>
        /// Excluded from XML; the value travels through XmlTransmitTime as text such as 02:30:00.
        /// </summary>
        [XmlIgnore]
        public TimeSpan TransmitTime { get { return _TransmitTime; } set { _TransmitTime = value; } }
        /// <summary>
        /// On read, an empty string leaves the current time unchanged, while any other text goes
        /// through TimeSpan.Parse, which throws on text it cannot parse.
        /// </summary>
        [XmlElement(ElementName = "TransmitTime")]
        public string XmlTransmitTime { get { return this.TransmitTime.ToString(); } set { if (value != "") TransmitTime = TimeSpan.Parse(value); } }

        public int SaveInterval { get { return _SaveInterval; } set { _SaveInterval = value; } }
        public bool ReportingServiceEnabled { get { return _ReportingServiceEnabled; } set { _ReportingServiceEnabled = value; } }
        public BusinessObjects.Levels Level { get { return _Level; } set { _Level = value; } }
        public string HostURL { get { return _HostURL; } set { _HostURL = value; } }
        public string UniqueID { get { return _UniqueID; } set { _UniqueID = value; } }

        public DateTime LastTransmitDate
        {
            get { return _LastTransmitDate; }
            set { _LastTransmitDate = value; OnPropertyChanged("LastTransmitDate"); }
        }

        public DateTime LastUpdateDate
        {
            get { return _LastUpdateDate; }
            set { _LastUpdateDate = value; OnPropertyChanged("LastUpdateDate"); }
        }

        public int MigrationPostponeCount { get { return _MigrationPostponeCount; } set { _MigrationPostponeCount = value; OnPropertyChanged("MigrationPostponeCount"); } }
        public bool SQLCEMigrated { get { return _SQLCEMigrated; } set { _SQLCEMigrated = value; OnPropertyChanged("SQLCEMigrated"); } }

        public Settings()
        {
            ReportingServiceEnabled = false;
            TransmitTime = TimeSpan.Parse("00:00");
            XmlTransmitTime = TransmitTime.ToString();
            SaveInterval = 5;
            Level = BusinessObjects.Levels.production;
            HostURL = "";
            UniqueID = "";
            // The default DateTime serves as the starting last transmit and last update dates.
            LastTransmitDate = new DateTime();
            LastUpdateDate = new DateTime();
            MigrationPostponeCount = 0;
            SQLCEMigrated = false;
        }
        
        /// <summary>
        /// Builds a new Settings through the constructor and then copies each stored value; copying
        /// TransmitTime also carries the XML text, since XmlTransmitTime is derived from it, and
        /// notifications raised on the copy reach no handlers yet.
        /// </summary>
        public Settings CloneObject()
        {
            var a = new Settings();
            a.ReportingServiceEnabled = this.ReportingServiceEnabled;
            a.SaveInterval = this.SaveInterval;
            a.TransmitTime = this.TransmitTime;
            a.Level = this.Level;
            a.UniqueID = this.UniqueID;
            a.HostURL = this.HostURL;
            a.LastTransmitDate = this.LastTransmitDate;
            a.LastUpdateDate = this.LastUpdateDate;
            a.MigrationPostponeCount = this.MigrationPostponeCount;
            a.SQLCEMigrated = this.SQLCEMigrated;
            return a;
        }
    }
}
