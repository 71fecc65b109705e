/*
 * Lets the user pick a folder of built modules, choose which of them to register as integration or
 * development modules, and optionally name a C# project file to record with them.
 * AddIntegrationCommand clears the form, shows a folder dialog and scans the folder on a
 * BackgroundWorker while a status dialog is open. When the scan finishes, it fills ToInstall with
 * unchecked entries and guesses a .csproj near the first module. AddCommand then registers the
 * checked entries and the project file, resets the form and hides the popup. SelectAll, ModuleType
 * and CSProjFile are the bound state these commands read and reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Modules.Modules;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ModuleManager.Events;
using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Desktop.ModuleManager.Views;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Mvvm;
using Unity;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.VisualStudioProjects;
using System.IO;
using Microsoft.Practices.Prism.Logging;

namespace PriraVik.Desktop.ModuleManager.ViewModels
{
    /// <summary>
    /// Popup view model that starts hidden; the base constructor receives the view, the container
    /// and the caption, group and key strings.
    /// </summary>
    public class AddIntegrationPopupViewModel : PopupViewModelBase, IAddIntegrationPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Backing fields for the bound properties; _ToInstall is the list the commands fill, read
        /// and clear.
        /// </summary>
        private bool _SelectAll;
        private ModuleType _ModuleType;
        private ObservableCollection<DevModule> _ToInstall;
        private string _CSProjFile;

        /// <summary>
        /// Commands are created lazily on first access and then reused.
        /// </summary>
        private RelayCommand _AddCommand;
        private RelayCommand _AddIntegrationCommand;
        private RelayCommand _ClearCommand;
        private RelayCommand _SelectCSPROJFileCommand;

   
        public AddIntegrationPopupViewModel(IAddIntegrationPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Add Module", "Module Manager", "AddIntegrationModule", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Setting ModuleType here also runs its setter, so the caption changes from the base's
            // "Add Module" to "Add Integration Module" right away.
            ToInstall = new ObservableCollection<DevModule>();
            ModuleType = ModuleType.Integration;
        }

        public bool SelectAll
        {
            get
            {
                return _SelectAll;
            }
            set
            {
                _SelectAll = value;
                // The raised name comes from the setter's method name: GetCurrentMethod().Name is
                // "set_SelectAll", and Substring(4) drops "set_" to give "SelectAll".
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));

                // Pushes the new value onto every listed module, so checking SelectAll checks
                // every row and unchecking clears every row.
                foreach (DevModule i in ToInstall)
                {
                    i.Install = value;
                }
            }
        }

        public ModuleType ModuleType
        {
            get
            {
                return _ModuleType;
            }
            set
            {
                _ModuleType = value;
                OnPropertyChanged("ModuleType");

                // Keeps the popup caption in step with the module type; any value other than
                // Integration or Development falls back to "Add Module".
                if(value == ModuleType.Integration)
                {
                    Caption = "Add Integration Module";
                }
                else if (value == ModuleType.Development)
                {
                    Caption = "Add Development Module";
                }
                else
                {
                    Caption = "Add Module";
                }
            }
        }

        public ObservableCollection<DevModule> ToInstall
        {
            get
            {
                return _ToInstall;
            }
            set
            {
                _ToInstall = value;
                OnPropertyChanged("ToInstall");
            }
        }

        public string CSProjFile
        {
            get
            {
                return _CSProjFile;
            }
            set
            {
                _CSProjFile = value;
                OnPropertyChanged("CSProjFile");
            }
        }

        /// <summary>
        /// Returns the project folder for a built file. It takes the file's directory and cuts it
        /// at the first "\BIN\", ignoring case. For example, "C:\Src\Foo\bin\Debug\Foo.dll" gives
        /// "C:\Src\Foo\bin\Debug", where "\BIN\" is found at index 10, so the result is
        /// "C:\Src\Foo". A file directly in "...\Foo\bin" has no trailing backslash after bin and
        /// is returned unchanged.
        /// </summary>
        private string GetFolder(string folder)
        {
            string ret = folder;
            ret = Path.GetDirectoryName(ret);

            int i = ret.ToUpper().IndexOf(@"\BIN\");
            if (i > 0)
            {
                ret = ret.Substring(0, i);
            }

            return ret;
        }

        private void Clear()
        {
            // Recreates the list if it was set to null, so the Clear call after it always has a
            // target.
            if (ToInstall == null)
            {
                ToInstall = new ObservableCollection<DevModule>();
            }
            ToInstall.Clear();
            CSProjFile = "";
            // Resets the SelectAll checkbox; the list is already empty at this point, so only the
            // flag and its notification change.
            SelectAll = false;
        }

        public ICommand AddCommand
        {
            get
            {
                return _AddCommand ?? (_AddCommand = new RelayCommand(
                     param => 
                     {
                         // Refuses to proceed unless at least one entry is checked, and shows an
                         // error message through the event aggregator instead.
                         if (ToInstall == null || ToInstall.Count == 0 || (from k in ToInstall where k.Install == true select k).Count() < 1)
                         {
                             Message m = new Message()
                             {
                                 Title = "Error",
                                 MessageContents = "You must select at least one assembly to register."
                             };
                             _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                             return;
                         }

                         // Maps the popup's ModuleType to the project type and installed-module
                         // type. Integration gives Unmanaged and Integration, Development gives
                         // Managed and Development, and All gives Managed with
                         // InstalledModuleType.Error.
                         ProjectType pType = ProjectType.Unmanaged;
                         InstalledModuleType modType = InstalledModuleType.Error;
                         switch (ModuleType)
                         {
                             case ModuleType.All:
                                 pType = ProjectType.Managed;
                                 modType = InstalledModuleType.Error;
                                 break;
                             case ModuleType.Development:
                                 pType = ProjectType.Managed;
                                 modType = InstalledModuleType.Development;
                                 break;
                             case ModuleType.Integration:
                                 pType = ProjectType.Unmanaged;
                                 modType = InstalledModuleType.Integration;
                                 break;
                         }

                         // Registers only the checked entries; unchecked ones are left out.
                         foreach (DevModule d in (from k in ToInstall where k.Install == true select k))
                         {
                             InstallModule2.AddModule(d, modType);
                         }

                         // The project file is recorded only if the path exists on disk, so an
                         // empty or mistyped CSProjFile is skipped without error.
                         if (File.Exists(CSProjFile))
                         {
                             MangedProjects.Add(CSProjFile, pType);
                         }

                         // After registering, empties the form, tells listeners to reload the
                         // module list, and hides the popup.
                         Clear();
                         _EventAggregator.GetEvent<ReloadCustomModuleListEvent>().Publish("InstallCustom");
                         WindowState =  PopupWindowState.Hidden;
                     },
                     param => true));
            }
        }

        public ICommand AddIntegrationCommand
        {
            get
            {
                return _AddIntegrationCommand ?? (_AddIntegrationCommand = new RelayCommand(
                    param =>
                    {
                        // Empties the form before opening the dialog, so cancelling the dialog
                        // still leaves the list empty.
                        Clear();
                        OpenFolder ofd = new OpenFolder();
                        ofd.Title = "Select Module Path";
                        ofd.CreateFolderAllowed = true;
                        ofd.SelectedFolder = @"C:\ToolboxSourceCode\";
                        ofd.RootFolder = System.Environment.SpecialFolder.MyComputer;
                        IOpenFolderDialogService ofds = _Container.Resolve<IOpenFolderDialogService>();
                        // The dialog service fills the OpenFolder object passed by ref;
                        // FolderSelected tells whether the user confirmed a folder.
                        ofds.GetSelectedFolder(ref ofd);

                        if (ofd.FolderSelected)
                        {
                            BackgroundWorker b = new BackgroundWorker();
                            b.WorkerReportsProgress = true;
                            b.WorkerSupportsCancellation = true;

                            // This GUID links the status dialog opened here to the
                            // StatusDialogCanceled message that closes it when the scan ends.
                            string processID = Guid.NewGuid().ToString();
                            OpenStatusEvent ose = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Installing Modules",
                                Title = "Installing Modules"
                            };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(ose);

                            System.Collections.Generic.List<DevModule> Modules = new System.Collections.Generic.List<DevModule>();

                            // Runs on a worker thread and replaces Modules with the scan result;
                            // isInt tells the scan whether integration modules are wanted.
                            b.DoWork += (s, args) =>
                            {
                                bool isInt = ModuleType == Views.ModuleType.Integration;

                                Modules = InstallModule2.GetDevFiles(ofd.SelectedFolder, isInt);
                            };
                            // BackgroundWorker raises this on the thread that started it, here the
                            // UI thread, so the bound collection and properties can be updated
                            // here.
                            b.RunWorkerCompleted += (s, args) =>
                            {
                                SelectAll = false;
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel()
                                {
                                    JobGUID = processID
                                });

                                System.Collections.Generic.List<string> SpecialAssemblies = new System.Collections.Generic.List<string>();
                                SpecialAssemblies.Add("PriraVik.BusinessObjects.dll");
                                SpecialAssemblies.Add("PriraVik.Client.Infrastructure.dll");
                                SpecialAssemblies.Add("PriraVik.BusinessObjects.Shipping.dll");
                                SpecialAssemblies.Add("PriraVik.Desktop.Shipping.dll");
                                SpecialAssemblies.Add("PriraVik.Shipping.Integration.dll");

                                // Every found module is added unchecked, so the user must choose
                                // what to install.
                                foreach (DevModule d in Modules)
                                {
                                    d.Install = false;
                                    ToInstall.Add(d);
                                }

                                // Looks for a .csproj in the folder derived from the first
                                // module's path; if there are several, the last one returned is
                                // kept.
                                if (ToInstall.Count > 0)
                                {
                                    string dir = GetFolder(ToInstall[0].FilePath);

                                    if (Directory.Exists(dir))
                                    {
                                        string[] files = Directory.GetFiles(dir, "*.csproj");
                                        foreach (string file in files)
                                        {
                                            CSProjFile = file;
                                        }
                                    }
                                }
                            };

                            b.RunWorkerAsync();



                        }
                    },
                    
                    param => true));

            }
        }

        public ICommand ClearCommand
        {
            get
            {
                // Empties the list and the project path; unlike Clear, it leaves SelectAll as it
                // is.
                return _ClearCommand ?? (_ClearCommand = new RelayCommand(
                     param =>
                     {
                         ToInstall.Clear();
                         CSProjFile = "";
                     },
                     param => true));
            }
        }

        public ICommand SelectCSPROJFileCommand
        {
            get
            {
                return _SelectCSPROJFileCommand ?? (_SelectCSPROJFileCommand = new RelayCommand(
                    param =>
                    {
                        // The dialog starts in the first listed module's project folder when there
                        // is one, and otherwise in this fixed default.
                        string path = @"C:\PARTNER MODULES\";
                        if(ToInstall != null && ToInstall.Count > 0)
                        {
                            path = GetFolder(ToInstall[0].FilePath);
                        }



                        OpenFile ofd = new OpenFile();
                        ofd.Title = "Select CS Project File";
                        ofd.StartingPath = path;
                        ofd.Filter = "CS Project files (*.csproj)|*.csproj|All files (*.*)|*.*";
                        ofd.MultiSelect = false;
                        IOpenFileDialogService ofds = _Container.Resolve<IOpenFileDialogService>();
                        ofds.OpenFileDialog(ref ofd);


                        // Only the first selected file name is used, and nothing changes if the
                        // dialog was cancelled or returned no names.
                        if (ofd.FileSelected)
                        {
                            if (ofd.SelectedFileName != null && ofd.SelectedFileName.Count > 0)
                            {
                                CSProjFile = ofd.SelectedFileName[0];
                            }
                        }
                    },
                
                    param => true));

            }
        }

    }
}
