/*
 * Builds the strings from 0 through max inclusive, zero-padded to two digits, for use as
 * time-of-day choices.
 */
using System.Collections.Generic;

namespace PriraVik.Desktop.Restart.Models
{
    public static class FormattedTimeInteger
    {
        public static List<string> FormattedTime(int max=23)
        {
            List<string> lst = new List<string>();

            for (int i = 0; i < max+1; i++)
            {
                string s = i.ToString();
                // Only single digits get a leading zero, so max 23 yields "00" through "23": 24
                // items.
                if (s.Length<2)
                {
                    s = "0" + s;
                }
                lst.Add(s);
            }

            return lst;
        }
    }
}
