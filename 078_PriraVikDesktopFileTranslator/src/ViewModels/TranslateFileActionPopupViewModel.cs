/*
 * Backs a popup where the user picks a stored translation mapping and sets output file options,
 * then saves them as a client-side script sub item of an integration wizard event. The constructor
 * resets the fields, subscribes Load to SaveTranslatorEvent and fills the mapping list once.
 * Choosing a mapping reads its stored definition again to decide whether folder and file name are
 * required. Item packs the fields into a TranslateFileSettings and unpacks one back into them.
 * SaveCommand validates, inserts or updates the sub item, publishes LogicItemSavedEvent with its
 * id and closes the popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.File.Translator.Events;
using PriraVik.Desktop.File.Translator.Link.TranslateFile;
using PriraVik.Desktop.File.Translator.Views;
using PriraVik.DataSourceTranslation.BusinessObjects;
using PriraVik.DataSourceTranslation.BusinessObjects.DataProviders;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.File.Translator.ViewModels {
    /// <summary>
    /// Implements ISubItemControl through the CONNECTOR members (DatabaseID, EventParentID, Item,
    /// ItemType, Name, SubItemType), which the save path and the settings round trip use.
    /// </summary>
    public class TranslateFileActionPopupViewModel : PopupViewModelBase, ITranslateFileActionPopupViewModel, ISubItemControl {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private AppendNameType _AppendTextType;
        /// <summary>
        /// Filled in the constructor with every AppendNameType value, in the order Enum.GetValues
        /// returns them (sorted by underlying value).
        /// </summary>
        public List<AppendNameType> AppendTextTypes { get; set; }
        public AppendNameType AppendTextType {
            get {
                return _AppendTextType;
            }
            set {
                _AppendTextType = value;
                this.OnPropertyChanged("AppendTextType");
            }
        }

        /// <summary>
        /// Sets IsFileExport from the stored definition: a DataTable export needs no output file,
        /// so it is false. Any other export type is true, and so is any exception raised while
        /// loading or reading the definition, which makes validation ask for folder and name.
        /// </summary>
        private void LoadMapping(int id) {
            IsFileExport = false;
            try {
                //load def from db
                var provider = _Container.Resolve<IDataSourceTranslationProvider>();
                TranslationItem item = provider.Get(id);
                if (item.ExportDatasourceType == ExportType.DataTable) {
                    IsFileExport = false;
                } else {
                    IsFileExport = true;
                }
            } catch (Exception) {
                IsFileExport = true;
            }
        }

        private bool _IsFileExport;
        /// <summary>
        /// Read only by ValidationErrors, where true turns on the folder and name checks.
        /// </summary>
        public bool IsFileExport {
            get {
                return _IsFileExport;
            }
            set {
                _IsFileExport = value;
                this.OnPropertyChanged("IsFileExport");
            }
        }

        #region Properties

        private string _FolderName;
        public string FolderName {
            get {
                return _FolderName;
            }
            set {
                _FolderName = value;
                this.OnPropertyChanged("FolderName");
            }
        }
        private string _NewName;
        public string NewName {
            get {
                return _NewName;
            }
            set {
                _NewName = value;
                this.OnPropertyChanged("NewName");
            }
        }
        private bool _AutogenerateName;
        public bool AutogenerateName {
            get {
                return _AutogenerateName;
            }
            set {
                _AutogenerateName = value;
                this.OnPropertyChanged("AutogenerateName");
            }
        }
        private bool _AppendDate;
        public bool AppendDate {
            get {
                return _AppendDate;
            }
            set {
                _AppendDate = value;
                this.OnPropertyChanged("AppendDate");
            }
        }
        private bool _DeleteIfExists;
        public bool DeleteIfExists {
            get {
                return _DeleteIfExists;
            }
            set {
                _DeleteIfExists = value;
                this.OnPropertyChanged("DeleteIfExists");
            }
        }

        #endregion

        #region Selected Translation

        /// <summary>
        /// The string argument is unused; the signature only lets the method serve as the
        /// SaveTranslatorEvent handler and the initial call passes an empty string.
        /// </summary>
        private void Load(string s1) {
            if (TranslationItems == null) {
                TranslationItems = new System.Collections.ObjectModel.ObservableCollection<TranslationItem>();
            }
            // The collection is emptied and refilled in place rather than replaced, so a view
            // bound to it keeps the same instance; the null check covers a null set through the
            // public setter.
            TranslationItems.Clear();

            var datasource = new List<TranslationItem>();

            IDataSourceTranslationProvider idbprovider = _Container.Resolve<IDataSourceTranslationProvider>();
            datasource = idbprovider.Get();
            // Mappings are listed by Name, so "Beta" then "Alpha" from the provider appear as
            // Alpha, Beta.
            foreach(TranslationItem item in datasource.OrderBy(k => k.Name)) {
                TranslationItems.Add(item);
            }
        }

        private System.Collections.ObjectModel.ObservableCollection<TranslationItem> _TranslationItems;
        public System.Collections.ObjectModel.ObservableCollection<TranslationItem> TranslationItems {
            get {
                return _TranslationItems;
            }
            set {
                _TranslationItems = value;
                this.OnPropertyChanged("TranslationItems");
            }
        }
        private TranslationItem _SelectedItem;
        public TranslationItem SelectedItem {
            get {
                return _SelectedItem;
            }
            set {
                _SelectedItem = value;
                this.OnPropertyChanged("SelectedItem");
                // Each non-null selection reloads the mapping to recompute IsFileExport; setting
                // null leaves IsFileExport at its previous value.
                if (value != null) {
                    LoadMapping(this.SelectedItem.DatabaseID.Value);
                }
            }
        }

        #endregion

        /// <summary>
        /// The base gets the popup title, group, link event name and a Closed initial state, so
        /// nothing is shown until Show is called.
        /// </summary>
        public TranslateFileActionPopupViewModel(ITranslateFileActionPopupView view, IEventAggregator eventaggregator,
                IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
                : base(view, container, "Translate Data Source", "File Translator", "TranslateDataSourceLinkEvent", PopupWindowState.Closed) {
            this.TranslationItems = new System.Collections.ObjectModel.ObservableCollection<TranslationItem>();

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Clear runs before the list loads so every field has a default even when no mapping
            // is selected.
            Clear();
            _EventAggregator.GetEvent<SaveTranslatorEvent>().Subscribe(Load);
            // Fills the list now instead of waiting for the first SaveTranslatorEvent.
            Load("");

            AppendTextTypes = new List<AppendNameType>();
            foreach(var item in Enum.GetValues(typeof(AppendNameType))) {
                AppendTextTypes.Add((AppendNameType)item);
            }
        }

        #region Commands

        /// <summary>
        /// Opens the popup by publishing this view model on OpenPopupWindow rather than changing
        /// WindowState directly.
        /// </summary>
        public void Show() {
            if (this != null)
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
        }

        private ICommand _CreateNewCommand;
        public ICommand CreateNewCommand {
            get {
                if (_CreateNewCommand == null) {
                    // Opens a MainFileParserViewModel from the container as a separate popup; this
                    // popup stays open with its values unchanged.
                    _CreateNewCommand = new RelayCommand(param => {
                        var view = _Container.Resolve<MainFileParserViewModel>();
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(view);
                    }, param => true);
                }
                return _CreateNewCommand;
            }
        }

        private ICommand _SaveCommand;
        public ICommand SaveCommand {
            get {
                if (_SaveCommand == null) {
                    _SaveCommand = new RelayCommand(param => {
                        try {
                            // ValidationErrors is an empty string when the input is valid, so any
                            // text means the save is refused.
                            string error = this.ValidationErrors;
                            if (error.Length > 0) {
                                // FocusStart is set false before the message and true after it, so
                                // it ends true again on every refused save.
                                base.FocusStart = false;
                                var m = new Message() { Title = "Action Error", MessageContents = error };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                base.FocusStart = true;
                                return;
                            }

                            var provider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                            WizardEventSubItem item = this.DatabaseItem;
                            // A missing DatabaseID means the item has not been stored yet. Insert
                            // returns the new id, which is kept, so pressing Save again updates
                            // the same row instead of inserting a second one.
                            if (this.DatabaseID.HasValue) {
                                provider.Update(item);
                            } else { // insert
                                this.DatabaseID = provider.Insert(item);
                            }
                            // DatabaseID.Value is set here on both branches, either from before or
                            // from Insert.
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);

                            // The popup closes only after a successful save; any exception in this
                            // block keeps it open and shows a Database Error message.
                            base.WindowState = PopupWindowState.Closed;

                        } catch (Exception e1) {
                            var m = new Message() { Title = "Database Error", MessageContents = "Error saving action item: " + e1.Message };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }

                    }, param => true);
                }
                return _SaveCommand;
            }
        }
        /// <summary>
        /// Builds a fresh WizardEventSubItem on every read. When DatabaseID or EventParentID is
        /// unset, -500 is written in its place. Name reads SelectedItem, so this is only read after
        /// validation has confirmed a selection.
        /// </summary>
        private WizardEventSubItem DatabaseItem {
            get {
                var out1 = new WizardEventSubItem();
                if (this.DatabaseID.HasValue) {
                    out1.DatabaseID = this.DatabaseID.Value;
                } else {
                    out1.DatabaseID = -500;
                }
                if (this.EventParentID.HasValue) {
                    out1.EventID = this.EventParentID.Value;
                } else {
                    out1.EventID = -500;
                }
                out1.Item = this.Item;
                out1.Name = this.Name;
                out1.JoinType = SubItemJoinType.Client;
                out1.ItemType = SubItemType.ItemScript;
                return out1;
            }
        }

        private ICommand _CancelCommand;
        public ICommand CancelCommand {
            get {
                if (_CancelCommand == null) {
                    _CancelCommand = new RelayCommand(param => {
                        // Closes without saving; the edited values stay in the fields until
                        // cleared or overwritten.
                        base.WindowState = PopupWindowState.Closed;
                    }, param => true);
                }
                return _CancelCommand;
            }
        }

        private ICommand _ClearCommand;
        public ICommand ClearCommand {
            get {
                if (_ClearCommand == null) {
                    _ClearCommand = new RelayCommand(param => {
                        Clear();
                        // Same false-then-true FocusStart sequence as in SaveCommand.
                        base.FocusStart = false;
                        base.FocusStart = true;
                    }, param => true);
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Resets only the file options; SelectedItem, DatabaseID and IsFileExport are left as they
        /// are.
        /// </summary>
        private void Clear() {
            this.AutogenerateName = true;
            this.NewName = "";
            this.FolderName = @"C:\PriraVik\";
            this.DeleteIfExists = false;
            this.AppendDate = false;
            this.AppendTextType = AppendNameType.None;
            this.Extension = "txt";
        }

        #endregion

        #region CONNECTOR

        /// <summary>
        /// DatabaseID is null until the first insert; EventParentID is copied into the sub item's
        /// EventID.
        /// </summary>
        public int? DatabaseID { get; set; }
        public int? EventParentID { get; set; }

        private string _Title;
        public string Title {
            get {
                return _Title;
            }
            set {
                _Title = value;
                this.OnPropertyChanged("Title");
            }
        }
        private string _Extension;
        public string Extension {
            get {
                return _Extension;
            }
            set {
                _Extension = value;
                this.OnPropertyChanged("Extension");
            }
        }

        /// <summary>
        /// c.f. TranslateFileSettings.cs
        /// </summary>
        public object Item {
            // Builds a new settings object on each read. TranslationID is left at its default when
            // nothing is selected or the selection has no id.
            get {
                var options = new TranslateFileSettings();
                options.AppendDate = this.AppendDate;
                options.AppendTextTo = this.AppendTextType;
                options.Autogenerate = this.AutogenerateName;
                options.FileName = this.NewName;
                options.FolderPath = this.FolderName;
                options.Overwrite = this.DeleteIfExists;
                options.FileExtension = this.Extension;

                if (this.SelectedItem != null) {
                    if (this.SelectedItem.DatabaseID != null) {
                        options.TranslationID = this.SelectedItem.DatabaseID.Value;
                    }
                }            

                return options;
            }
            set {
                // Values of any other type are ignored and leave every field unchanged.
                if (value is TranslateFileSettings) {
                    var options = (TranslateFileSettings)value;
                    
                    //get the item

                    foreach(var t in TranslationItems) {
                        if (t.DatabaseID != null) {
                            if (t.DatabaseID.Value == options.TranslationID) {
                                this.SelectedItem = t;
                            }
                        }
                    }

                    this.AppendDate = options.AppendDate;
                    // This goes through the property, so an AppendTextType change notification
                    // is raised here, like the other fields.
                    this.AppendTextType = options.AppendTextTo;
                    this.NewName = options.FileName;
                    this.FolderName = options.FolderPath;
                    this.DeleteIfExists = options.Overwrite;
                    this.AutogenerateName = options.Autogenerate;
                    this.Extension = options.FileExtension;
                }
            }
        }

        /// <summary>
        /// The type that Item returns and accepts.
        /// </summary>
        public Type ItemType {
            get {
                return typeof(TranslateFileSettings);
            }
        }

        /// <summary>
        /// Name of this item for display in grid
        /// </summary>
        public string Name {
            get {
                // SelectedItem must be set: with no selection this getter throws a
                // NullReferenceException. Assigned values are discarded.
                return "Translate File Source: " + this.SelectedItem.Name;
            }
            set {
                // nothing
            }
        }

        /// <summary>
        /// Matches the ItemType that DatabaseItem writes into the saved sub item.
        /// </summary>
        public SubItemType SubItemType {
            get {
                return SubItemType.ItemScript;
            }
        }

        public string ValidationErrors {
            get {
                // A missing selection, or one without an id, returns only this message and skips
                // the other checks.
                if (this.SelectedItem == null || this.SelectedItem.DatabaseID == null) {
                    return "Translation mapping not selected.";
                }

                // Messages are appended, each ending in a newline. For a file export with
                // FolderName "  " and NewName null, both messages are returned on two lines; when
                // IsFileExport is false the result is empty.
                string output = "";

                if (IsFileExport) {
                    if (FolderName == null || FolderName.Trim() == "") {
                        output += "Folder path must be populated." + Environment.NewLine;
                    }
                    if (NewName == null || NewName.Trim() == "") {
                        output += "Folder name or extension must be populated." + Environment.NewLine;
                    }
                }

                return output;
            }
        }
        #endregion
    }
}
