/*
 * Serializable timer definition whose Time is "H:M:S" text, read as an interval length or as a
 * time of day. MilliSeconds gives the interval length for Interval timers and a fixed 400 for any
 * other type. Fired tells whether the current time falls within a 400 ms window just after today's
 * mark. Validate collects required-field messages, and PrettyString formats a one-line summary.
 */
using System;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    [Serializable]
    public class TimerItem
    {
        public string TimerUniqueName { get; set; }
        public bool GlobalTimer { get; set; }
        public string Time { get; set; }
        public TimerType Type { get; set; }

        public double MilliSeconds
        {
            get
            {
                if (this.Type == TimerType.Interval)
                {
                    // Time must split into exactly three colon-separated parts, or this throws;
                    // parts that are not integers count as 0. For example, "00:00:15" gives new
                    // TimeSpan(0, 0, 15), which is 15000 ms, and "1:xx:0" gives 3600000.
                    string[] t = Time.Split(':');

                    if (t.Length != 3)
                    {
                        throw new Exception("Invalid time format: " + Time);
                    }

                    int t1 = 0;
                    int t2 = 0;
                    int t3 = 0;

                    int.TryParse(t[0], out t1);
                    int.TryParse(t[1], out t2);
                    int.TryParse(t[2], out t3);

                    var ts = new TimeSpan(t1, t2, t3);

                    return ts.TotalMilliseconds;
                }
                else
                {
                    // TimeOfDay and None timers both get a fixed 400 ms.
                    return 400;
                }
            }
        }

        public bool Fired
        {
            get
            {
                int t1 = 0;
                int t2 = 0;
                int t3 = 0;

                string[] t = Time.Split(':');

                if (t.Length != 3)
                {
                    throw new Exception("Invalid time format: " + Time);
                }



                int.TryParse(t[0], out t1);
                int.TryParse(t[1], out t2);
                int.TryParse(t[2], out t3);

                // The mark is today at H:M:S plus 500 ms. Hours above 23, or minutes or seconds
                // above 59, make this constructor throw.
                var p = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, t1, t2, t3, 500);

                TimeSpan tsp = DateTime.Now.Subtract(p);

                // True only while the current time is more than 0 and less than 401 ms past the
                // mark. For "08:30:00", a current time of 08:30:00.700 is 200 ms past and fires,
                // while 08:30:01.000 is 500 ms past and does not.
                if (tsp.TotalMilliseconds > 0 && tsp.TotalMilliseconds < 401)
                {
                    return true;
                }


                return false;
            }
        }

        public string Validate
        {
            get
            {
                // Empty when valid; otherwise one message per missing item, each ending in a
                // newline.
                string error = "";

                if (string.IsNullOrEmpty(this.TimerUniqueName)) { error += "Name is required." + Environment.NewLine; }
                if (this.Type == TimerType.None) { error += "Interval type must be specified." + Environment.NewLine; }
                if (string.IsNullOrEmpty(this.Time)) { error += "Time is required." + Environment.NewLine; }

                return error;
            }
        }

        public TimerItem()
        {
            this.TimerUniqueName = "";
            this.GlobalTimer = false;
            this.Time = "00:00:15";
            this.Type = TimerType.Interval;
        }

        public string PrettyString
        {
            get
            {
                string rets = this.TimerUniqueName + "  fires " + this.Time;
                if (this.Type == TimerType.TimeOfDay)
                {
                    rets += " (time of day)";
                }

                return rets;
            }
        }
    }
}
