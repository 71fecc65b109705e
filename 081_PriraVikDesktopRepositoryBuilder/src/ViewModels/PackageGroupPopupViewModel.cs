/*
 * View model for a popup that edits one parent module entry and writes it into an XML module
 * catalog on disk. AddParentCommand loads the catalog from CatalogPath and matches the entry by
 * ModuleEditing.GUID. It updates that entry or appends a new one, then hands the list to
 * CatalogHelper, publishes ReloadPackageRepositoryEvent and collapses the popup.
 * ClearParentCommand swaps in a blank ParentModule, and maximizing the window pulses FocusStart
 * off and on after a short delay. CatalogPath and ModuleEditing must both be set before
 * AddParentCommand runs.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.RepositoryBuilder.Events;
using PriraVik.Desktop.RepositoryBuilder.Models;
using PriraVik.Desktop.RepositoryBuilder.Views;
using System.ComponentModel;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Windows.Input;

namespace PriraVik.Desktop.RepositoryBuilder.ViewModels
{
    public class PackageGroupPopupViewModel : PopupViewModelBase, IPackageGroupPopupViewModel
    {
        #region fields

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private ParentModule _ModuleEditing;
        private string _CatalogPath;
        private string _ModuleGUID;
        private ObservableCollection<OnlineImageItem> _Images;

        #endregion

        #region constructor/distructor

        /// <summary>
        /// The popup starts in the MinimizedBar state. ModuleGUID gets a fresh GUID string on
        /// construction, so each instance starts with its own value even if it is never assigned.
        /// </summary>
        public PackageGroupPopupViewModel(IPackageGroupPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Modify Package Group", "Repository Builder", "EditModifyPackageGroup", PopupWindowState.MinimizedBar)
        {
            ModuleGUID = Guid.NewGuid().ToString();

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            this.PropertyChanged += PackageGroupPopupViewModel_PropertyChanged;

        }

        /// <summary>
        /// Only reacts when WindowState changes to Maximized; other property changes and other
        /// window states are ignored.
        /// </summary>
        private void PackageGroupPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Maximized)
            {
                // FocusStart is cleared at once and set again only after the worker finishes, so
                // anything bound to it sees a false-to-true change on every maximize.
                FocusStart = false;
                // do this delay so that it does not get fired when focus is off of this tab
                BackgroundWorker _DelayOnFocus = new BackgroundWorker()
                {
                    WorkerReportsProgress = true,
                    WorkerSupportsCancellation = false
                };
                _DelayOnFocus.DoWork += delegate (object s, DoWorkEventArgs args)
                {
                    // The 50 ms sleep runs on a thread-pool thread, so the UI is not blocked while
                    // waiting.
                    System.Threading.Thread.Sleep(50);
                };

                _DelayOnFocus.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                {
                    // RunWorkerCompleted is raised through the synchronization context captured by
                    // RunWorkerAsync. When started from the UI thread, FocusStart is therefore set
                    // back on that thread.
                    FocusStart = true;
                };

                _DelayOnFocus.RunWorkerAsync();
            }
        }

        #endregion

        #region properties

        public ParentModule ModuleEditing
        {
            get { return _ModuleEditing; }
            set
            {
                _ModuleEditing = value;
                OnPropertyChanged("ModuleEditing");
            }
        }

        /// <summary>
        /// Has no change notification, so bindings do not see updates; callers must set it before
        /// AddParentCommand executes.
        /// </summary>
        public String CatalogPath
        {
            get { return _CatalogPath; }
            set { _CatalogPath = value; }
        }

        public String ModuleGUID
        {
            get { return _ModuleGUID; }
            set { _ModuleGUID = value; }
        }

        /// <summary>
        /// Returns an empty list when no file exists at _CatalogPath. Otherwise the file is
        /// deserialized as a List&lt;OnlineModule&gt; and copied out sorted by ModuleName. A
        /// malformed file makes Deserialize throw, and the exception propagates to the caller.
        /// </summary>
        private List<OnlineModule> GetRepository()
        {
            List<OnlineModule> TempList = new List<OnlineModule>();
            if (File.Exists(_CatalogPath))
            {
                List<OnlineModule> PersistModule = new List<OnlineModule>();
                XmlSerializer PersistProcess = new XmlSerializer(PersistModule.GetType());

                using (StreamReader Reader = new StreamReader(_CatalogPath))
                {
                    foreach (OnlineModule item in ((List<OnlineModule>)PersistProcess.Deserialize(Reader)).OrderBy(k => k.ModuleName))
                    {
                        TempList.Add(item);
                    }
                }

            }

            return TempList;
        }

        public ObservableCollection<OnlineImageItem> Images
        {
            get { return _Images; }
            set
            {
                _Images = value;
                OnPropertyChanged("Images");
            }
        }

        #endregion

        #region Commands

        private RelayCommand _AddParentCommand;
        public ICommand AddParentCommand
        {
            get
            {
                if (_AddParentCommand == null)
                {
                    _AddParentCommand =
                        new RelayCommand(param =>
                        {

                            List<OnlineModule> TempList = GetRepository();
                            // Only an exact count of one takes the update path. Zero matches, and
                            // equally two or more entries sharing the GUID, fall through to the
                            // else branch, which appends another entry.
                            if (TempList.Count(k => k.ModuleID == ModuleEditing.GUID) == 1)
                            {
                                OnlineModule Module = TempList.Single(k => k.ModuleID == ModuleEditing.GUID);
                                Module.Description = ModuleEditing.Description;
                                Module.CoreModule = ModuleEditing.CoreModule;
                                Module.ModuleName = ModuleEditing.Name;
                                Module.PriraVikRestricted = ModuleEditing.PriraVikRestricted;
                                Module.DevelopmentRestricted = ModuleEditing.DevRestricted;
                                Module.Hidden = ModuleEditing.HiddenPackage;
                                Module.InstallWizardVisible = ModuleEditing.InstallWizard;
                                Module.ThreeDigitProductCode = ModuleEditing.ThreeDigitProductCode;
                                Module.ProductCodeCheckDigit = ModuleEditing.ProductCodeCheckDigit;
                                Module.ModuleUniqueSecurityGUID = ModuleEditing.ProductSolutionGUID;

                                // ImageID is overwritten only when an image is chosen; with a null
                                // Image the entry keeps its previous ImageID.
                                if (ModuleEditing.Image != null) { Module.ImageID = ModuleEditing.Image.ImageGUID; }
                               
                                OnPropertyChanged("Repository");
                            }
                            else
                            {
                                // The new entry copies the same fields as the update path, plus
                                // ModuleID, which identifies it on later lookups.
                                OnlineModule Module = new OnlineModule();
                                Module.CoreModule = ModuleEditing.CoreModule;
                                Module.Description = ModuleEditing.Description;
                                Module.ModuleID = ModuleEditing.GUID;
                                Module.DevelopmentRestricted = ModuleEditing.DevRestricted;
                                Module.PriraVikRestricted = ModuleEditing.PriraVikRestricted;
                                Module.ThreeDigitProductCode = ModuleEditing.ThreeDigitProductCode;
                                Module.ProductCodeCheckDigit = ModuleEditing.ProductCodeCheckDigit;
                                Module.ModuleUniqueSecurityGUID = ModuleEditing.ProductSolutionGUID;
                                Module.ModuleName = ModuleEditing.Name;
                                Module.Hidden = ModuleEditing.HiddenPackage;
                                Module.InstallWizardVisible = ModuleEditing.InstallWizard;
                                if (ModuleEditing.Image != null) { Module.ImageID = ModuleEditing.Image.ImageGUID; }

                                // A new module starts with an empty Versions list rather than
                                // null.
                                Module.Versions = new List<OnlinePackageGroup>();
                                TempList.Add(Module);
                            }

                            // SaveRepository receives the directory containing the catalog file,
                            // not the file path itself. For example, a CatalogPath of
                            // C:\repo\catalog.xml passes C:\repo.
                            CatalogHelper.SaveRepository(TempList, Path.GetDirectoryName(_CatalogPath));
                            // Listeners receive the module's GUID so they can reload the
                            // repository and locate the edited entry.
                            _EventAggregator.GetEvent<ReloadPackageRepositoryEvent>().Publish(ModuleEditing.GUID);

                            // The popup collapses back to its minimized bar after every save,
                            // whether the entry was updated or added.
                            WindowState = PopupWindowState.MinimizedBar;

                        },
                        param => { return true; });

                }
                return _AddParentCommand;
            }
        }

        private RelayCommand _ClearParentCommand;
        public ICommand ClearParentCommand
        {
            get
            {
                if (_ClearParentCommand == null)
                {
                    _ClearParentCommand =
                        new RelayCommand(param =>
                        {
                            ClearAddModule();
                        },
                        param => { return true; });

                }
                return _ClearParentCommand;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// FocusStart is dropped before the new ParentModule is assigned and raised afterwards, so
        /// focus logic fires again for the blank form.
        /// </summary>
        private void ClearAddModule()
        {
            FocusStart = false;
            ModuleEditing = new ParentModule();
            FocusStart = true;

        }

        #endregion

    }
}
