/*
 * Code-behind for the popup view that configures the job: it loads its XAML and exposes its
 * DataContext as the view model, so whichever view model is assigned drives all the bindings.
 */
using System.Windows.Controls;
using System.Windows;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Model;
using PriraVik.Client.Infrastructure.CustomExceptions;
using PriraVik.Client.Infrastructure.ValueConverters;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.ReturnTechnology.Batch.ViewModels;
using Microsoft.Win32;
using PriraVik.Client.Infrastructure.Security.Vault;
using PriraVik.Client.Infrastructure.Adapters.ErrorDistribution;
using PriraVik.Client.Infrastructure.DataProcessing;
using PriraVik.Client.Infrastructure.Services.Communications;
using PriraVik.Client.Infrastructure.Services.DataServices;
using Microsoft.Practices.Prism.Regions;

namespace PriraVik.Desktop.ReturnTechnology.Batch.Views
{
    public partial class ReturnsTechnology_TaasJob_TaaSJobConfiguration_PopupView : UserControl, IReturnsTechnology_TaasJob_TaaSJobConfiguration_PopupView
    {
        /// <summary>
        /// Loads the XAML; its fields bind to the view model set as DataContext.
        /// </summary>
        public ReturnsTechnology_TaasJob_TaaSJobConfiguration_PopupView()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Holds whatever index the caller assigns; nothing in this class reads it.
        /// </summary>
        public int DisplayIndex
        {
            get;
            set;
        }

        public IViewModel ViewModel
        {
            get
            {
                // A null DataContext returns null, but a non-null object that is not an IViewModel
                // makes this cast throw InvalidCastException.
                return (IViewModel)this.DataContext;
            }
            set
            {
                // Assigning here rebinds every XAML field to the new view model.
                this.DataContext = value;
            }
        }
    }
}
