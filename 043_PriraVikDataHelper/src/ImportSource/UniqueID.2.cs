/*
 * Builds a text ID from the local time in MMddyyyy_hhmmss_fffff_ form, followed by a new GUID.
 */
using System;

namespace PriraVik.DataHelper.ImportSource
{
    public static class UniqueID
    {
        public static string UniqueIDValue
        {
            get
            {
                DateTime thisTime = DateTime.Now;
                return thisTime.ToString("MMddyyyy_hhmmss_fffff_") + Guid.NewGuid().ToString();
            }
        }
    }
}
