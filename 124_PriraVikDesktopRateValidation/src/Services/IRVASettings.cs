using PriraVik.Desktop.RateValidation.Models;
using FactorComm;
using Microsoft.Practices.Prism.Mvvm;

namespace PriraVik.Desktop.RateValidation.Services
{
    /// <summary>
    /// Get and Save exchange the whole RVASettings object, not single values.
    /// </summary>
    public interface IRVASettings
    {
        RVASettings Get();
        void Save(RVASettings k);
    }
}
