/*
 * Contract that collects rate status items one at a time, with calls to save after a batch and to
 * clear.
 */
using PriraVik.Desktop.RateValidation.Models;
using PriraVik.Desktop.RateValidation.FACTOR;
using Microsoft.Practices.Prism.Mvvm;

namespace PriraVik.Desktop.RateValidation.Services
{
    public interface IFSMSCurrentBatchStatus
    {
        void SaveAfterBatch();
        void AddStatus(FSMSRateStatusItem s);
        void Clear();
    }
}
