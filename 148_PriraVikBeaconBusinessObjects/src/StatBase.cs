using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 96
    /// STAT{00-20, 30-50, 55-74} Industry
    /// </summary>
    [Serializable]
    public class StatBase : BaseScan
    {
        [Description("Comment")]
        public string Comment { get; set; }

        /// <summary>
        /// Derived STAT classes overwrite TrackExceptionType after this runs. QualificationMarks is
        /// left as BaseScan sets it.
        /// </summary>
        public StatBase()
        {
            TrackExceptionType = "";
            TrackType = "07";
            Comment = "";
        }
    }
}
