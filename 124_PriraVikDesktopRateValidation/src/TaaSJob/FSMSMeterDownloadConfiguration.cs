/*
 * Settings description for the FSMS meter import job: it names FSMSMeterDownloadSettings as the
 * settings type and returns null for the settings control type.
 */
using System;

using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Desktop.RateValidation.ViewModels;

namespace PriraVik.Desktop.RateValidation.TaaSJob
{
    /// <summary>
    /// SERIALIZED - RENAME PROPERTIES WITH CAUTION.
    /// </summary>
    public class FSMSMeterDownloadConfiguration : IServiceJobConfiguration
    {
        public Type AdditionalSettingsControlType
        {
            get { return null; }
        }

        public Type AdditionalSettingType
        {
            get { return typeof(FSMSMeterDownloadSettings); }
        }

    }
}
