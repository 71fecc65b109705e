/*
 * Contract for rating status items: set one or many, look one up by account number or by meter
 * number, read the whole status, save it to a path, or clear it.
 */
using System.Collections.Generic;
using PriraVik.Desktop.RateValidation.Models;
using PriraVik.Desktop.RateValidation.FACTOR;
using Microsoft.Practices.Prism.Mvvm;



namespace PriraVik.Desktop.RateValidation.Services
{
    public interface IFSMSRateStatus
    {
        FSMSRatingStatus Get();
        void SetAccountStatus(FSMSRateStatusItem status);
        void SetAccountStatus(List<FSMSRateStatusItem> status);
        FSMSRateStatusItem GetAccountStatus(string accountNumber);
        FSMSRateStatusItem GetMeterStatus(string meterNumber);
        void SaveToFile(string path);
        void Clear();
    }
}
