/*
 * Tracks one timed attempt and tells whether it is still current: a token counts as valid only on
 * the machine that called Set, and only for two hours after that call.
 */
using System;

namespace PriraVik.Client.Infrastructure.Services
{
    public class CICFXIToken
    {
        public CICFXIToken()
        {
            MachineName = "";
            // The 1900 date sits far outside the two-hour window, so a new token stays invalid
            // until Set runs, even if MachineName is filled in.
            LastAttempt = new DateTime(1900, 1, 1, 1, 1, 1);
        }

        
        public string MachineName { get; set; }
        public DateTime LastAttempt { get; set; }

        public bool IsValid
        {
            get
            {
                if (string.IsNullOrEmpty(MachineName)) return false;
                if (MachineName != Environment.MachineName) return false;
                // The comparison is strict. If Set ran at 10:00, a check at 11:59 returns true,
                // and a check at exactly 12:00 or later returns false.
                if (LastAttempt > DateTime.Now.AddHours(-2)) return true;
                return false;
            }
        }

        public void Set()
        {
            MachineName = Environment.MachineName;
            LastAttempt = DateTime.Now;
        }


    }
}
