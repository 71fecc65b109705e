/*
 * Carries the outcome of one meter request from CreateMeter back to ProcessItem.
 */
using System;

namespace PriraVik.Data.SQLProvider.Models
{
    [Serializable]
    public class MeterRequest
    {
        /// <summary>
        /// The strings start empty, so callers can append to Message and read the credentials
        /// without null checks. DatabaseID stays null until the credentials are inserted.
        /// </summary>
        public MeterRequest()
        {
            Error = false;
            Message = "";
            MeterNumber = "";
            UserKey = "";
            UserPassword = "";
            PriraVikLocationCode = "";
        }
        public bool Error { get; set; }
        public string Message { get; set; }
        public string MeterNumber { get; set; }
        public string UserKey { get; set; }
        public string UserPassword { get; set; }
        public string PriraVikLocationCode { get; set; }

        public int? DatabaseID { get; set; }

    }
}
