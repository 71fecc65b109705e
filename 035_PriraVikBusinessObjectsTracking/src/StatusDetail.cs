/*
 * Records one status event with its time, code, description and location, and renders it as a
 * single line through FormattedScan. The line is built in order: optional timestamp, then
 * description, then a colon and whatever location parts are present.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using PriraVik.BusinessObjects;

namespace PriraVik.BusinessObjects.Tracking
{
    public class StatusDetail
    {
        [Description("Last Update")]
        public DateTime? LastUpdate { get; set; }

        [Description("Event Code")]
        public string EventCode { get; set; }
        [Description("Description")]
        public string Description { get; set; }
        [Description("Event Location")]
        public PriraVik.BusinessObjects.Location Location { get; set; }


        public StatusDetail()
        {
            LastUpdate = null;
            EventCode = "";
            Description = "";
            Location = new PriraVik.BusinessObjects.Location();
        }

        public string FormattedScan
        {
            get
            {
                // Empty, whitespace-only or "Not Available" descriptions render as "" with no date
                // or location.
                if (Description == null || Description.Trim() == "" ||Description.Trim() =="Not Available") return "";

                string result = "";
                if (LastUpdate.HasValue)
                    result += LastUpdate.Value.ToString("MM.dd.yyyy HH:mm ");
                // A time of exactly midnight is dropped: "MM.dd.yyyy 00:00 " becomes "MM.dd.yyyy
                // ", leaving only the date and one space.
                if (result.Contains("00:00"))
                    result = result.Replace("00:00","").Trim() +" ";
                

                result += Description + " ";

                if (Location != null)
                {
                    string tempResult = "";
                    if (Location.City != null && Location.City.Trim() != "")
                        tempResult += Location.City + ", ";
                    if (Location.State != null && Location.State.Trim() != "")
                        tempResult += Location.State + " ";
                    if (Location.PostalCode != null && Location.PostalCode.Trim() != "")
                        tempResult += Location.PostalCode + " ";
                    if (Location.CountryCode != null && Location.CountryCode.Trim() != "")
                        tempResult += Location.CountryCode + " ";
                    // The colon is added whenever Location is non-null, even with every part
                    // blank. With only city C and state S set, the line ends "Description: C, S ",
                    // including the trailing space.
                    result = result.Trim() + ": " + tempResult;
                }
                return result;
            }
        }
     }
}
