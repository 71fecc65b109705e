/*
 * Status record for one meter or account, stored in FSMSRatingStatus lists, with a Color property
 * that turns the status into a color name.
 */
using System;

namespace PriraVik.Desktop.RateValidation.Services
{
    [Serializable]
    public class FSMSRateStatusItem
    {
        public string WebServicesMeter { get; set; }
        public string FSMSMeter { get; set; }
        public string AccountNumber { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Null until AddStatus stamps it with the current time, unless the caller set it first.
        /// </summary>
        public DateTime? StatusTime { get; set; }
        public FSMSStatus Status { get; set; }
        public FSMSRateStatusItem()
        {
            WebServicesMeter = "";
            FSMSMeter = "";
            AccountNumber = "";
            Message = "";
            StatusTime = null;
            Status = FSMSStatus.None;
        }
        /// <summary>
        /// Returns a color name for each status. Values other than the four listed, including
        /// undefined enum values, give LightGray.
        /// </summary>
        public string Color
        {
            get
            {

                switch (Status) {
                    case FSMSStatus.Error:
                        return "LightCoral";
                    case FSMSStatus.None:
                        return "Orange";
                    case FSMSStatus.Rated:
                        return "LightGreen";
                    case FSMSStatus.RequestingRateDownload:
                        return "LightYellow";
                    default:
                        return "LightGray";
                } 
            }
        }
    }
}
