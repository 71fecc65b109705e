/*
 * A daily count with the time it was last set; Increment is the interface's only mutator.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface IAutoBatchCounter
    {
        DateTime LastSet { get; }
        int DailyCount { get; }
        void Increment();
    }
}
