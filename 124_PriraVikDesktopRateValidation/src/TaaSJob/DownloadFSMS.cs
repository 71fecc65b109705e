/*
 * A scheduled service job that reads a list of rate download items from its saved settings, logs
 * each requested item, then passes the whole list to a container-resolved IDownloadRates in one
 * DownloadAll call and logs the returned message. Configuration returns FSMSDownloadConfiguration,
 * which names FSMSRateDownloadConfiguration as the type Execute reads through GetCustomSettings,
 * so those types must stay in step. Messages go through a service logger resolved in the
 * constructor, with the console as fallback.
 */
using System;
using System.Collections.Generic;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;
using PriraVik.Client.Infrastructure.Modularity;

using PriraVik.Desktop.RateValidation.Services;
using PriraVik.Desktop.RateValidation.DownloadService;
using PriraVik.Desktop.RateValidation.Logic;

namespace PriraVik.Desktop.RateValidation.TaaSJob
{
    public class DownloadFSMS : ServiceJobBase, IToolboxServiceJob, IDisposable
    {
        /// <summary>Locale-specifc name of the job.</summary>
        public const string JOB_NAME = "RVA FSMS Download";
        /// <summary>Globally-Unique Job Id.</summary>
        public const string JOB_ID = "RVA-FSMSDownload-9AC9-0A5731F54A11";
        public override string Name
        {
            get { return JOB_NAME; }
        }


        public override string Description
        {
            get
            {
                return "Download FSMS with failure status";
            }
        }

        public override string UniqueID
        {
            get { return JOB_ID; }
        }

        public override string JobLogName
        {
            get { return "FSMS Rate Download"; }
        }

        /// <summary>
        /// Builds a new empty dictionary on each read, so the job declares no user-supplied values
        /// and Execute relies only on its saved settings.
        /// </summary>
        public override Dictionary<string, Type> ExpectedUserSuppliedValues
        {
            get
            {
                return new Dictionary<string, Type>()
                 {
        
                 };
            }
        }

        /// <summary>
        /// We need a pre-instantiated version of the additional-settings type to pass back as well.
        /// </summary>
        public override IServiceJobConfiguration Configuration
        {
            get
            {
                // A fresh instance on every read; its AdditionalSettingType must match the type
                // Execute passes to GetCustomSettings.
                return new FSMSDownloadConfiguration();                
            }
        }


        public DownloadFSMS(IUnityContainer container)
            : base(container, JOB_NAME)
        {
            this.RegisterEvents();

            // Resolved once and kept for the job's lifetime; the module name set next tags this
            // job's log entries.
            this._ServiceLogger = container.Resolve<IServiceLogger>();
            this._ServiceLogger.SetModuleName("FSMSRateDownload");
        }

        private IServiceLogger _ServiceLogger;

        /// <summary>
        /// Bye bye.
        /// </summary>
        public void Dispose()
        {
            this.UnregisterEvents();
        }

        private void RegisterEvents() { }

        private void UnregisterEvents() { }

        /// <summary>
        /// Local Logger
        /// </summary>
        /// <param name="m"></param>
        private void LogServiceMessage(string m)
        {
            // Falls back to the console when no logger is held, so each message is written one way
            // or the other.
            if (_ServiceLogger != null)
            {
                _ServiceLogger.Log(m);
            }
            else
            {
                Console.WriteLine(m);
            }
        }

        /// <summary>
        /// execute the job
        /// </summary>
        public override void Execute(Dictionary<string, object> parameters)
        {
            this.LogServiceMessage("Starting RVA FSMS Download");
            JobSettings settings = this.GetSettings(parameters);

            // The generic argument must be the settings type named by FSMSDownloadConfiguration
            // for the saved values to map onto it.
            FSMSRateDownloadConfiguration customSettings = this.GetCustomSettings<FSMSRateDownloadConfiguration>(settings);


            this.LogServiceMessage("RVA Job Settings Loaded");         

            var getLANNEVELExport = this.Container.Resolve<IDownloadRates>();             

            // Logging only; with an empty DownloadItems list nothing is logged here, and
            // DownloadAll is still called with that empty list.
            foreach(var item in customSettings.DownloadItems)
            {
                this.LogServiceMessage("Requesting Rates: " + item.ToString());
            }
            // Every item goes in a single call; the returned string is logged unchanged, whatever
            // it holds.
            var errorMsg = getLANNEVELExport.DownloadAll(customSettings.DownloadItems);
            this.LogServiceMessage(errorMsg);
            this.LogServiceMessage("Download Request has been processed.");
        }


    }


}
