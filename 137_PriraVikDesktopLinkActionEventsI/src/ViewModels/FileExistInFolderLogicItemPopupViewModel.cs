/*
 * Lets the user edit a logic condition about files in a folder: an extension, a filter kind with
 * its text, and whether the condition combines with the others by AND or OR. The constructor fills
 * Filters with every FileExistsFilter value and Joins with AND and OR, then resets the fields.
 * Item converts the fields to and from a FileExistsInFolderSettings. DatabaseItem wraps that in a
 * WizardEventSubItem of logic type. SaveCommand inserts or updates the record through a provider
 * from the container, publishes the ID and closes the popup.
 */
using System;
using System.ComponentModel;
using System.Threading;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.Actions;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.IntegrationWizard.Logic;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Link.ActionEvents.IO.Views;
using System.Collections.Generic;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Link.ActionEvents.IO.Logic;


// ReSharper disable CheckNamespace
namespace PriraVik.Desktop.Link.ActionEvents.IO.ViewModels
{
    public class FileExistInFolderLogicItemPopupViewModel : PopupViewModelBase, IFileExistInFolderLogicItemPopupViewModel, ISubItemControl
    {
        #region MEMBER VARIABLES

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private List<JoinOperation> _Joins;
        private string _Extension;
        private FileExistsFilter _Filter;
        private string _FilterText;
        private bool _FilterVisible;
        private string _Description;
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _ClearCommand;
        /// <summary>
        /// Starts as AND, and the constructor sets AND again through the property so the view is
        /// notified.
        /// </summary>
        private JoinOperation _JoinType = JoinOperation.AND;
        #endregion

        #region CONSTRUCTOR

        public FileExistInFolderLogicItemPopupViewModel(IFileExistInFolderLogicItemPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "File Exists Logic Item", "Link IO Actions", "FileExistLogicItemPopupViewModel", PopupWindowState.Closed)
        {
            var filters = new List<FileExistsFilter>();
            // Enum.GetValues returns the members ordered by their underlying value, and that order
            // becomes the order of the choices in Filters.
            foreach (var item in Enum.GetValues(typeof(FileExistsFilter)))
                filters.Add((FileExistsFilter)item);
            this.Filters = filters;
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            this.JoinType = JoinOperation.AND;
            this.Joins = new List<JoinOperation>();
            // Joins is filled with AND before OR, which fixes the order in which the two join
            // choices appear.
            this.Joins.Add(JoinOperation.AND);
            this.Joins.Add(JoinOperation.OR);
            // Clear runs last, so the Filter setter has already set FilterVisible to false when
            // the popup first opens.
            Clear();

        }

        #endregion

        //Set the available join items
        public List<JoinOperation> Joins
        {
            get { return _Joins; }
            set { _Joins = value; }
        }

        public List<FileExistsFilter> Filters { get; set; }

        public string Extension
        {
            get { return _Extension; }
            set { _Extension = value; OnPropertyChanged("Extension"); }
        }

        public FileExistsFilter Filter
        {
            get { return _Filter; }
            set
            {
                _Filter = value;
                OnPropertyChanged("Filter");
                // Each assignment to Filter also sets FilterVisible: it is false for None and true
                // for any other filter. This keeps the filter-text input shown only when a filter
                // applies.
                if (value == FileExistsFilter.None)
                    this.FilterVisible = false;
                else
                    this.FilterVisible = true;
            }
        }

        public string FilterText
        {
            get { return _FilterText; }
            set { _FilterText = value; OnPropertyChanged("FilterText"); }
        }

        public bool FilterVisible
        {
            get { return _FilterVisible; }
            set { _FilterVisible = value; OnPropertyChanged("FilterVisible"); }
        }

        /// <summary>
        /// Extension, Filter and FilterText are reset, but JoinType keeps whatever value it already
        /// had.
        /// </summary>
        private void Clear()
        {
            this.Extension = "";
            this.Filter = FileExistsFilter.None;
            this.FilterText = "";
        }
        #region IPopupViewModel Memebers

        /// <summary>
        /// Publishing itself through OpenPopupWindow lets the subscriber of that event display this
        /// popup.
        /// </summary>
        public void Show()
        {
            if (this != null)
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
        }
        #endregion
        #region Custom Properties

        public JoinOperation JoinType
        {
            get { return _JoinType; }
            set { _JoinType = value; OnPropertyChanged("JoinType"); }
        }
        /// <summary>
        /// The getter always returns the fixed label. Description returns the same label, and
        /// DatabaseItem saves it as the record's name.
        /// </summary>
        public string Name
        {
            get { return "File(s) Exists"; }
            set { _Description = value; OnPropertyChanged("Name"); }
        }

        public string Description
        {
            get { return Name; }
            set { _Description = value; OnPropertyChanged("Description"); }
        }

