/*
 * Reports when the online module repositories last changed. The constructor resolves the
 * repository set once. LastOnlineUpdateDate then takes the latest LastUpdate among them, but never
 * reports anything earlier than 30 days before now. If reading any repository throws, the property
 * falls back to the current time.
 */
using System;
using PriraVik.Client.Adapters.ModuleService;
using PriraVik.Client.Infrastructure.ModuleRepository;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Services;


namespace PriraVik.Desktop.ModuleManager.Services
{
    public class LastOnlineUpdateTime : ILastOnlineUpdateTime
    {
        private IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        List<DownloadFile> _itemsToDownload = new List<DownloadFile>();

        private List<IWebRepository> OnlineRepositories { get; set; }
        IWebRepository OnlineRepository;
        /// <summary>
        /// Constructor
        /// </summary>
        public LastOnlineUpdateTime(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            OnlineRepository = ActiveModuleRepository.GetCurrentRepository(_Container);
            // The repository list is captured at construction, so repositories added later are not
            // seen by this instance.
            OnlineRepositories = ActiveModuleRepository.GetRepositories(_Container);

        }

        /// <summary>
        /// Connects to the online repository to find the last time it was updated
        /// </summary>
        public DateTime LastOnlineUpdateDate
        {
            get
            {
                // The 30-day floor works like this: if the repositories report updates 45 and 10
                // days ago, the result is 10 days ago. If all of them are older than 30 days, the
                // result is exactly 30 days ago.
                DateTime maxUpdateDate = DateTime.Now.AddDays(-30);
                try
                {
                    foreach (var repository in OnlineRepositories)
                    {
                        var lastOnineUpdate = repository.LastUpdate;
                        if (lastOnineUpdate > maxUpdateDate)
                        {
                            maxUpdateDate = lastOnineUpdate;
                        }
                    }
                    return maxUpdateDate;
                }
                catch (Exception)
                {

                }
                // This line is reached only when the loop throws. Returning the current time makes
                // the last update look as recent as possible.
                return DateTime.Now;
            }
        }

    }
}
