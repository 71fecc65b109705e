/*
 * Builds a new string on each read by formatting the current local time, on a 12-hour clock, with
 * a pattern that ends in a newly generated GUID.
 */
using System;

namespace PriraVik.Desktop.Import.FixedLengthFile.Models
{
    public static class UniqueID
    {
        #region Properties
        public static string UniqueIDValue
        {
            get
            {
                DateTime dt = DateTime.Now;
                return dt.ToString("MMddyyyy_hhmmss_fffff_" + Guid.NewGuid().ToString());
            }
        }
        #endregion
    }
}
