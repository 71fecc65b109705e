/*
 * Serializable settings object whose batch list is created empty, so it is never null.
 */
namespace PriraVik.Desktop.RateValidation.Services
{
    using System.Collections.Generic;

    [System.Serializable]
    public class RVASettings
    {
        public List<int> BatchesToRun { get; set; }

        public RVASettings()
        {
            BatchesToRun = new List<int>();
        }
    }
}
