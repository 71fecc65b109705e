/*
 * Drives a popup for editing beacon configuration values. The constructor loads a ConfigValues
 * model through the container and fills its air bill type list. It also builds a sorted list of
 * the registered IBeaconFileParser implementations, with a "Select" entry always placed first, and
 * preselects the entry whose full type name matches the saved FileParserType. The commands are
 * created lazily. They open dialogs that write into Model, open the product index popup through
 * the event aggregator, clear or cancel, or save the model and then publish ReloadSettingsEvent.
 */
using System;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.Generic;
using PriraVik.Beacon.GUI.Views;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.GUI.Models;
using PriraVik.Beacon.GUI.Events;

namespace PriraVik.Beacon.GUI.ViewModels
{
    public class BeaconConfigurationPopupViewModel : PopupViewModelBase, IBeaconConfigurationPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private Parser _File;
        private ConfigValues _Model;
        private RelayCommand _LogPathCommand;
        private RelayCommand _ProductCommand;
        private RelayCommand _SelectFolderCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _ClearCommand;
        private RelayCommand _SaveCommand;

        /// <summary>
        /// Display list of parser choices. Index 0 is the "Select" placeholder, whose TypeName is
        /// null; the rest are ordered by Name.
        /// </summary>
        public List<Parser> Files { get; set; }

        /// <summary>
        /// Currently chosen parser entry. SaveCommand copies its TypeName into
        /// Model.FileParserType, and the setter raises the change notification so bound views see
        /// it.
        /// </summary>
        public Parser File
        {
            get { return _File; }

            set
            {
                _File = value;
                OnPropertyChanged("File");
            }
        }

        public BeaconConfigurationPopupViewModel(IBeaconConfigurationPopupView view, IEventAggregator eventaggregator
                                    , IUnityContainer container
                                    , ILogger logger
                                    , IUserSecurityPermissions securityRegistry) :
            base(view, container, "Beacon Configuration", "Beacon", "BeaconConfigurationScreen", PopupWindowState.Collapsed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Model must be loaded before the lookups below, because they read its saved
            // AirBillType and FileParserType.
            Model = new ConfigValues();
            Model.Load(_Container);
            var types = this._Container.Resolve<IAirBillTypeProvider>();
            Model.AirBillTypes = types.Get();
            // AirBillTypeItem is set only when the list is non-empty and some Code equals the
            // saved AirBillType. If the saved code matches nothing, the item keeps whatever value
            // ConfigValues gave it.
            if (Model.AirBillTypes != null && Model.AirBillTypes.Count > 0)
                if (Model.AirBillTypes.Count(k => k.Code == Model.AirBillType) > 0)
                    Model.AirBillTypeItem = Model.AirBillTypes.First(k => k.Code == Model.AirBillType);

            Files = new List<Parser>();


            // Any failure while resolving or reading parsers is swallowed. Entries added before
            // the failure remain, possibly unsorted, and the placeholder is still inserted below.
            try
            {
                var Items = _Container.ResolveAll<IBeaconFileParser>();
                foreach (var item in Items)
                {
                    Files.Add(new Parser { Name = item.ParserName, TypeName = item.GetType().FullName });
                }
                // Sorting happens before the placeholder is inserted, so "Select" stays at index 0
                // whatever the parser names are.
                Files = Files.OrderBy(k => k.Name).ToList();
            }
            catch (Exception)
            {
            }

            Files.Insert(0, new Parser() { Name = "Select" });
            // Defaults the selection to the placeholder, so File is never null after construction.
            File = Files[0];

            // A saved type name that no registered parser reports leaves the placeholder selected.
            // For example, the "" written by a save with the placeholder chosen matches no parser.
            if (Model.FileParserType != null && Files.Count(k => k.TypeName == Model.FileParserType) > 0)
            {
                File = Files.FirstOrDefault(k => k.TypeName == Model.FileParserType);
            }

            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("config");
        }

        public ConfigValues Model
        {
            get { return _Model; }

            set
            {
                _Model = value;
                OnPropertyChanged("Model");
            }
        }

        public ICommand LogPathCommand
        {
            get
            {
                // Each command is built on first access and cached, so later gets return the same
                // instance. Its can-execute delegate always returns true.
                if (_LogPathCommand == null)
                {
                    _LogPathCommand = new RelayCommand(param =>
                    {
                        string path = Model.TransacationLoggingPath;
                        if (path == null || path == "")
                            path = "";
                        string title = "Select Folder";
                        OpenFolder folder = new OpenFolder() { Title = title, CreateFolderAllowed = true, RootFolder = System.Environment.SpecialFolder.MyComputer };
                        IOpenFolderDialogService explorer = this._Container.Resolve<IOpenFolderDialogService>();
                        // The dialog service fills the OpenFolder object through the ref argument.
                        // The model path changes only when a folder was actually chosen, so
                        // cancelling the dialog keeps the old value.
                        explorer.GetSelectedFolder(ref folder);
                        if(folder.FolderSelected)
                        {
                            Model.TransacationLoggingPath = folder.SelectedFolder;
                        }

                    }, param => true);
                }
                return _LogPathCommand;
            }
        }

        public ICommand ProductCommand
        {
            get
            {
                if (_ProductCommand == null)
                {
                    _ProductCommand = new RelayCommand(param =>
                    {
                        // The popup view model comes from the container and is handed to whoever
                        // handles OpenPopupWindow to be shown.
                        ProductIndexDatabasePopupViewModel Vm = this._Container.Resolve<ProductIndexDatabasePopupViewModel>();
                        this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(Vm);
                    }, param => true);
                }
                return _ProductCommand;
            }
        }

        public ICommand SelectFolderCommand
        {
            get
            {
                if (_SelectFolderCommand == null)
                {
                    _SelectFolderCommand = new RelayCommand(param =>
                    {
                        string folder = Model.DataSourcePath;
                        IOpenFileDialogService fd = _Container.Resolve<IOpenFileDialogService>();
                        OpenFile file = new OpenFile();
                        file.Filter = "All files (*.*)|*.*";
                        file.Title = "Select File";
                        file.MultiSelect = false;
                        fd.OpenFileDialog(ref file);
                        if (file.FileSelected)
                        {
                            // The loop assigns every returned name in turn, so if several came
                            // back the last one would win. With MultiSelect off, this is the
                            // single chosen file.
                            foreach (string str in file.SelectedFileName)
                            {
                                Model.DataSourcePath = str;
                            }
                        }
                    }, param => true);
                }
                return _SelectFolderCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Only hides the popup. Edits already pushed into Model through bindings
                        // are not reverted or reloaded here.
                        WindowState = PopupWindowState.Collapsed;
                    }, param => true);
                }
                return _CancelCommand;
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        Model.Clear();
                    }, param => true);
                }
                return _ClearCommand;
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        // With the placeholder selected, this copies a null TypeName, and the next
                        // line turns it into "". Both parser type fields therefore reach Save as
                        // non-null strings.
                        Model.FileParserType = File.TypeName;
                        if (Model.FileParserType == null)
                            Model.FileParserType = "";
                        if (Model.ScaleParserType == null)
                            Model.ScaleParserType = "";
                        Model.Save(_Container);
                        // Published after Save so that listeners reloading settings read the newly
                        // stored values; the popup is hidden only afterwards.
                        _EventAggregator.GetEvent<ReloadSettingsEvent>().Publish("config");
                        WindowState = PopupWindowState.Collapsed;
                    }, param => true);
                }
                return _SaveCommand;
            }
        }
    }
}