        #endregion
        /// <summary>
        /// When WindowState changes to Open, FocusStart is cleared and a worker waits 500 ms off
        /// the calling thread. RunWorkerCompleted then sets FocusStart back to true, on the
        /// starting thread when that thread has a synchronization context, which delays focus until
        /// the window has had time to show.
        /// </summary>
        private void WindowOpen(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Open)
            {
                this.FocusStart = false;
                var bgw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                bgw.DoWork += (s, args) =>
                {
                    Thread.Sleep(500);
                };

                bgw.RunWorkerCompleted += (s, args) =>
                {
                    this.FocusStart = true;
                };
                bgw.RunWorkerAsync();
            }
        }


        #region ISubItemControl Memebers

        /// <summary>
        /// Null until the first insert; SaveCommand uses it to choose between insert and update.
        /// </summary>
        public int? DatabaseID { get; set; }
        public int? EventParentID { get; set; }
        public Type ItemType { get { return typeof(FileExistsInFolderSettings); } }
        public SubItemType SubItemType { get { return SubItemType.Logic; } }
        public string ValidationErrors
        {
            get
            {
                // This always returns an empty string, so every combination of fields counts as
                // valid.
                return "";
            }
        }

        public object Item
        {
            get
            {
                // The output is filled before FilterText is cleared. With Filter set to None, the
                // returned settings still hold the old text while the bound FilterText becomes
                // empty.
                var output = new FileExistsInFolderSettings();
                output.Extension = Extension;
                output.Filter = Filter;
                output.FilterText = FilterText;
                output.JoinType = JoinType;

                if (Filter == FileExistsFilter.None)
                    this.FilterText = "";
                return output;
            }
            set
            {

                // Values that are null or of another type are ignored. Filter is assigned after
                // FilterText, and its setter then updates FilterVisible for the loaded filter.
                if (value != null && value is FileExistsInFolderSettings)
                {
                    var item = (FileExistsInFolderSettings)value;
                    Extension = item.Extension;
                    FilterText = item.FilterText;
                    Filter = item.Filter;
                    JoinType = item.JoinType;
                }
            }
        }

        public ICommand SaveCommand
        {
            get
            {

                if (_SaveCommand == null)
                    _SaveCommand = new RelayCommand(param =>
                    {

                        try
                        {
                            // Unlike the batch action popup, this save checks no fields first. The
                            // provider is resolved on every save.
                            var dataProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                            //Save to database
                            var databaseItem = DatabaseItem;
                            // An existing ID updates the row. Otherwise the new key is converted
                            // and kept, so a later save from the same popup updates that row
                            // instead of inserting another.
                            if (DatabaseID.HasValue)
                            {
                                dataProvider.Update(databaseItem);
                            }
                            else
                            {
                                DatabaseID = Convert.ToInt32(dataProvider.Insert(databaseItem));
                            }

                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
                            this.WindowState = PopupWindowState.Closed;
                        }
                        catch (Exception ex)
                        {
                            // Any failure while resolving, writing or converting is shown to the
                            // user, and the popup stays open so the user can retry.
                            var result = new Message() { Title = "Database Error", MessageContents = "Error saving logic item: " + ex.Message };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(result);
                        }
                    }
                        , param => true
                        );
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Builds a new record on each read, with -500 filling DatabaseID or EventID when that
        /// value is unset.
        /// </summary>
        private WizardEventSubItem DatabaseItem
        {
            get
            {

                var output = new WizardEventSubItem();

                if (DatabaseID.HasValue)
                    output.DatabaseID = DatabaseID.Value;
                else
                    output.DatabaseID = -500;

                if (EventParentID.HasValue)
                    output.EventID = EventParentID.Value;
                else
                    output.EventID = -500;

                output.Item = Item;
                output.Name = Description;

                // Only OR and AND are mapped. Any other JoinOperation value leaves the default
                // JoinType that WizardEventSubItem was created with.
                switch (JoinType)
                {
                    case JoinOperation.OR:
                        output.JoinType = SubItemJoinType.OR;
                        break;
                    case JoinOperation.AND:
                        output.JoinType = SubItemJoinType.AND;
                        break;
                }

                output.ItemType = SubItemType.Logic;

                return output;
            }
        }

        public ICommand CancelCommand
        {
            get
            {

                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(param =>
                    {
                        this.WindowState = PopupWindowState.Closed;
                    }
                        , param => true
                        );
                return _CancelCommand;
            }
        }

        public ICommand ClearCommand
        {
            get
            {

                if (_ClearCommand == null)
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // FocusStart is set to true after the fields are reset so that focus
                        // returns to the start of the form.
                        Clear();
                        this.FocusStart = true;
                    }
                        , param => true
                        );
                return _ClearCommand;
            }
        }

        #endregion
    }
}
