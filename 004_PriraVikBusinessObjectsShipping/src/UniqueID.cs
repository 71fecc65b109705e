/*
 * Builds identifiers from the current local time plus a new GUID, with an optional object-name
 * prefix.
 */
using System;

namespace PriraVik.BusinessObjects.Shipping
{
    [Serializable]
    public static class UniqueID
    {
        public static string ID
        {
            get
            {
                DateTime dt = DateTime.Now;
                // hh is the 12-hour clock with no AM/PM mark, so the time part can repeat within a
                // day. The GUID is what keeps each ID different.
                return dt.ToString("MMddyyyy_hhmmss_fffff_") + Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Returns the objects name plus the timestamp. 
        /// </summary>
        /// <param name="ObjectName"></param>
        /// <returns></returns>
        public static string ObjectID(string ObjectName)
        {
            string retVal = ID;

            // A null ObjectName makes Replace throw, and the bare ID read earlier is returned. On
            // success, a second and fresh ID is used instead.
            try
            {
                retVal = ObjectName.Replace(" ", "_") + "_" + ID;
            }
            catch (Exception)
            {
            }

            return retVal;
        }
    }
}
