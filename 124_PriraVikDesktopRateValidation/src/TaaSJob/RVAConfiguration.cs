/*
 * Tells the service-job framework which view model edits this job's extra settings and that
 * RVASettings is the type holding them.
 */
using PriraVik.Client.Infrastructure.ServiceJobs;
using System;

namespace PriraVik.Desktop.RateValidation.TaaSJob
{
    public class RVAConfiguration : IServiceJobConfiguration
    {
       
        public Type AdditionalSettingsControlType
        {
            get
            {

                return typeof(ViewModels.JobConfigViewModelPopupViewModel);
            }
        }

        public System.Type AdditionalSettingType
        {
            get
            {
                return typeof(RVASettings);

            }
        }

    }
}
