using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 146
    /// SOP Industry
    /// </summary>
    [Serializable]
    public class SOP : BaseScan
    {
        [Description("Route Number")]
        public string RouteNumber { get; set; }

        /// <summary>
        /// TrackType 01 with no exception code or mark. The route starts empty, not null.
        /// </summary>
        public SOP()
        {
            TrackType = "01";
            TrackExceptionType = "";
            QualificationMarks = "";
            RouteNumber = "";
        }
    }
}
