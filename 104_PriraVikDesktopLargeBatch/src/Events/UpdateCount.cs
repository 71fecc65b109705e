/*
 * Holds progress figures for a database update and derives the remaining count and an estimated
 * finish time from them; UpdateTime reads the clock on every access instead of storing a value.
 */
using System;

namespace PriraVik.Desktop.LargeBatch.Events
{
    public class UpdateCount
    {
        public string DatabaseBeingUpdatedPath { get; set; }
        public double AverageSpeed { get; set; }
        public int Records { get; set; }
        public int Processed { get; set; }

        public string EstimatedCompletion
        {
            get
            {

                // Example: AverageSpeed 0.5 gives 60/0.5 = 120; with 600 remaining, integer
                // division gives 5, so the result is the time five minutes from now. At 120 or
                // more the rounded divisor is 0 and an empty string comes back.
                if (AverageSpeed > 0)
                {
                    var remainingSpeed = System.Convert.ToInt32(60 / AverageSpeed);
                    if (remainingSpeed > 0)
                    {
                        var minutesLeft = Remaining / remainingSpeed;
                        var completedTime = DateTime.Now.AddMinutes(minutesLeft);
                        return completedTime.ToString("HH:mm tt");
                    }
                }

                return "";
            }
        }

        public int Remaining
        {
            get
            {
                var remaining = Records - Processed;
                // Processed above Records reports 1 rather than a negative number.
                if (remaining < 0)
                    return 1;
                return remaining;
            }
        }

        public DateTime UpdateTime => DateTime.Now;

        public UpdateCount()
        {
            AverageSpeed = 0;
            Records = 0;
            Processed = 0;
            DatabaseBeingUpdatedPath = "";
        }
    }
}
