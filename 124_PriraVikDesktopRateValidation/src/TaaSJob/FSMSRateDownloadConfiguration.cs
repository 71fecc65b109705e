/*
 * Serializable settings holding the list of rate download items that the FSMS download job hands
 * to DownloadAll.
 */
using System;
using System.Collections.Generic;

using PriraVik.Desktop.RateValidation.Services;

namespace PriraVik.Desktop.RateValidation.TaaSJob
{
    [Serializable]   
    public class FSMSRateDownloadConfiguration
    {
        public List<DownloadType> DownloadItems { get; set; }

        public FSMSRateDownloadConfiguration()
        {
            // Starts as an empty, non-null list, so the job can iterate it even when no item was
            // saved.
            DownloadItems = new List<DownloadType>();
        }
    }
}
