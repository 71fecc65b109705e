/*
 * Contract that reads and saves the RVASettings object as one whole.
 */
using PriraVik.Desktop.RateValidation.Models;
using PriraVik.Desktop.RateValidation.FACTOR;
using Microsoft.Practices.Prism.Mvvm;

namespace PriraVik.Desktop.RateValidation.Services
{
    public interface IRVASettings
    {
        RVASettings Get();
        void Save(RVASettings k);
    }
}
