/*
 * Counts Increment calls, starting again at 1 once more than five hours have passed since the last
 * call; the past start date makes the first call yield 1.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public class AutoBatchCounter : IAutoBatchCounter
    {
        public AutoBatchCounter()
        {
            LastSet = new DateTime(2020, 06, 02);
        }

        public DateTime LastSet { get; private set; }

        public int DailyCount { get; private set; }

        public void Increment()
        {
            // E.g. last call at 08:00 and next at 13:30: 08:00 < 08:30, so the count resets to 1.
            if (LastSet < DateTime.Now.AddHours(-5))
            {
                LastSet = DateTime.Now;
                DailyCount = 1;
            }
            else
            {
                DailyCount += 1;
                LastSet = DateTime.Now;
            }
        }
    }
}
