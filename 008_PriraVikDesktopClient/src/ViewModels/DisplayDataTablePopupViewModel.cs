using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Views;
using System;
using System.Data;
using System.Windows;

namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// Popup for showing a table of sample data. It starts inactive with an empty table.
    /// </summary>
    public class DisplayDataTablePopupViewModel : PopupViewModelBase, IDisplayDataTablePopupViewModel, IDisposable
    {
        // PRIVATE OR INTERNAL SCOPED FIELDS
        private IEventAggregator _EventAggregator;                          // PRISM Event Aggregrator
        private IUnityContainer _Container;                                 // UNITY Container class for passing to subordinate ViewModels
        private ILogger _Logger;                                            // SYSTEM Logging object
        private IUserSecurityPermissions _SecurityRegistry;
        private DataTable _SampleData;


        /// <summary>
        /// PopupViewModelBase Constructor
        /// </summary>
        /// <param name="view">The passed in View class for this ViewModel.</param>
        /// <param name="eventaggregator">The PRISM Event Aggregator object for pub/sub messaging.</param>
        /// <param name="container">The UNITY container object for resolving instances.</param>
        /// <param name="logger">The System logging object to log activity.</param>
        /// <param name="securityRegistry">System user security object for security activity.</param>
        public DisplayDataTablePopupViewModel(IDisplayDataTablePopupView view,
                                                IEventAggregator eventaggregator,
                                                IUnityContainer container,
                                                ILogger logger,
                                                IUserSecurityPermissions securityRegistry)
            : base(view, container, "Sample Data", "Shell", "DisplayDataTable", PopupWindowState.Inactive)
        {
            // initial setup of private objects
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // An empty table rather than null, so the bound view has rows to enumerate from the
            // start.
            this.SampleData = new DataTable();
        }

        public void Dispose()
        {
            // clean up datatable explicitly
            if(this.SampleData != null)
            {
                // The table is held by reference, so Clear also empties it for whoever assigned
                // it. Going through the property with null then raises a change notice, so the
                // view drops the table. Calling Dispose again finds null and does nothing.
                this.SampleData.Clear();
                this.SampleData = null;
            }
        }

        public DataTable SampleData
        {
            get { return (_SampleData); }
            set
            {
                _SampleData = value;
                OnPropertyChanged("SampleData");
            }
        }

    } // END Class:
} // END Namespace:
