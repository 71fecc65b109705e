/*
 * Contract for rate download statuses: get a meter's last request, list all statuses, update one,
 * or clear them.
 */
using System.Collections.Generic;
using PriraVik.Desktop.RateValidation.Models;
using Microsoft.Practices.Prism.Mvvm;
using PriraVik.Desktop.RateValidation.FACTOR;

namespace PriraVik.Desktop.RateValidation.Services
{
    public interface IFSMSDownloadStatus
    {
        FSMSRateDownloadStatus LastDownloadRequest(string Meter);
        void ClearStatus();
        List<FSMSRateDownloadStatus> AllDownloadStatus();
        void UpdateStatus(FSMSRateDownloadStatus status);
    }
}
