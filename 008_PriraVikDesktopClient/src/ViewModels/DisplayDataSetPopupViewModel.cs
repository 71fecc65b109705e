using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Views;
using System.Data;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Desktop.Client.ViewModels
{ 
    /// <summary>
    /// Popup that shows only the first table of an assigned data set. It starts inactive, and its
    /// caption follows Title.
    /// </summary>
    public class DisplayDataSetPopupViewModel : PopupViewModelBase, IDisplayDataSetPopupViewModel
    {
        // PRIVATE OR INTERNAL SCOPED FIELDS
        private IEventAggregator _EventAggregator;                          // PRISM Event Aggregrator
        private IUnityContainer _Container;                                 // UNITY Container class for passing to subordinate ViewModels
        private ILogger _Logger;                                            // SYSTEM Logging object
        private IUserSecurityPermissions _SecurityRegistry;
        private string _Title;
        private DataTable _Table;
        private DataSet _dataSet;

        /// <summary>
        /// PopupViewModelBase Constructor
        /// </summary>
        /// <param name="view">The passed in View class for this ViewModel.</param>
        /// <param name="eventaggregator">The PRISM Event Aggregator object for pub/sub messaging.</param>
        /// <param name="container">The UNITY container object for resolving instances.</param>
        /// <param name="logger">The System logging object to log activity.</param>
        /// <param name="securityRegistry">System user security object for security activity.</param>
        public DisplayDataSetPopupViewModel(IDisplayDataSetPopupView view,
                                                IEventAggregator eventaggregator,
                                                IUnityContainer container,
                                                ILogger logger,
                                                IUserSecurityPermissions securityRegistry)
            : base(view, container,"SCREEN Title!", "Shell", "SCREEN NAME CONSTANT NO MAGIC STRINGS!", PopupWindowState.Inactive)
        {
            // initial setup of private objects
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Starts with an empty table so the view always has a table to bind to before a data
            // set is assigned.
            Table = new DataTable();
            // This replaces the caption given to the base constructor, because the Title setter
            // also sets Caption.
            Title = "View Data";
        }

        public string Title
        {
            get { return (_Title); }
            set
            {
                _Title = value;
                OnPropertyChanged("Title");
                // Keeps the window caption in step with Title on every assignment.
                Caption = value;
            }
        }

        public DataTable Table
        {
            get { return (_Table); }
            set
            {
                _Table = value;
                OnPropertyChanged("Table");
            }
        }

        public DataSet dataSet
        {
            get { return (_dataSet); }
            set
            {
                _dataSet = value;
                OnPropertyChanged("dataSet");
                // A null data set, or one with no tables, leaves Table unchanged, so the
                // previously shown table stays visible. Only Tables[0] is ever shown.
                if (dataSet != null && dataSet.Tables.Count > 0)
                {
                    Table = dataSet.Tables[0];
                }
            }
        }

        // COMMAND BINDING PROPERTIES
        /// <summary>
        /// This particular Step does not support OK and Cancel, so we will just close the popup
        /// as a user might expect if they see a close box in the upper right.
        /// </summary>
        RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    // Close closes the popup, and it can always run.
                    _CloseCommand = new RelayCommand((param) => this.WindowState = PopupWindowState.Closed, (param) => true);
                }
                return _CloseCommand;
            }
        }


    } // END Class:
} // END Namespace:
