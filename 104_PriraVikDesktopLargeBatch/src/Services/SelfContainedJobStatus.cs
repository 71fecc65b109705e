/*
 * Bindable progress snapshot for one large batch job. UpdateCount copies the record count,
 * processed count and average speed from an UpdateCount event and stamps LastUpdate with the local
 * time. Each property setter raises its own change notification.
 */
using PriraVik.Desktop.LargeBatch.Models;
using System;

namespace PriraVik.Desktop.LargeBatch.Services
{
    public class SelfContainedJobStatus : BaseModel
    {
        string _BatchTypeName;
        string _BatchName;
        DateTime _LastUpdate;
        string _DatabasePath;
        int _Records;
        int _Processed;
        double _AverageSpeed;

        /// <summary>
        /// LastUpdate starts at a fixed early date until the first update replaces it.
        /// BatchTypeName is not set here and stays null.
        /// </summary>
        public SelfContainedJobStatus()
        {
            this.BatchName = "";
            this.LastUpdate = new DateTime(1900, 1, 1);
            this.DatabasePath = "";
            this.Records = 0;
            this.Processed = 0;
            this.AverageSpeed = 0;
        }

        public void UpdateCount(Events.UpdateCount uc)
        {
            // A null update is ignored, leaving every value, including LastUpdate, unchanged.
            if (uc != null)
            {
                // Four setters run in turn, so a bound view receives four separate notifications
                // per update.
                this.LastUpdate = DateTime.Now;
                this.Records = uc.Records;
                this.Processed = uc.Processed;
                this.AverageSpeed = uc.AverageSpeed;
            }
        }

        public string BatchTypeName
        {
            get { return _BatchTypeName; }
            set { _BatchTypeName = value; OnPropertyChanged("BatchTypeName"); }
        }
        public string BatchName
        {
            get { return _BatchName; }
            set { _BatchName = value; OnPropertyChanged("BatchName"); }
        }
        public DateTime LastUpdate
        {
            get { return _LastUpdate; }
            set { _LastUpdate = value; OnPropertyChanged("LastUpdate"); }
        }
        public string DatabasePath
        {
            get { return _DatabasePath; }
            set { _DatabasePath = value; OnPropertyChanged("DatabasePath"); }
        }
        public int Records
        {
            get { return _Records; }
            set { _Records = value; OnPropertyChanged("Records"); }
        }
        public int Processed
        {
            get { return _Processed; }
            set { _Processed = value; OnPropertyChanged("Processed"); }
        }
        public double AverageSpeed
        {
            get { return _AverageSpeed; }
            set { _AverageSpeed = value; OnPropertyChanged("AverageSpeed"); }
        }
       

    }
}
