/*
 * Contract for downloading rates for one sender, for all senders, or by error status, each limited
 * to the given download types, plus a post-to-FACTOR flag.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;
using System.Windows;
using Microsoft.Practices.Prism.Mvvm;
using PriraVik.Desktop.RateValidation.FACTOR;
namespace PriraVik.Desktop.RateValidation.Services
{
    public interface IDownloadRates
    {
        string Download(Sender s, List<DownloadType> types);
        string DownloadAll(List<DownloadType> types);
        string DownloadErrorStatus(List<DownloadType> types);
        bool PostResultsToFactor { get; set; }
    }
}
