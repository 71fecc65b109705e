/*
 * Backs a popup that lists the installed module packages and package groups read from the module
 * catalog, and lets the user enable or disable, delete, import and inspect them or restart the
 * application. Each catalog change takes the same path: a command handler creates a
 * BackgroundWorker and publishes a status dialog keyed by a fresh GUID. DoWork then loads a
 * ModuleCatalog, edits it and saves it. RunWorkerCompleted closes that status dialog with the same
 * GUID and calls LoadInstalledModuleList. That call rebuilds both bound collections from a fresh
 * catalog read, so the lists show what was saved rather than the edited items. Dialogs, messages
 * and restarts go through event aggregator events and services resolved from the Unity container.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Desktop.ModuleManager.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Input;

namespace PriraVik.Desktop.ModuleManager.ViewModels
{
   /// <summary>
   /// Window behaviour comes from PopupViewModelBase; the constructor passes the view, the
   /// container, fixed captions and a floating-maximized start state.
   /// </summary>
   public class PackagesPopupViewModel : PopupViewModelBase, IPackagesPopupViewModel
   {
      private IEventAggregator _EventAggregator;
      private IUnityContainer _Container;
      private ILogger _Logger;
      private IUserSecurityPermissions _SecurityRegistry;

      /// <summary>
      /// Initializes a new instance of the PackagesPopupViewModel class.
      /// </summary>
      public PackagesPopupViewModel(IPackagesPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
         : base(view, container, "Installed Packages", "Module Manager", "AdvancedInstalledPackages", PopupWindowState.FloatingMaximized)
      {
         _EventAggregator = eventaggregator;
         _Container = container;
         _Logger = logger;
         _SecurityRegistry = securityRegistry;
         // Loading starts from the constructor and finishes asynchronously, so the bound
         // collections exist but are empty until the worker completes.
         LoadInstalledModuleList();
      }

      #region Properties

      #region Legacy Command

      /// <summary>
      /// Like every command here, it is created on first read of the property and cached, and its
      /// can-execute predicate always returns true.
      /// </summary>
      RelayCommand _LegacyCommand;
      public ICommand LegacyCommand
      {
         get
         {
            if (_LegacyCommand == null)
            {
               _LegacyCommand = new RelayCommand((param) =>
                  {
                     // No other state changes; the string payload is the only data handed to
                     // subscribers.
                     _EventAggregator.GetEvent<OpenLegacyFeatureManager>().Publish("Legacy");
                  }, param => true);
            }
            return _LegacyCommand;
         }
      }

      #endregion Legacy Command

      #region Installed Packages

      /// <summary>
      /// LoadInstalledPackages replaces this through the setter only when it is null; after that it
      /// clears and refills the same instance, so bindings keep one collection.
      /// </summary>
      private ObservableCollection<InstalledPackageListItem> _InstalledPackages;
      public ObservableCollection<InstalledPackageListItem> InstalledPackages
      {
         get
         {
            return _InstalledPackages;
         }
         set
         {
            _InstalledPackages = value;
            OnPropertyChanged("InstalledPackages");
         }
      }

      /// <summary>
      /// YesNoInstalledPackageCommand saves and restores this around a reload.
      /// </summary>
      private InstalledPackageListItem _SelectedInstalledPackage;
      public InstalledPackageListItem SelectedInstalledPackage
      {
         get
         {
            return _SelectedInstalledPackage;
         }
         set
         {
            _SelectedInstalledPackage = value;
            OnPropertyChanged("SelectedInstalledPackage");
         }
      }

      #region Delete Package

      RelayCommand _DeleteInstalledPackageCommand;
      public ICommand DeleteInstalledPackageCommand
      {
         get
         {
            if (_DeleteInstalledPackageCommand == null)
            {
               _DeleteInstalledPackageCommand = new RelayCommand((param) =>
               {
                  // Parameters of any other type are ignored, so the command does nothing when the
                  // view binds it without an item.
                  if (param is InstalledPackageListItem)
                  {
                     InstalledPackageListItem item = (InstalledPackageListItem)param;

                     DialogBox diagBox = new DialogBox();
                     diagBox.Title = "Do you really want to delete?";
                     diagBox.Message = "Removing a package which is linked to a package group may cause update failures!" + "\n\n" +
                                       "Are you sure you wish to manually remove this package?";
                     // Only Yes and No buttons are offered, and any answer other than Yes leaves
                     // both files and catalog untouched.
                     diagBox.Buttons = new DisplayedMessageButtons() { Yes = true, No = true };

                     IDialogBoxService YesNo = Container.Resolve<IDialogBoxService>();

                     BackgroundWorker bw = new BackgroundWorker();
                     bw.WorkerReportsProgress = true;
                     bw.WorkerSupportsCancellation = false;

                     // DoWork writes the answer into this captured variable, and
                     // RunWorkerCompleted reads it after DoWork has finished.
                     DialogBoxStatus status = DialogBoxStatus.None;
                     bw.DoWork += new DoWorkEventHandler(
                     delegate(object s, DoWorkEventArgs args)
                     {
                        status = YesNo.Show(diagBox);
                        return;
                     });

                     bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                     delegate(object s, RunWorkerCompletedEventArgs args)
                     {
                        if (status == DialogBoxStatus.Yes)
                        {
                           InstalledPackageListItem delItem = (InstalledPackageListItem)param;
                           // The settings file name is built from the package file name without
                           // its extension, e.g. "Reports.zip" becomes SettingsPath +
                           // "Reports__DEV_SchemaUpdate.CFG".
                           string rptSchFile = System.IO.Path.GetFileNameWithoutExtension(delItem.FileName);
                           rptSchFile = Client.Infrastructure.Paths.SettingsPath + rptSchFile + "__DEV_SchemaUpdate.CFG";
                           // The schema file is removed only when no other listed package uses the
                           // same file name; with two entries for "Reports.zip" the count is 2 and
                           // the file is kept.
                           if (InstalledPackages.Count(k => k.FileName == delItem.FileName) < 2)
                           {
                              if (File.Exists(rptSchFile))
                                 File.Delete(rptSchFile);
                           }
                           // The catalog entry is removed after the schema file, by a second
                           // worker with its own status dialog.
                           DeleteInstalledPackage((InstalledPackageListItem)param);
                        }
                        return;
                     });
                     bw.RunWorkerAsync();
                  }
               }, param => true);
            }
            return _DeleteInstalledPackageCommand;
         }
      }

      /// <summary>
      /// Removes one installed package from the catalog, queues its module folders in the
      /// delete-list file, detaches it from package groups and saves; the list is then reloaded
      /// from the saved catalog.
      /// </summary>
      private void DeleteInstalledPackage(InstalledPackageListItem item)
      {
         BackgroundWorker bw = new BackgroundWorker();
         bw.WorkerReportsProgress = true;
         bw.WorkerSupportsCancellation = true;
         // The GUID pairs the StatusDialogOpen published here with the StatusDialogCanceled
         // published on completion.
         string processID = Guid.NewGuid().ToString();
         OpenStatusEvent sent = new OpenStatusEvent { AllowCancel = false, JobGUID = processID, Message = "Deleting Package", Title = "Deleting Package" };
         _EventAggregator.GetEvent<StatusDialogOpen>().Publish(sent);

         bw.DoWork += new DoWorkEventHandler(
            delegate(object s, DoWorkEventArgs args)
            {
               ModuleCatalog MC = new ModuleCatalog();
               MC.Load();
               // Single throws unless exactly one package has this ID; the exception ends DoWork
               // before Save, and the completed handler still closes the status dialog and
               // reloads.
               InstalledPackage toRemove = MC.InstalledPackages.Single(k => k.ID == item.ID);
               MC.InstalledPackages.RemoveAll(k => k.ID == item.ID);
               // toRemove is captured before RemoveAll so its PackageID and folder remain usable
               // after the entry leaves the catalog.
               foreach (Module m in MC.Modules.Where(k => k.PackageID == toRemove.PackageID))
               {
                  // The delete-list file is opened in append mode once per module, so existing
                  // lines are kept and each queued folder adds a line.
                  using (System.IO.StreamWriter writer = new System.IO.StreamWriter(Paths.ModuleDeletePath, true))
                  {
                     // For a settings package the package folder, not the module folder, is
                     // queued, and it is written once for each of the package's modules.
                     if (toRemove.SettingsModule == true)
                     {
                        if (toRemove.Folder != null && toRemove.Folder != "")
                        {
                           string folder = Paths.ModulePath + "\\" + toRemove.Folder;
                           // A missing package folder is skipped with continue, so nothing is
                           // written for that module.
                           if (!Directory.Exists(folder))
                              continue;
                           writer.WriteLine(folder);
                        }
                     }
                     else
                     {
                        // Only folders beneath the module path qualify; with ModulePath
                        // "D:\Modules", "D:\Modules\Reports" passes, while "D:\Modules" itself
                        // fails, so the root is never queued.
                        if (m.Folder.Contains(Paths.ModulePath) && m.Folder != Paths.ModulePath)
                           if (File.Exists(m.Folder + "\\" + m.FileName))
                              writer.WriteLine(m.Folder);
                     }
                  }
               }
               // Modules are removed only after the loop, because the loop enumerates the same
               // list.
               MC.Modules.RemoveAll(k => k.PackageID == toRemove.PackageID);
               // Groups lose this package's ID, and groups left with no IDs are dropped, so a
               // group holding only this package disappears.
               foreach (InstalledModule im in MC.InstalledPackageGroups.Where(k => k.PackageIDs.Contains(toRemove.ID)))
               {
                  im.PackageIDs.Remove(toRemove.ID);
               }
               MC.InstalledPackageGroups.RemoveAll(k => k.PackageIDs.Count == 0);
               MC.Save();
               Thread.Sleep(200);
            });

         bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
            delegate(object s, RunWorkerCompletedEventArgs args)
            {
               // The status dialog closes before the reload opens its own one.
               _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
               LoadInstalledModuleList();
            });
         bw.RunWorkerAsync();
      }

      #endregion Delete Package

      #endregion Installed Packages

      #region Yes No Changed Command

      RelayCommand _YesNoInstalledPackageCommand;
      public ICommand YesNoInstalledPackageCommand
      {
         get
         {
            if (_YesNoInstalledPackageCommand == null)
            {
               // The item is flipped on the calling thread before the worker starts, and DoWork
               // reads the new value as the state to save.
               _YesNoInstalledPackageCommand = new RelayCommand((param) =>
               {
                  if (param is InstalledPackageListItem)
                  {
                     InstalledPackageListItem item = (InstalledPackageListItem)param;

                     item.EnabledVersion = !item.EnabledVersion;

                     BackgroundWorker bw = new BackgroundWorker();
                     bw.WorkerReportsProgress = true;
                     bw.WorkerSupportsCancellation = false;
                     bw.DoWork += new DoWorkEventHandler(
                        delegate(object s, DoWorkEventArgs args)
                        {
                           ModuleCatalog MC = new ModuleCatalog();
                           MC.Load();
                           // Each module carrying this PackageID is handled in turn.
                           foreach (Module SelectedModule in MC.Modules.Where(k => k.PackageID == item.PackageID))
                           {
                              // Any module with the same file and assembly name is disabled, so
                              // enabling one package version turns off matching modules from other
                              // packages before this package's modules are set.
                              foreach (Module opt in MC.Modules.Where(k => k.FileName == SelectedModule.FileName && k.AssemblyName == SelectedModule.AssemblyName))
                              {
                                 opt.Enabled = false;
                              }
                           }

                           // These are the same module objects as above, so the value set
                           // here overrides the false written in the loop.
                           foreach (Module nei in MC.Modules.Where(k => k.PackageID == item.PackageID))
                              nei.Enabled = item.EnabledVersion;
                           MC.Save();
                        });

                     bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                     delegate(object s, RunWorkerCompletedEventArgs args)
                     {
                        // Selection is cleared before the reload and the earlier item reference is
                        // assigned back afterwards.
                        InstalledPackageListItem holder = SelectedInstalledPackage;
                        SelectedInstalledPackage = null;
                        LoadInstalledModuleList();
                        SelectedInstalledPackage = holder;
                     });
                     bw.RunWorkerAsync();
                  }
               }, param => true);
            }
            return _YesNoInstalledPackageCommand;
         }
      }

      #endregion Yes No Changed Command

      /// <summary>
      /// Rebuilds InstalledPackages and InstalledPackageGroups from a fresh catalog read;
      /// collections are cleared at once, filled on completion and sorted by name.
      /// </summary>
      private void LoadInstalledModuleList()
      {
         BackgroundWorker bw = new BackgroundWorker();
         bw.WorkerReportsProgress = true;
         bw.WorkerSupportsCancellation = true;
         string processID = Guid.NewGuid().ToString();
         OpenStatusEvent sent = new OpenStatusEvent { AllowCancel = false, JobGUID = processID, Message = "Loading Module Catalog", Title = "Loading Catalog" };
         _EventAggregator.GetEvent<StatusDialogOpen>().Publish(sent);

         // The group collection is created through its backing field, so no property change is
         // raised, while the package collection goes through its setter and raises one.
         if (InstalledPackageGroups == null)
            _InstalledPackageGroups = new ObservableCollection<InstalledPackageGroupListItem>();
         InstalledPackageGroups.Clear();

         if (InstalledPackages == null)
            InstalledPackages = new ObservableCollection<InstalledPackageListItem>();
         InstalledPackages.Clear();

         // These lists are filled inside DoWork and copied into the observable collections only in
         // RunWorkerCompleted.
         List<InstalledPackageGroupListItem> newItems = new List<InstalledPackageGroupListItem>();
         List<InstalledPackageListItem> newPackages = new List<InstalledPackageListItem>();
         bw.DoWork += new DoWorkEventHandler(
            delegate(object s, DoWorkEventArgs args)
            {
               ModuleCatalog MC = new ModuleCatalog();
               MC.Load();

               foreach (InstalledPackage pkg in MC.InstalledPackages)
               {
                  // EnabledVersion starts false and stays false unless a matching module is found
                  // below.
                  InstalledPackageListItem item = new InstalledPackageListItem
                  {
                     EnabledVersion = false,
                     ID = pkg.ID,
                     InstallationGroupID = pkg.InstallationPackageGroupID,
                     Name = pkg.Name,
                     Version = pkg.Version.ToString(),
                     InstallDate = pkg.InstallDate,
                     PublishDate = pkg.PublishDate,
                     PackageID = pkg.PackageID,
                     FileName = pkg.FileName,
                     Folder = pkg.Folder,
                  };

                  try
                  {
                     // First throws when no module has this PackageID; the empty catch then leaves
                     // EnabledVersion false and the package is still listed.
                     Module m = MC.Modules.First(k => k.PackageID == pkg.PackageID);
                     item.EnabledVersion = m.Enabled;
                  }
                  catch (Exception exception)
                  {
                  }

                  newPackages.Add(item);
               }

               foreach (InstalledModule im in MC.InstalledPackageGroups)
               {
                  InstalledPackageGroupListItem item = new InstalledPackageGroupListItem
                  {
                     AutoUpdate = im.AutoUpdate,
                     EnabledVersion = false,
                     ID = im.ID,
                     ModuleID = im.ModuleID,
                     Name = im.ModuleName,
                     Version = im.Version.ToString(),
                     InstallDate = im.InstallDate,
                     PublishDate = im.PublishDate,
                  };

                  // The group's flag ends up as the Enabled value of the last module visited; with
                  // packages A (enabled) then B (disabled), the group shows false.
                  foreach (string pkg in im.PackageIDs)
                  {
                     foreach (InstalledPackage ipkg in MC.InstalledPackages.Where(k => k.ID == pkg))
                     {
                        string id = ipkg.PackageID;
                        foreach (Module m in MC.Modules.Where(k => k.PackageID == id))
                        {
                           item.EnabledVersion = m.Enabled;
                        }
                     }
                  }

                  newItems.Add(item);
               }
            });

         bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
         delegate(object s, RunWorkerCompletedEventArgs args)
         {
            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });

            // Both lists are added in ascending Name order, groups first.
            foreach (InstalledPackageGroupListItem tmp in newItems.OrderBy(k=>k.Name))
               InstalledPackageGroups.Add(tmp);

            foreach (InstalledPackageListItem tmp in newPackages.OrderBy(k => k.Name))
               InstalledPackages.Add(tmp);
         });

         bw.RunWorkerAsync();
      }

      #region Installed Package Groups

      private ObservableCollection<InstalledPackageGroupListItem> _InstalledPackageGroups;
      public ObservableCollection<InstalledPackageGroupListItem> InstalledPackageGroups
      {
         get
         {
            return _InstalledPackageGroups;
         }
         set
         {
            _InstalledPackageGroups = value;
            OnPropertyChanged("InstalledPackageGroups");
         }
      }

      #endregion Installed Package Groups

      #endregion Properties

      #region Buttons

      #region ImportPackageCommand

      RelayCommand _ImportPackageCommand;
      public ICommand ImportPackageCommand
      {
         get
         {
            if (_ImportPackageCommand == null)
            {
               _ImportPackageCommand = new RelayCommand((param) =>
               {
                  // Several files may be chosen, and browsing starts in the module path.
                  OpenFile of = new OpenFile()
                  {
                     Title = "Select Package(s)",
                     Filter = "Zip Packages (*.zip)|*.zip" + "|" +
                              "All Files (*.*)|*.*",
                     MultiSelect = true,
                     StartingPath = Paths.ModulePath,
                  };

                  IOpenFileDialogService dlg = _Container.Resolve<IOpenFileDialogService>();
                  dlg.OpenFileDialog(ref of);

                  // Each install result is appended here by DoWork and shown by the completed
                  // handler.
                  string message = "";
                  if (of.FileSelected)
                  {
                     BackgroundWorker bw = new BackgroundWorker();
                     bw.WorkerReportsProgress = true;
                     bw.WorkerSupportsCancellation = true;
                     string processID = Guid.NewGuid().ToString();
                     OpenStatusEvent sent = new OpenStatusEvent { AllowCancel = false, JobGUID = processID, Message = "Importing Modules", Title = "Importing Modules" };
                     _EventAggregator.GetEvent<StatusDialogOpen>().Publish(sent);
                     bw.DoWork += new DoWorkEventHandler(
                        delegate(object s, DoWorkEventArgs args)
                        {
                           try
                           {
                              // The loop sits inside the try, so an exception on one file skips
                              // every file after it.
                              foreach (var item in of.SelectedFileName)
                              {
                                 // Each file gets a timestamped name and two new GUIDs with an
                                 // "_Imported" suffix as its ID and package ID.
                                 string name = "Imported Module " + System.DateTime.Now.ToString("MM.dd.yyyy hh:mm:ss");
                                 string id = System.Guid.NewGuid().ToString() + "_Imported";
                                 string pkgID = System.Guid.NewGuid().ToString() + "_Imported";
                                 var ipi = Models.InstallModule2.InstallPackage(item, name, id, pkgID, null, false);
                                 message += ipi.Message + "\n";
                              }
                           }
                           catch (Exception ex)
                           {
                              // On failure the status dialog closes here, and the completed
                              // handler publishes the same cancel again.
                              _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });

                              string errMsg = "Error decompressing module for import into the client." + "\n" + ex.Message;
                              // A message containing "is denied" switches to the longer text about
                              // an existing module folder; the original exception message is
                              // appended in both cases.
                              if (ex.Message.Contains("is denied"))
                              {
                                 errMsg = "Error decompressing module for import into the client, the module directory already contains a folder with the specified module name.  To resolve this, uncheck the module from loading and restart the application prior to importing the module.  You may also want to verify that the module being imported is a different version than the module which has already been installed." + "\n" + ex.Message.ToString();
                              }

                              Message msg = new Message
                              {
                                 Title = "Module Package Error",
                                 MessageContents = errMsg,
                              };
                              _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);

                           }
                        });

                     bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        delegate(object s, RunWorkerCompletedEventArgs args)
                        {
                           // The reload runs even after a failed import, so anything installed
                           // before the failure is listed.
                           LoadInstalledModuleList();
                           _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                           // Whitespace-only results, such as lines made only of empty messages,
                           // show no dialog.
                           if (message.Trim() != "")
                           {
                              Message msg = new Message
                              {
                                 Title = "Module Installation",
                                 MessageContents = message,
                              };
                              _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                           }
                        });

                     bw.RunWorkerAsync();
                  }

               }, param => true);
            }
            return _ImportPackageCommand;
         }
      }

      #endregion ImportPackageCommand

      #region ImportDebugModuleCommand

      RelayCommand _ImportDebugModuleCommand;
      public ICommand ImportDebugModuleCommand
      {
         get
         {
            if (_ImportDebugModuleCommand == null)
            {
               _ImportDebugModuleCommand = new RelayCommand((param) =>
               {
                  OpenFolder ofd = new OpenFolder();

                  ofd.Title = "Select Module Path";
                  ofd.CreateFolderAllowed = true;
                  ofd.SelectedFolder = "C:\\ELBETIA MODULES\\";
                  // Browsing is rooted at My Computer with the preset folder selected first, and
                  // new folders may be created.
                  ofd.RootFolder = Environment.SpecialFolder.MyComputer;

                  IOpenFolderDialogService dlg = _Container.Resolve<IOpenFolderDialogService>();
                  dlg.GetSelectedFolder(ref ofd);

                  if (ofd.FolderSelected == true)
                  {
                     BackgroundWorker bw = new BackgroundWorker();
                     bw.WorkerReportsProgress = true;
                     bw.WorkerSupportsCancellation = true;
                     string processID = Guid.NewGuid().ToString();
                     OpenStatusEvent sent = new OpenStatusEvent { AllowCancel = false, JobGUID = processID, Message = "Installing Modules", Title = "Installing Modules" };
                     _EventAggregator.GetEvent<StatusDialogOpen>().Publish(sent);

                     bw.DoWork += new DoWorkEventHandler(
                        delegate(object s, DoWorkEventArgs args)
                        {
                           // The chosen folder and each immediate subfolder are added; deeper
                           // subfolders are not walked.
                           InstallModule2.AddFile(ofd.SelectedFolder, true);
                           foreach (string folder in Directory.GetDirectories(ofd.SelectedFolder))
                           {
                              InstallModule2.AddFile(folder, true);
                              // A 100 ms pause follows each subfolder added.
                              Thread.Sleep(100);
                           }
                        });

                     bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        delegate(object s, RunWorkerCompletedEventArgs args)
                        {
                           _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                           LoadInstalledModuleList();
                        });

                     bw.RunWorkerAsync();
                  }
               }, param => true);
            }
            return _ImportDebugModuleCommand;
         }
      }

      #endregion ImportDebugModuleCommand

      #region InstallLog

      RelayCommand _InstallLogCommand;
      public ICommand InstallLogCommand
      {
         get
         {
            if (_InstallLogCommand == null)
            {
               _InstallLogCommand = new RelayCommand((param) =>
               {
                  // An existing log is read whole and published for display; otherwise an error
                  // message is published instead.
                  if (File.Exists(Paths.ModuleInstallLog))
                  {
                     string log = File.ReadAllText(Paths.ModuleInstallLog);
                     ViewTextItem viewText = new ViewTextItem
                     {
                        Text = log,
                        TitleName = "Install Log",
                     };
                     _EventAggregator.GetEvent<DisplayTextString>().Publish(viewText);
                  }
                  else
                  {
                     Message msg = new Message
                     {
                        Title = "Log Error",
                        MessageContents = "Install log is missing.",
                     };
                     _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                  }


               }, param => true);
            }
            return _InstallLogCommand;
         }
      }

      #endregion InstallLog

      RelayCommand _ResartCommand;
      public ICommand ResartCommand
      {
         get
         {
            if (_ResartCommand == null)
            {
               _ResartCommand = new RelayCommand((param) =>
               {
                  // The string payload is the reason handed to the restart subscriber.
                  _EventAggregator.GetEvent<ExitRestartApplication>().Publish("Module Catalog Change Requested Reload");
               }, param => true);
            }
            return _ResartCommand;
         }
      }


      #endregion Buttons
   }
}
