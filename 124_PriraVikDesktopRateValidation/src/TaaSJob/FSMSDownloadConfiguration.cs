/*
 * Links the FSMS rate download job to its settings: a popup view model type for editing them, and
 * FSMSRateDownloadConfiguration as the type its saved settings are read into.
 */
using System;

using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Desktop.RateValidation.ViewModels;

namespace PriraVik.Desktop.RateValidation.TaaSJob
{
    /// <summary>
    /// SERIALIZED - RENAME PROPERTIES WITH CAUTION.
    /// </summary>
    public class FSMSDownloadConfiguration : IServiceJobConfiguration
    {
        public Type AdditionalSettingsControlType
        {
            get { return typeof(TasSFSMSRateDownloadConfigPopupViewModel); }
        }

        public Type AdditionalSettingType
        {
            get { return typeof(FSMSRateDownloadConfiguration); }
        }

    }
}
