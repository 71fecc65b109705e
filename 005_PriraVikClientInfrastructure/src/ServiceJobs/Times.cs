using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.ServiceJobs
{
    /// <summary>
    /// A user defined time of day.  This is used to capture in xml file in a nice human form
    /// </summary>
    public class Times
    {
        /// <summary>
        /// No range is enforced; values outside 0–23 or 0–59 only fail when FormattedDateTime
        /// builds the DateTime.
        /// </summary>
        public int Hour { get; set; }
        public int Minute { get; set; }
        public int Second { get; set; }
        /// <summary>
        /// The parameterless constructor is required by XmlSerializer and defaults to 08:00:00.
        /// </summary>
        public Times()
        {
            Hour = 8;
            Minute = 0;
            Second = 0;
        }
        [System.Xml.Serialization.XmlIgnore]
        public string Time { get { return FormatNumeric(Hour) + ":" + FormatNumeric(Minute) + ":" + FormatNumeric(Second); } }
        public Times(int hour, int minute, int second = 0)
        {
            Hour = hour;
            Minute = minute;
            Second = second;
        }
        /// <summary>
        /// Non-numeric text makes Convert.ToInt32 throw a FormatException, while null converts to
        /// 0.
        /// </summary>
        public Times(string hour, string minute, string second = "0")
        {
            Hour = Convert.ToInt32(hour);
            Minute = Convert.ToInt32(minute);
            Second = Convert.ToInt32(second);
        }
        public override string ToString() { return Time; }

        [System.Xml.Serialization.XmlIgnore]
        public List<string> Hours
        {
            get
            {
                List<string> l = new List<string>();
                for (int i = 0; i < 24; i++)
                    l.Add(FormatNumeric(i));
                return l;
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public List<string> Minutes
        {
            get
            {
                List<string> l = new List<string>();
                for (int i = 0; i < 60; i++)
                    l.Add(FormatNumeric(i));
                return l;
            }
        }
        /// <summary>
        /// format a string value so we can keep 0 in front
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private string FormatNumeric(int i)
        {
            string s = i.ToString();
            if (s.Length < 2) s = "0" + s;
            return s;//return as string so the zeros show
        }
        /// <summary>
        /// today's date at this time of day
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime FormattedDateTime
        {
            get
            {
                DateTime today = DateTime.Now;
                return new DateTime(today.Year, today.Month, today.Day, Hour, Minute, 0);
            }
        }
    }
}
