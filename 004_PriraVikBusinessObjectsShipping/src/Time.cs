using System;
using PriraVik.BusinessObjects.Shipping.Enums;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Holds a time of day as hour and minute text plus an AM/PM flag; the text is not checked
    /// until GetHour or GetMinute parses it.
    /// </summary>
    [Serializable]
    public class Time
    {
        public string Minute { get; set; }

        public string Hour { get; set; }

        public AmPm AmPm { get; set; }

        public int GetHour()
        {
            int val = 0;

            try
            {
                // Any text that does not parse as a 16-bit integer, including null, empty or "8a",
                // yields 0 rather than an error.
                val = Convert.ToInt16(this.Hour);
            }
            catch (Exception)
            {
                val = 0;
            }

            return val;
        }

        public int GetMinute()
        {
            int val = 0;
            try
            {
                // Same rule as GetHour: unparseable or out-of-range minute text yields 0.
                val = Convert.ToInt16(this.Minute);
            }
            catch (Exception)
            {
                val = 0;
            }

            return val;
        }

        /// <summary>
        /// Pads hour and minute to two digits, e.g. hour "8" and minute "5" give "08:05". AmPm is
        /// not included, and values of 100 or more are not truncated.
        /// </summary>
        public string GetFormattedString()
        {
            string time = "";

            if (GetHour() < 10)
                time += "0" + GetHour().ToString();
            else
                time = GetHour().ToString();

            time += ":";

            if (GetMinute() < 10)
                time += "0" + GetMinute().ToString();
            else
                time += GetMinute().ToString();

            return time;
        }

        /// <summary>
        /// Creates a time object from a string in the format HH:MM
        /// </summary>
        /// <param name="str"></param>
        public Time(string str)
        {
            try
            {
                // Only the first two parts are used, so "08:30:15" keeps "08" and "30". Text with
                // no colon fails on ss[1], and null text fails on Split; both surface as the
                // rethrown message.
                string[] ss = str.Split(':');
                this.Hour = ss[0];
                this.Minute = ss[1];
            }
            catch (Exception ex)
            {
                string msg = "Error parsing time: " + ex.Message.ToString() + "\nTime must be in the following format: HH:MM";
                throw new Exception(msg);
            }
        }

        /// <summary>
        /// Creates an 08:00 AM object
        /// </summary>
        public Time()
        {
            this.Hour = "08";
            this.Minute = "00";
            this.AmPm = AmPm.AM;
        }

        /// <summary>
        /// Creates a time object, 08:00 AM by default
        /// </summary>
        /// <param name="Hours"></param>
        /// <param name="Minutes"></param>
        /// <param name="AMPM"></param>
        public Time(int Hours = 8, int Minutes = 00, AmPm AMPM = AmPm.AM)
        {
            this.Hour = Hours.ToString();
            this.Minute = Minutes.ToString();
            this.AmPm = AMPM;
        }

        /// <summary>
        /// Creates a time object, 08:00 AM by default
        /// </summary>
        /// <param name="H"></param>
        /// <param name="M"></param>
        /// <param name="AMPM"></param>
        public Time(string H = "08", string M = "00", AmPm AMPM = AmPm.AM)
        {
            this.Hour = H;
            this.Minute = M;
            this.AmPm = AMPM;
        }

        /// <summary>
        /// Returns today's date combined with the time in this object.
        /// </summary>
        /// <param name="dt">Ignored in this method. </param>
        /// <returns>Returns todays date combined with the time in this object.</returns>
        public string CombineDateWithTime(DateTime dt)
        {
            // The date part always comes from the current local date, so the dt argument has no
            // effect. The date text follows the current culture's short date pattern.
            string str = DateTime.Now.ToShortDateString();
            str += " ";
            str += this.GetFormattedString();
            return (str);
        }


        /// <summary>
        /// Returns today's date combined with the time in this object.
        /// </summary>
        /// <param name="dt">Ignored in this method. </param>
        /// <returns>Returns todays date combined with the time in this object.</returns>
        public DateTime CombineDateWithTime2(DateTime dt)
        {
            // Parsing back uses the current culture, so it round-trips only while the culture
            // stays the same between the two calls.
            DateTime result = DateTime.Parse(this.CombineDateWithTime(dt));
            if (this.AmPm == AmPm.PM && result.Hour < 12)
                result = result.AddHours(12);
            return (result);
        }
    }
}
