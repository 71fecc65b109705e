/*
 * A popup view model that configures a listener for the completion of an import integration. The
 * constructor fills MappingOptions with the import-type items from the container's
 * IIntegrationService, selects the first one, and sets a 200 ms default Delay. The Item getter
 * packs Delay and the selected item's IntegrationGUID into IntegrationLoadCompleteSettings. The
 * setter restores both, but it can only reselect a mapping already present in MappingOptions, so
 * loading must come first. The view model also watches its own WindowState notifications and
 * briefly drops FocusStart whenever the popup closes. Dispose detaches that handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IO;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.HistoryTracking;
using PriraVik.Client.Infrastructure.Utility;
using PriraVik.Client.Wpf.Infrastructure;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using PriraVik.Desktop.Integration.Adapters.LinkIntegration;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.DataHelper;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class IntegrationLoadCompleteEventPopupViewModel : PopupViewModelBase, IIntegrationLoadCompleteEventPopupViewModel, IDisposable
    {
        #region PRIVATE MEMBERS
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        #endregion
        #region CONSTRUCTOR
        public IntegrationLoadCompleteEventPopupViewModel(IIntegrationLoadCompleteEventPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Link Load Complete Event", "Link User Interface", "IntegrationLoadComplete")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // This default applies to new configurations; the Item setter overwrites it when saved
            // settings are applied.
            Delay = 200;

            // Mappings are loaded before the PropertyChanged handler is attached. The
            // notifications raised during loading therefore never reach it, and it ignores
            // everything but WindowState anyway.
            LoadIntegrationTypes();

            PropertyChanged += IntegrationLoadCompleteEventPopupViewModel_PropertyChanged;
        }
        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                // Removing the handler ends the FocusStart toggling; any exception raised while
                // detaching is swallowed.
                PropertyChanged -= IntegrationLoadCompleteEventPopupViewModel_PropertyChanged;
            }
            catch (Exception err)
            {
            }
        }

        #endregion
        #region PROPERTIES
        private int? _Delay;
        /// <summary>
        /// Null is accepted here; the Item getter turns a null Delay into 1 millisecond.
        /// </summary>
        public int? Delay 
        {
            get { return _Delay; }
            set
            {
                _Delay = value;
                OnPropertyChanged("Delay");
            }
        }
        #endregion
        #region METHODS
        private void IntegrationLoadCompleteEventPopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                // On close, FocusStart goes false at once and returns to true about 100 ms later.
                // Observers therefore see a false-then-true transition rather than an unchanged
                // value.
                if (WindowState == PopupWindowState.Closed)
                {
                    FocusStart = false;

                    BackgroundWorker worker = new BackgroundWorker();
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = false;

                    worker.DoWork += delegate(object s, DoWorkEventArgs args)
                    {
                        // The wait runs on a thread-pool thread, so the UI thread is not blocked
                        // during the 100 ms.
                        System.Threading.Thread.Sleep(100);
                    };
                    // BackgroundWorker raises RunWorkerCompleted through the synchronization
                    // context captured by RunWorkerAsync. When started from the WPF dispatcher
                    // thread, FocusStart is therefore reset on that thread.
                    worker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                    {
                        FocusStart = true;
                    };
                    worker.RunWorkerAsync();
                }
            }
        }

        #region LOAD INTEGRATION TYPES
        /// <summary>
        /// Rebuilds the option list in place and preselects its first entry. If no items qualify,
        /// SelectedMappingOption is left as it was, which is null at construction.
        /// </summary>
        private void LoadIntegrationTypes()
        { 
            //load the combo
            if (MappingOptions == null)
                MappingOptions = new ObservableCollection<IntegrationServiceItem>();

            MappingOptions.Clear();

            IIntegrationService integrationService = _Container.Resolve<IIntegrationService>();
            // With no service instance, the list stays empty and no option is selected.
            if (integrationService != null)
            {
                // Only items that are both ImportExport processes and Import mappings qualify;
                // exports and other process types are skipped.
                IEnumerable<IntegrationServiceItem> mappings = from k in integrationService.IntegrationItems 
                                                               where k.ProcessType == IntegrationProcessType.ImportExport && k.IntegrationMappingType == IntegrationImportExportType.Import 
                                                               select k;

                foreach (IntegrationServiceItem mapping in mappings)
                {
                    MappingOptions.Add(mapping);
                }
            }

            // For example, with three qualifying import mappings the first one in service order
            // becomes selected.
            if (MappingOptions.Count > 0)
                this.SelectedMappingOption = MappingOptions[0];
        }

        #endregion
        #endregion
        #region PROPERTIES
        private IntegrationServiceItem _SelectedMappingOption;
        public IntegrationServiceItem SelectedMappingOption
        {
            get { return _SelectedMappingOption; }
            set
            {
                _SelectedMappingOption = value;
                OnPropertyChanged("SelectedMappingOption");
            }
        }

        private ObservableCollection<IntegrationServiceItem> _MappingOptions;
        public ObservableCollection<IntegrationServiceItem> MappingOptions
        {
            get { return _MappingOptions; }
            set
            {
                _MappingOptions = value;
                OnPropertyChanged("MappingOptions");
            }
        }
        private Nullable<int> _DatabaseID;
        /// <summary>
        /// The id for this object in the database.
        /// </summary>
        public Nullable<int> DatabaseID
        {
            get
            {
                return _DatabaseID;
            }
            set
            {
                _DatabaseID = value;
            }
        }
        private Nullable<int> _EventParentID;
        /// <summary>
        /// The id for the event parent, generally last triggered event in the link.
        /// </summary>
        public Nullable<int> EventParentID
        {
            get
            {
                return _EventParentID;
            }
            set
            {
                _EventParentID = value;
            }
        }
        /// <summary>
        /// Returns information about the object/item in its current state. In object format.
        /// </summary>
        public object Item
        {
            get
            {
                IntegrationLoadCompleteSettings settings = new IntegrationLoadCompleteSettings();

                // A null Delay is saved as 1 ms, so the stored settings always carry a number.
                if (!Delay.HasValue)
                    settings.DelayInMilliseconds = 1;
                else
                    settings.DelayInMilliseconds = Delay.Value;

                if (SelectedMappingOption != null)
                    settings.ListeningGUID = SelectedMappingOption.IntegrationGUID;

                return settings;
            }
            set
            {
                if (value != null)
                {
                    // The direct cast throws InvalidCastException for any non-null value that is
                    // not IntegrationLoadCompleteSettings.
                    IntegrationLoadCompleteSettings settings = (IntegrationLoadCompleteSettings)value;

                    // Delay is restored first and raises its notification even if no matching
                    // mapping is found below.
                    Delay = settings.DelayInMilliseconds;

                    // GUIDs are compared with string equality, which is case-sensitive. With
                    // duplicates the first match wins, and with no match the current selection,
                    // usually the first loaded option, remains.
                    if (MappingOptions != null && MappingOptions.Count(k => k.IntegrationGUID == settings.ListeningGUID) > 0)
                        SelectedMappingOption = MappingOptions.FirstOrDefault(k => k.IntegrationGUID == settings.ListeningGUID);
                }
            }
        }

        /// <summary>
        /// Return the type.
        /// </summary>
        public Type ItemType
        {
            get { return typeof(IntegrationLoadCompleteSettings); }
        }
        private String _Name;
        /// <summary>
        /// A name that can be displayed.
        /// </summary>
        public string Name
        {
            get
            {
                String evtname = "";
                // Without a selection the event name stays empty.
                if (SelectedMappingOption != null)
                {
                    evtname = SelectedMappingOption.Description;
                }

                // For example, a selected mapping described as "Daily Import" gives "Listen:
                // `Integration Complete`  evt: Daily Import".
                return "Listen: `Integration Complete`  evt: " + evtname;
            }
            // Assigning Name stores the value and raises a Name notification, but the getter
            // always rebuilds the text from SelectedMappingOption.
            set { _Name = value; OnPropertyChanged("Name"); }
        }

        /// <summary>
        /// Load this items view window
        /// </summary>
        public void Show()
        {
            if (this != null)
            {
                // The popup is opened by whichever subscriber handles OpenPopupWindow; this call
                // only publishes the request.
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
            }
        }

        /// <summary>
        /// Return the sub-item type
        /// </summary>
        public SubItemType SubItemType
        {
            get { return SubItemType.Event; }
        }
        #endregion
        #region IDATAERROR
        public string ValidationErrors
        {
            get
            {
                String errors = "";

                // A whitespace-only GUID counts as missing. The message ends with a newline, and
                // an empty result means the screen is valid.
                if (SelectedMappingOption == null || SelectedMappingOption.IntegrationGUID == null || SelectedMappingOption.IntegrationGUID.Trim() == "")
                    errors = "Completed Integration Import not selected.\n";

                return errors;
            }
        }
        #endregion
    }
}
