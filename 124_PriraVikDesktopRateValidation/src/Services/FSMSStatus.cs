/*
 * Four states an FSMS rating can hold; None comes first, so it is the enum's default.
 */
using PriraVik.Desktop.RateValidation.Models;
using PriraVik.Rating.BusinessObjects;
using PriraVik.Desktop.RateValidation.FACTOR;
using Microsoft.Practices.Prism.Mvvm;

namespace PriraVik.Desktop.RateValidation.Services
{
    public enum FSMSStatus
    {
        None,
        Rated,
        Error,
        RequestingRateDownload
    }

}
