/*
 * Models a status scan that adds return tracking fields to StatBase. StatBase's constructor runs
 * first and sets TrackType "07" and an empty exception type. This constructor then overrides the
 * exception type with "14" and starts the return fields as empty strings and NONE.
 */
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    ///     Description:          Tracking string decoding example on page 129
    ///     STAT14 Industry
    /// </summary>
    public class Stat14 : StatBase
    {
        public string ReturnTrackingNumber { get; set; }

        public string ReturnPackageAuthorizationName { get; set; }

        public Stat14Codes ReturnStatus { get; set; }

        public Stat14()
        {
            TrackExceptionType = "14";
            ReturnTrackingNumber = "";
            ReturnPackageAuthorizationName = "";
            ReturnStatus = Stat14Codes.NONE;
        }
    }
}
