using PriraVik.Desktop.RateValidation.Models;
using FactorComm;
using Microsoft.Practices.Prism.Mvvm;

namespace PriraVik.Desktop.RateValidation.Services
{
    /// <summary>
    /// Collects rate statuses for one batch; SaveAfterBatch persists them, Clear resets.
    /// </summary>
    public interface IFSMSCurrentBatchStatus
    {
        void SaveAfterBatch();
        void AddStatus(FSMSRateStatusItem s);
        void Clear();
    }
}
