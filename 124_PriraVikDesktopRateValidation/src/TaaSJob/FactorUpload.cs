/*
 * A service job that loads its saved settings into FactorUploadConfigurationSettings and writes
 * progress messages through the base class Log method. FactorUploadConfiguration names that
 * settings type, so Configuration and the GetCustomSettings call in Execute must refer to the same
 * type. Unlike the FSMS jobs, it keeps no service logger of its own and has no console fallback.
 */
using System;
using System.Collections.Generic;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Adapters.Logging; 
using Unity;
using PriraVik.Client.Infrastructure.Modularity;

namespace PriraVik.Desktop.RateValidation.TaaSJob
{
    public class FactorUpload : ServiceJobBase, IToolboxServiceJob, IDisposable
    {
        /// <summary>Locale-specifc name of the job.</summary>
        public const string JOB_NAME = "RVA Factor Upload";
        /// <summary>Globally-Unique Job Id.</summary>
        public const string JOB_ID = "RVA-FactorUpdate-9AC9-0A5731F54A11";
        public override string Name
        {
            get { return JOB_NAME; }
        }


        public override string Description
        {
            get
            {
                return "Upload Resulst To Factor";
            }
        }

        public override string UniqueID
        {
            get { return JOB_ID; }
        }

        public override string JobLogName
        {
            get { return "Factor Update"; }
        }

        /// <summary>
        /// A new empty dictionary on each read: the job asks for no user-supplied values.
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
                // A fresh instance per read; its AdditionalSettingType is the type Execute reads
                // settings into.
                return new FactorUploadConfiguration();                
            }
        }


        /// <summary>
        /// Passes JOB_NAME and the container to the base class; no logger is resolved here, since
        /// messages go through the base Log method.
        /// </summary>
        public FactorUpload(IUnityContainer container)
            : base(container, JOB_NAME)
        {
            this.RegisterEvents();
        }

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
        /// execute the job
        /// </summary>
        public override void Execute(Dictionary<string, object> parameters)
        {
            // Each message in this method uses the Information event type, Medium priority and the
            // generic executing-job event.
            this.Log("Starting RVA Factor Upload", TraceEventType.Information, Priority.Medium, LoggingEvents.Generic_ExecutingJob_Information);
            JobSettings settings = this.GetSettings(parameters);

            // The generic argument has to match FactorUploadConfiguration.AdditionalSettingType
            // for the saved settings to map onto it.
            FactorUploadConfigurationSettings customSettings = this.GetCustomSettings<FactorUploadConfigurationSettings>(settings);


            this.Log("RVA Job Settings Loaded", TraceEventType.Information, Priority.Medium, LoggingEvents.Generic_ExecutingJob_Information);

            this.Log("Saved Batch", TraceEventType.Information, Priority.Medium, LoggingEvents.Generic_ExecutingJob_Information);
        }

    }


}
