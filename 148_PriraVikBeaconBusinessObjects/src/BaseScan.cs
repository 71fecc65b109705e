/*
 * Base for scan records, holding fields every scan shares: whether it is sent, its time, type
 * codes, qualifying mark and location. Description attributes give each field a display label.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    [Serializable()]
    public class BaseScan
    {
        [Description("Send Scan")]
        public Boolean IsEnabled { get; set; }

        [Description("Scan Time")]
        public EventTimes ScanTime { get; set; }

        [Description("Scan Type")]
        public String TrackType { get; set; }

        [Description("Scan Exception Type")]
        public String TrackExceptionType { get; set; }

        [Description("Qualifying Mark")]
        public String QualificationMarks { get; set; }

        public String LocationCode { get; set; }

        public DateTime CustomScanTime { get; set; }

        /// <summary>
        /// True unless CustomScanTime falls in the year 1900, so the constructor's 1900-01-01
        /// default reads as "no custom time".
        /// </summary>
        public Boolean CustomScanTimePopulated { get
        {
            if (CustomScanTime.Year == 1900)
                return false;
            else
                return true;
        } }

        public BaseScan()
        {
            IsEnabled = false;
            ScanTime = new EventTimes();
            TrackType = "";
            TrackExceptionType = "";
            QualificationMarks = "";
            LocationCode = "";
            CustomScanTime = new DateTime(1900, 1, 1);
        }
    }
}
