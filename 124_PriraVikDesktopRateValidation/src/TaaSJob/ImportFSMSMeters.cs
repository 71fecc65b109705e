/*
 * A service job that loads its saved settings into FSMSMeterDownloadSettings, then resolves
 * IGetFSMSAccounts from the container and calls AddFSMSAccounts once, logging each stage.
 * Configuration returns FSMSMeterDownloadConfiguration, which names that same settings type, so
 * the two must stay aligned. Messages go to a service logger resolved in the constructor under its
 * own module name, falling back to the console.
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

namespace PriraVik.Desktop.RateValidation.TaaSJob
{
    /// <summary>
    /// Service Job for TaaS
    /// </summary>
    public class ImportFSMSMeters : ServiceJobBase, IToolboxServiceJob, IDisposable
    {
        /// <summary>Locale-specifc name of the job.</summary>
        public const string JOB_NAME = "RVA FSMS Meter Import";
        /// <summary>Globally-Unique Job Id.</summary>
        public const string JOB_ID = "RVA-FSMSMeters-0A5731F54A11";

        public override string Name
        {
            get { return JOB_NAME; }
        }


        public override string Description
        {
            get
            {
                return "Import FSMS Meters";
            }
        }

        public override string UniqueID
        {
            get { return JOB_ID; }
        }

        public override string JobLogName
        {
            get { return "FSMS Meter Import"; }
        }

        /// <summary>
        /// A new empty dictionary on each read, so the job declares no user-supplied values.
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
                // A fresh instance per read; its AdditionalSettingType must match the type Execute
                // passes to GetCustomSettings.
                return new FSMSMeterDownloadConfiguration();                
            }
        }


        public ImportFSMSMeters(IUnityContainer container)
            : base(container, JOB_NAME)
        {
            this.RegisterEvents();

            // Resolved once per job instance; the module name differs from the rate download
            // job's, so their log entries can be told apart.
            this._ServiceLogger = container.Resolve<IServiceLogger>();
            this._ServiceLogger.SetModuleName("FSMSMeterImport");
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
            this.LogServiceMessage("Starting RVA FSMS Meter Download");
            JobSettings settings = this.GetSettings(parameters);

            // Must use the type named by FSMSMeterDownloadConfiguration.AdditionalSettingType for
            // the saved settings to map.
            FSMSMeterDownloadSettings customSettings = this.GetCustomSettings<FSMSMeterDownloadSettings>(settings);

            this.LogServiceMessage("RVA FSMS Meter Job Settings Loaded");

            // Resolved on each run; AddFSMSAccounts takes no arguments, so nothing from the loaded
            // settings reaches it.
            var getFsms = this.Container.Resolve<IGetFSMSAccounts>();            

            getFsms.AddFSMSAccounts();

            // Written once AddFSMSAccounts returns.
            this.LogServiceMessage("FSMS Meter Download Job Completed");
        }
    }


}
