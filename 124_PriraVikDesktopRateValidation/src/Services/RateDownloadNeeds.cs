/*
 * Serializable record of meters needing a download. Each new instance is stamped with the current
 * time and starts with an empty item list, so DownloadItems is not null until replaced.
 */
namespace PriraVik.Desktop.RateValidation.Services
{
    using PriraVik.BusinessObjects;
    using PriraVik.Client.Infrastructure.DataProviders;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    // Holds what meters need downloading
    public class RateDownloadNeeds
    {
        public DateTime LastUpdate { get; set; }
        public List<FSMSDownloadItem> DownloadItems { get; set; }
        public RateDownloadNeeds()
        {
            LastUpdate = DateTime.Now;
            DownloadItems = new List<FSMSDownloadItem>();
        }
    }
}
