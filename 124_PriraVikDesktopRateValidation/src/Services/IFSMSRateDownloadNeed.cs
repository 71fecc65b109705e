/*
 * Contract for pending rate download needs: read them, add one from a rate status, service type
 * and sender name, update or remove items, save them to a path, or clear them.
 */
using System.Collections.Generic;
using PriraVik.Desktop.RateValidation.Models;
using PriraVik.Desktop.RateValidation.FACTOR;
using Microsoft.Practices.Prism.Mvvm;

namespace PriraVik.Desktop.RateValidation.Services
{
    public interface IFSMSRateDownloadNeed
    {
        RateDownloadNeeds Get();
        void Remove(List<FSMSDownloadItem> i);
        void UpdateNeeds(FSMSDownloadItem item);
        void SaveToFile(string path);
        void Clear();
        void AddFSMSDownloadNeed(FSMSRateStatusItem rateStatus, string serviceType, string senderName);
    }
}
