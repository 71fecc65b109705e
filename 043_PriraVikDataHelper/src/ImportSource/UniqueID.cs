/*
 * Joins the local time, down to fractions of a second on a 12-hour clock without AM/PM, with a new
 * GUID, so each call returns a different string.
 */
using System;

namespace PriraVik.DataHelper.ImportSource
{
    public static class UniqueID
    {
        public static string UniqueIDValue { 
            get 
              {
                DateTime dtToday = DateTime.Now;
                return dtToday.ToString("MMddyyyy_hhmmss_fffff_") + Guid.NewGuid().ToString();
                } 
        } //end prop
    } //end class
} //end namespace
