/*
 * Settings description for the factor upload job: FactorUploadConfigurationSettings is its
 * settings type, and it returns null for the settings control type.
 */
using System;

using PriraVik.Client.Infrastructure.ServiceJobs;

namespace PriraVik.Desktop.RateValidation.TaaSJob
{
    /// <summary>
    /// SERIALIZED - RENAME PROPERTIES WITH CAUTION.
    /// </summary>
    public class FactorUploadConfiguration : IServiceJobConfiguration
    {
        public Type AdditionalSettingsControlType
        {
            get { return null; }
        }

        public Type AdditionalSettingType
        {
            get { return typeof(FactorUploadConfigurationSettings); }
        }

    }
}
