/*
 * Comment scan: a BaseScan with free text, whose constructor sets track type "90".
 */
using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    public class COMMScan : BaseScan
    {
        [Description("Comment")]
        public String Comment { get; set; }

        public COMMScan()
        {
            Comment = "";
            TrackType = "90";
            TrackExceptionType = "";
            QualificationMarks = "";
        }
    }
}
