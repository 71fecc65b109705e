/*
 * Serializable holder for one timestamp that defaults to the local time at construction.
 */
using System;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    [Serializable]
    public class LastUpdateTime
    {
        public System.DateTime UpdateDate { get; set; }

        public LastUpdateTime()
        {
            UpdateDate = DateTime.Now;
        }
    }
}
