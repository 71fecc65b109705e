using System;
using System.Linq;
using PriraVik.Client.Infrastructure.ServiceJobs;
using Unity;
using System.Windows.Controls;
using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.LargeBatch.ViewModels;
using Microsoft.Win32;

namespace PriraVik.Desktop.LargeBatch.TaaSJob
{
    //
    // Summary:
    //     1. use AdditionalSettingsControlType (type) to create a custom settings UI.
    //     2. use AdditionalSettingType (type) to store custom settings.
    //
    //     the Configuration property's type builder (called from PriraVik.Client.Infrastructure.ServiceJobs.ServiceJobConfigurationBase)
    //     uses reflection to build UI for settings and serialize/deserialize settings.
    public class LargeBatch_TaaSJobConfig : IServiceJobConfiguration
    {
        //
        // Summary:
        //     type for custom settings control/view model.
        public Type AdditionalSettingsControlType => typeof(LargeBatch_TaaSJobConfiguration_PopupViewModel);
        //
        // Summary:
        //     type for custom settings. (we can reference the type of our custom settings here)
        public Type AdditionalSettingType => typeof(LargeBatch_TaaSJobSettings);
    }
 
}
