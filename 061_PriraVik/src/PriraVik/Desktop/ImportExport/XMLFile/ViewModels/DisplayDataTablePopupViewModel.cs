/*
 * View model for a popup, hidden at start, that shows one table from a loaded DataSet. Assigning
 * dataSet raises its own change and then points Table at the first table, so the view binds to
 * that table. The close command only hides the window.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using System.Data;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.ImportExport.XMLFile.ViewModels
{
    public class DisplayDataTablePopupViewModel : PopupViewModelBase, IDisplayDataTablePopupViewModel
    {
        private readonly IEventAggregator _EventAggregator;
        private readonly IUnityContainer _Container;
        private readonly ILogger _Logger;
        private readonly IUserSecurityPermissions _SecurityRegistry;
        private DataTable _Table;
        private DataSet _dataSet;

        public DisplayDataTablePopupViewModel(Views.IDisplayDataTablePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "View Data Table", "XML File Provider", "SCREEN NAME CONSTANT NO MAGIC STRINGS!", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;            
            // Starts with an empty table, so the view has something to bind to before any DataSet
            // is assigned.
            Table = new DataTable();
        }
        public DataTable Table
        {
            get { return _Table; }
            set
            {
                _Table = value;
                // Raises the change by name so the bound grid picks up the new table.
                OnPropertyChanged("Table");
            }
        }

        public DataSet dataSet {
            get { return _dataSet; }
            set {
                _dataSet = value;
                OnPropertyChanged("dataSet");
                // A null DataSet, or one with no tables, leaves Table as it was: the empty
                // starting table or the last one shown.
                if (dataSet != null && dataSet.Tables.Count>0)
                {
                    Table = dataSet.Tables[0];
                }
            }
        }        
        RelayCommand _CloseCommand;
        /// <summary>
        /// Built on first read and reused afterwards. It can always execute, and it only sets
        /// WindowState to Hidden.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(
                     param => { WindowState = PopupWindowState.Hidden; },
                     param => { return true; } );
                }
                return _CloseCommand;
            }
        }
    }
}
