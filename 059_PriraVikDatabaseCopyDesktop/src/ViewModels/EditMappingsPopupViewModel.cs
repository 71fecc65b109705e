/*
 * Popup view model that edits the copy options of one TableInfo: delete or append rows, and
 * identity insert. Parent and CurrentTable must be set before the popup is used, because the
 * checkbox properties and commands read them directly. Edits go straight into the TableInfo. OK
 * passes the table to the parent wizard and closes the popup, while Cancel only closes it and
 * leaves any edits already written.
 */
namespace PriraVik.DatabaseCopy.Desktop.ViewModels
{
    using System.Windows.Input;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.DatabaseCopy.Desktop.Views;
    using Microsoft.Practices.Prism.Events;
    using Unity;

    public class EditMappingsPopupViewModel : PopupViewModelBase, IEditMappingsPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Set by the owning wizard; OK calls UpdateSourceTable on it, so a null value throws
        /// there.
        /// </summary>
        WizardPopupViewModel _Parent;
        Business.Models.TableInfo _CurrentTable;

        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="view">The view to associate with this ViewModel.</param>
        public EditMappingsPopupViewModel(IEditMappingsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Table Copy Options", "Database Copy", "SCREEN NAME CONSTANT NO MAGIC STRINGS!", PopupWindowState.Closed)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
        }

        public WizardPopupViewModel Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }

        public Business.Models.TableInfo CurrentTable
        {
            get { return _CurrentTable; }
            set { _CurrentTable = value;

            // Sets the value through the property so the checkbox binding gets a change
            // notification; a null table throws here.
            this.EnableIdentityInsertIsChecked = _CurrentTable.EnableIdentityInsert;            

            OnPropertyChanged("CurrentTable");
            }
        }

        #endregion Constructors

        RelayCommand _AppendDeleteCommand;
        public ICommand AppendDeleteCommand
        {
            get
            {
                if (this._AppendDeleteCommand == null)
                {
                    // A parameter of "Delete" selects deleting rows, and any other value, null
                    // included, selects appending.
                    this._AppendDeleteCommand = new RelayCommand((param) => this.CurrentTable.DeleteRows = ((string)param == "Delete" ? true : false), (param) => true);
                }
                return this._AppendDeleteCommand;
            }
        }

        /// <summary>
        /// Both radio states come from the one DeleteRows flag, so they are always opposite.
        /// </summary>
        public bool DeleteRowsIsChecked
        {
            get
            {
                return CurrentTable.DeleteRows;
            }
        }

        public bool AppendRowsIsChecked
        {
            get
            {
                return !CurrentTable.DeleteRows;
            }
        }

        public bool EnableIdentityInsertIsChecked
        {
            get { return CurrentTable.EnableIdentityInsert; }
            set { 
                // Writes straight into the current table, so the change stands even if Cancel is
                // chosen later.
                CurrentTable.EnableIdentityInsert = value;
                OnPropertyChanged("EnableIdentityInsertIsChecked");
            }
        }

        #region OKCommand
        RelayCommand _OKCommand;
        public ICommand OKCommand
        {
            get
            {
                if (this._OKCommand == null)
                {
                    this._OKCommand = new RelayCommand((param) =>
                        {
                            this.CurrentTable.DeleteRows = this.DeleteRowsIsChecked;
                           
                            // Hands the edited table back so the wizard can update its own copy of
                            // it.
                            _Parent.UpdateSourceTable(CurrentTable);

                            // Setting WindowState to Closed is what hides the popup.
                            this.WindowState = PopupWindowState.Closed;

                        }, (param) => true);
                }
                return this._OKCommand;
            }
        }
        #endregion OKCommand


        #region CancelCommand
        RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (this._CancelCommand == null)
                {
                    this._CancelCommand = new RelayCommand((param) => 
                        {
                            // this.CurrentTable.DeleteRows is maintained as is without being adjusted in approriate collection
                            this.WindowState = PopupWindowState.Closed;
                        }, (param) => true);
                }
                return this._CancelCommand;
            }
        }
        #endregion CancelCommand        
    }
}
