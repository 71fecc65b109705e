/*
 * Serializable request carrying a meter number, user credentials, a location code and an optional
 * database ID, plus an error flag and message. Every string starts empty, so only DatabaseID
 * starts null.
 */
using System;

namespace PriraVik.Desktop.Databases.Models
{
    [Serializable]
    public class MeterRequest
    {
        public bool Error { get; set; }
        public string Message { get; set; }
        public string MeterNumber { get; set; }
        public string UserKey { get; set; }
        public string UserPassword { get; set; }
        public string PriraVikLocationCode { get; set; }
        public int? DatabaseID { get; set; }

        public MeterRequest()
        {
            Error = false;
            Message = "";
            MeterNumber = "";
            UserKey = "";
            UserPassword = "";
            PriraVikLocationCode = "";
        }


    }
}
