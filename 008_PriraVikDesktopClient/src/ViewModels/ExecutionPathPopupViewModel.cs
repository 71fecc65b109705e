using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Views;
using System.Reflection;
using System.Windows;

namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// Popup that shows where the running tool's assembly sits on disk. It starts inactive.
    /// </summary>
    public class ExecutionPathPopupViewModel : PopupViewModelBase, IExecutionPathPopupViewModel
    {
        // PRIVATE OR INTERNAL SCOPED FIELDS
        private IEventAggregator _EventAggregator;                          // PRISM Event Aggregrator
        private IUnityContainer _Container;                                 // UNITY Container class for passing to subordinate ViewModels
        private ILogger _Logger;                                            // SYSTEM Logging object
        private IUserSecurityPermissions _SecurityRegistry;
        private string _ExampleBindableProperty;

        /// <summary>
        /// BindingPopupViewModelBase Constructor
        /// </summary>
        /// <param name="view">The passed in View class for this ViewModel.</param>
        /// <param name="eventaggregator">The PRISM Event Aggregator object for pub/sub messaging.</param>
        /// <param name="container">The UNITY container object for resolving instances.</param>
        /// <param name="logger">The System logging object to log activity.</param>
        /// <param name="securityRegistry">System user security object for security activity.</param>
        public ExecutionPathPopupViewModel(IExecutionPathPopupView view,
                                                IEventAggregator eventaggregator,
                                                IUnityContainer container,
                                                ILogger logger,
                                                IUserSecurityPermissions securityRegistry)
            : base(view, container, "Toolbox Install Path", "SHELL", "PriraVikToolboxInstallPath", PopupWindowState.Inactive)
        {
            // initial setup of private objects
            _EventAggregator = eventaggregator;
            // The path is written straight to the backing field after these assignments, so no
            // change notice is raised here; the view reads it when the shell opens the popup.
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // load the  property with the location of the executing Assembly
            _ExampleBindableProperty = Assembly.GetExecutingAssembly().Location;
        }

        /// <summary>
        /// Holds the full file path of the assembly that contains this class, not just its folder.
        /// Setting it later raises a change notice for the bound view.
        /// </summary>
        public string ExampleBindableProperty
        {
            get
            {
                return _ExampleBindableProperty;
            }
            set
            {
                _ExampleBindableProperty = value;
                OnPropertyChanged("ExampleBindableProperty");
            }
        }
    } // END Class:
} // END Namespace:
