/*
 * Runs a popup view model that lists modules still lacking a stored product code next to the codes
 * already stored, and lets the user enter, paste, validate, save, delete or override those codes.
 * The constructor starts two background loads: LoadUnregisteredProductCodes rebuilds
 * ProductCodesNeeded from every registered IProductCodeSolutionType that has no stored code, and
 * LoadProductCodes fills InstalledProductCodes. Commands copy the shared AccountNumber and
 * EmployeeID into each row, then CheckAndSaveProductCodes validates rows through
 * IProductCodeService, inserts them through IProductCodeProvider and reloads both lists. Progress
 * and errors travel as IEventAggregator events, with each status dialog opened and closed under
 * one GUID. When the reload leaves no row needed, the code writes a flag, closes the popup and
 * publishes NewInstallEvent.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.NewInstallWizard.Models;
using PriraVik.Desktop.NewInstallWizard.Views;

using Microsoft.Practices.Prism.Events;
using Unity;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Media;
using System.Text;
using System.Threading;
using System.Windows;

namespace PriraVik.Desktop.NewInstallWizard.ViewModels
{
    /// <summary>
    /// Services are resolved from _Container at the moment of use rather than injected, so each
    /// operation picks up whatever registration exists when it runs.
    /// </summary>
    public class ProductCodePopupViewModel : PopupViewModelBase, IProductCodePopupViewModel
    {
        private readonly IEventAggregator _EventAggregator;
        private readonly IUnityContainer _Container;
        private readonly ILogger _Logger;
        private readonly IUserSecurityPermissions _SecurityRegistry =null;


        /// <summary>
        /// The base popup starts in the Closed state. The collection is created before the loads
        /// start because the load completions clear and refill that same instance.
        /// </summary>
        public ProductCodePopupViewModel(IProductCodePopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Module Product Codes", "SHELL", "ProductCodeManager", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Starting from empty strings means Update and Activate copy "" rather than null into
            // each row when the user has typed nothing.
            AccountNumber = "";
            EmployeeID = "";

            // Assigning through the setter attaches the CollectionChanged handler, so
            // ProductCodesMissing tracks the row count from here on.
            ProductCodesNeeded = new ObservableCollection<ProductCodeNeededModel>();
            // Runs synchronously, so MIBEVIOInstalled is already set before the constructor
            // returns.
            CheckMIBEVIOInstalled();
            LoadUnregisteredProductCodes();

            this.PropertyChanged += ProductCodePopupViewModel_PropertyChanged;

            // Announces with the key "ProductCodes" that the quick-links area should close while
            // this popup is in use.
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("ProductCodes");
            LoadProductCodes();
        }

        /// <summary>
        /// Raises no change notification, so a binding reads only the value set during
        /// construction.
        /// </summary>
        public bool MIBEVIOInstalled { get; set; }

        /// <summary>
        /// Becomes true only when MIBEVIOHelper.MetersPath is non-empty and a file exists at that
        /// path. An empty path, a missing file or any exception while reading the path or checking
        /// the file leaves it false.
        /// </summary>
        public void CheckMIBEVIOInstalled()
        {
            try
            {
                string path = MIBEVIOHelper.MetersPath;

                if (string.IsNullOrEmpty(path))
                {
                    MIBEVIOInstalled = false;
                    return;
                }
                if (System.IO.File.Exists(path))
                {
                    MIBEVIOInstalled = true;
                    return;
                }
                else
                {
                    MIBEVIOInstalled = false;
                    return;
                }
            }
            catch (Exception)
            {
                MIBEVIOInstalled = false;
            }
        }


        /// <summary>
        /// Each time WindowState changes to Open, FocusStart drops to false and is raised back to
        /// true when the worker completes, so anything bound to it sees a fresh false-to-true
        /// change even if it was already true.
        /// </summary>
        private void ProductCodePopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Open)
            {
                FocusStart = false;
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;
                bw.DoWork += delegate(object s, DoWorkEventArgs args)
                {
                    // The sleep is the worker's only job. It puts roughly 100 ms between the two
                    // FocusStart changes without blocking the UI thread.
                    Thread.Sleep(100);
                };

                bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    FocusStart = true;
                };
                bw.RunWorkerAsync();
            }
        }
                


        #region Properties

        /// <summary>
        /// Set true by the collection handler whenever rows exist, and by the unregistered load
        /// each time it adds a row.
        /// </summary>
        private bool _ProductCodesMissing;

        public bool ProductCodesMissing
        {
            get { return _ProductCodesMissing; }
            set
            {
                _ProductCodesMissing = value;
                OnPropertyChanged("ProductCodesMissing");
            }
        }

        /// <summary>
        /// Becomes true only after the one-time override password dialog reports success.
        /// </summary>
        private bool _Override = false;

        #endregion

        #region Commands

        private RelayCommand _PriraVikOneTimeOverrideCommand;

        /// <summary>
        /// Resolves ICICPasswordBoxService and shows it from the worker. If Show returns true, the
        /// completion marks the override, publishes EnableViewsEvent with "CICProductCodeOverride"
        /// and closes the popup without saving any code. A false result changes nothing.
        /// </summary>
        public System.Windows.Input.ICommand PriraVikOneTimeOverrideCommand
        {
            get
            {
                if (_PriraVikOneTimeOverrideCommand == null)
                {
                    // Built on first access and cached for the life of the view model, like every
                    // command here. Its CanExecute always returns true.
                    _PriraVikOneTimeOverrideCommand = new RelayCommand(param =>
                    {
                        bool status = false;
                        BackgroundWorker bw = new BackgroundWorker();
                        bw.WorkerReportsProgress = true;
                        bw.WorkerSupportsCancellation = false;
                        bw.DoWork += delegate(object s, DoWorkEventArgs args)
                        {
                            var cicPasswordService = _Container.Resolve<ICICPasswordBoxService>();
                            status = cicPasswordService.Show();
                        };

                        bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                        {
                            if (status)
                            {
                                _Override = true;
                                _EventAggregator.GetEvent<EnableViewsEvent>().Publish("CICProductCodeOverride");
                                WindowState = PopupWindowState.Closed;
                            }
                        };
                        bw.RunWorkerAsync();
                    }, param => true);
                }
                return _PriraVikOneTimeOverrideCommand;
            }
        }

        private RelayCommand _UpdateCommand;

        /// <summary>
        /// Only pushes the shared AccountNumber and EmployeeID into every row. Nothing is validated
        /// or saved.
        /// </summary>
        public System.Windows.Input.ICommand UpdateCommand
        {
            get
            {
                if (_UpdateCommand == null)
                {
                    _UpdateCommand = new RelayCommand(param =>
                    {
                        foreach (var productCode in ProductCodesNeeded)
                        {
                            productCode.AccountNumber = AccountNumber;
                            productCode.EmployeeID = EmployeeID;
                        }
                    }, param => true);
                }
                return _UpdateCommand;
            }
        }

        private RelayCommand _PasteCommand;

        /// <summary>
        /// Acts only when the parameter is a ProductCodeNeededModel row, replacing that row's
        /// ProductCode with the clipboard text. Any other parameter is ignored.
        /// </summary>
        public System.Windows.Input.ICommand PasteCommand
        {
            get
            {
                if (_PasteCommand == null)
                {
                    _PasteCommand = new RelayCommand(param =>
                        {
                            if (param is ProductCodeNeededModel)
                            {
                                try
                                {
                                    // A clipboard failure is swallowed, so the row keeps its
                                    // previous code and the user sees no message.
                                    string clip = Clipboard.GetText();
                                    ((ProductCodeNeededModel)param).ProductCode = clip;
                                }
                                catch (Exception) { }
                            }

                        }, param => true);
                }
                return _PasteCommand;
            }
        }

        private RelayCommand _ActivateCommand;

        /// <summary>
        /// Copies the shared values into every row first, because validation checks each row's own
        /// account and employee fields, not the shared ones.
        /// </summary>
        public System.Windows.Input.ICommand ActivateCommand
        {
            get
            {
                if (_ActivateCommand == null)
                {
                    _ActivateCommand = new RelayCommand(param =>
                    {
                        foreach (var productCode in ProductCodesNeeded)
                        {
                            productCode.AccountNumber = AccountNumber;
                            productCode.EmployeeID = EmployeeID;
                        }

                        CheckAndSaveProductCodes();
                    }, param => true);
                }
                return _ActivateCommand;
            }
        }

        /// <summary>
        /// Validates and saves every row whose code is long enough, reports rows that fail
        /// validation, then reloads both lists. An empty or null collection returns before any
        /// status dialog opens. OverRide blanks each saved row on the UI thread.
        /// </summary>
        private void CheckAndSaveProductCodes(bool OverRide = false, bool close = false)
        {
            if (ProductCodesNeeded == null || ProductCodesNeeded.Count < 1)
            {
                return;
            }

            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            // The GUID ties together the status dialog opened here, each progress update and the
            // close published in the completion.
            string processID = Guid.NewGuid().ToString();

            //Open status dialog
            OpenStatusEvent statusevent = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Activating Features",
                Title = "Activating Features"
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusevent);

            var productCodeService = _Container.Resolve<IProductCodeService>();

            // Without the service nothing is validated or saved. Only the error message is shown.
            if (productCodeService == null)
            {
                var msg = new PriraVik.Client.Infrastructure.Message()
                {
                    Title = "Error",
                    MessageContents = "Product Code Service could not be resolved"
                };

                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                return;
            }

            var productCodeProvider = _Container.Resolve<IProductCodeProvider>();

            // Without the provider nothing can be stored, so the method stops after showing the
            // message.
            if (productCodeProvider == null)
            {
                var msg = new PriraVik.Client.Infrastructure.Message()
                {
                    Title = "Error",
                    MessageContents = "Product code database provider could not be resolved."
                };

                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                return;
            }

            // sbError collects the name of each module that fails validation, each followed by ",
            // ". One msgevent instance is reused for every progress update under the same JobGUID.
            StringBuilder sbError = new StringBuilder();
            StatusUpdateMessage msgevent = new StatusUpdateMessage();
            msgevent.JobGUID = processID;
            List<ProductCodeNeededModel> toRemove = new List<ProductCodeNeededModel>();
            bw.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                foreach (var product in ProductCodesNeeded)
                {
                    // Rows with a null code, or one whose trimmed length is 7 characters or fewer,
                    // are skipped silently. They are neither saved nor reported. For example,
                    // "ABC1234" (7) is skipped and "ABC12345" (8) goes on to validation. The
                    // untrimmed text is what gets stored.
                    if (product.ProductCode != null && product.ProductCode.Trim().Length > 7)
                    {
                        ProductCodes tmp = new BusinessObjects.ProductCodes();
                        tmp.AccountNumber = product.AccountNumber;
                        tmp.EmployeeID = product.EmployeeID;
                        tmp.ProductCode = product.ProductCode;
                        tmp.SolutionID = product.ModuleID;
                        tmp.ModuleName = product.ModuleName;
                        // An empty module name becomes "Unknown " followed by the code, so a
                        // failure still names something in the error list.
                        if (tmp.ModuleName == "")
                        {
                            tmp.ModuleName = "Unknown " + tmp.ProductCode;
                        }

                        // Only a code the service accepts is inserted. Each insert is preceded by
                        // a status update naming the module.
                        if (productCodeService.ValidateProductCode(tmp))
                        {
                            msgevent.Message = "Saving product code: " + product.ModuleName;
                            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msgevent);
                            productCodeProvider.Insert(tmp);
                            toRemove.Add(product);
                            if (OverRide)
                            {
                                // In override mode the row fields are cleared through the
                                // dispatcher, since the rows are bound to the view on the UI
                                // thread.
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    product.AccountNumber = "";
                                    product.EmployeeID = "";
                                    product.ProductCode = "";
                                }));
                            }
                        }
                        else
                        {
                            // A rejected row does not stop the loop. The remaining rows are still
                            // checked and saved.
                            sbError.Append(tmp.ModuleName).Append(", ");
                        }
                    }
                }
                // Queues a reload of both lists on the UI thread. The unregistered load rebuilds
                // ProductCodesNeeded from the database, so modules saved above drop out of it.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    LoadUnregisteredProductCodes();
                    LoadProductCodes();
                }));
            };

            // Closes the status dialog first, then checks in order: an exception reloads both
            // lists and stops, validation failures show a message and stop, and otherwise an empty
            // needed list finishes the wizard step.
            bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {
                //Close status dialog
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                if (args.Error != null)
                {
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new PriraVik.Client.Infrastructure.Message()
                    {
                        Title = "Activation Error",
                        MessageContents = "Error activating features\n" + args.Error.Message
                    });
                    LoadUnregisteredProductCodes();
                    LoadProductCodes();
                    return;
                }
                if (sbError.Length > 0)
                {
                    string msg = "The following features could not activate:\n\n" + sbError.ToString();
                    // Drops the trailing ", " left by the last append. For example,
                    // "...activate:\n\nA, B, " becomes "...activate:\n\nA, B" before the blank
                    // line and the guidance text are added.
                    msg = msg.Substring(0, msg.Length - 2).Trim() + "\n\n";
                    msg += "Please verify that the product code is entered correctly\nand that the Employee ID and Account Number match the \nentered product code.";
                    var errormsg = new PriraVik.Client.Infrastructure.Message()
                    {
                        Title = "Activation Error",
                        MessageContents = msg
                    };

                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errormsg);
                    return;
                }

                // Repeats the finishing steps from the end of LoadUnregisteredProductCodes: write
                // the flag if needed, close the popup, publish NewInstallEvent.
                if (ProductCodesNeeded.Count == 0)
                {
                    // The flag file is written only when absent, so finishing more than once does
                    // not rewrite it.
                    if (!Constants.FlagExists("Product_Codes_20150819"))
                    {
                        Constants.WriteUpdateFile("Product_Codes_20150819");
                    }

                    WindowState = PopupWindowState.Closed;
                    _EventAggregator.GetEvent<NewInstallEvent>().Publish("Product Codes Found");
                }
            };

            bw.RunWorkerAsync();
        }

        private RelayCommand _ClearCommand;

        /// <summary>
        /// Resets the shared fields and every row's account, employee and code. The false-then-true
        /// FocusStart pair lets bound focus logic react again after the reset.
        /// </summary>
        public System.Windows.Input.ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        FocusStart = false;
                        AccountNumber = "";
                        EmployeeID = "";
                        foreach (var productCode in ProductCodesNeeded)
                        {
                            productCode.AccountNumber = "";
                            productCode.EmployeeID = "";
                            productCode.ProductCode = "";
                        }
                        FocusStart = true;
                    }, param => true);
                }
                return _ClearCommand;
            }
        }

        private ObservableCollection<ProductCodeNeededModel> _ProductCodesNeeded;

        /// <summary>
        /// Detaching the handler from the old collection before swapping means only the current
        /// collection drives ProductCodesMissing, and the old one keeps no subscription back to
        /// this view model.
        /// </summary>
        public ObservableCollection<ProductCodeNeededModel> ProductCodesNeeded
        {
            get { return _ProductCodesNeeded; }
            set
            {
                if (_ProductCodesNeeded != null)
                {
                    _ProductCodesNeeded.CollectionChanged -= _ProductCodesNeeded_CollectionChanged;
                }
                _ProductCodesNeeded = value;
                OnPropertyChanged("ProductCodesNeeded");
                if (_ProductCodesNeeded != null)
                {
                    _ProductCodesNeeded.CollectionChanged += _ProductCodesNeeded_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Recomputes ProductCodesMissing from the count on each change. The Clear at the start of
        /// a reload sets it false, and the first Add sets it true again.
        /// </summary>
        private void _ProductCodesNeeded_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (_ProductCodesNeeded != null && _ProductCodesNeeded.Count > 0)
            {
                ProductCodesMissing = true;
            }
            else
            {
                ProductCodesMissing = false;
            }
        }

        private ObservableCollection<ProductCodes> _InstalledProductCodes;

        /// <summary>
        /// Filled by LoadProductCodes in ModuleName order. DeleteCommand removes from it directly.
        /// </summary>
        public ObservableCollection<ProductCodes> InstalledProductCodes
        {
            get { return _InstalledProductCodes; }
            set
            {
                _InstalledProductCodes = value;
                OnPropertyChanged("InstalledProductCodes");
            }
        }

        private RelayCommand _DeleteCommand;

        /// <summary>
        /// Deletes the stored code passed as the parameter. Any other parameter type does nothing.
        /// The provider is resolved and called on the worker, so a failure arrives as args.Error in
        /// the completion.
        /// </summary>
        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(param =>
                    {
                        if (param is ProductCodes)
                        {
                            ProductCodes tmp = (ProductCodes)param;
                            try
                            {
                                BackgroundWorker bw = new BackgroundWorker();
                                bw.WorkerReportsProgress = true;
                                bw.WorkerSupportsCancellation = true;

                                string processID = Guid.NewGuid().ToString();
                                //Open status dialog
                                OpenStatusEvent evt = new OpenStatusEvent()
                                {
                                    AllowCancel = false,
                                    JobGUID = processID,
                                    Message = "Deleting Product Code",
                                    Title = "Deleting"
                                };
                                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(evt);

                                bool remove = false;
                                bw.DoWork += delegate(object s, DoWorkEventArgs args)
                                {
                                    var productCodeProvider = _Container.Resolve<IProductCodeProvider>();

                                    if (productCodeProvider == null)
                                    {
                                        // Throwing here hands the failure to RunWorkerCompleted,
                                        // which shows the Delete Error message.
                                        throw new Exception("Product Code database provider could not be resolved.");
                                    }

                                    // A code with no DatabaseID is not deleted and stays in the
                                    // installed list. The completion still adds a needed row for
                                    // its module.
                                    if (tmp.DatabaseID.HasValue)
                                    {
                                        productCodeProvider.Delete(tmp.DatabaseID.Value);
                                        remove = true;
                                    }
                                };

                                bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                                {
                                    //Close status dialog
                                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                                    if (args.Error != null)
                                    {
                                        var deleteErrorMsg = new PriraVik.Client.Infrastructure.Message();
                                        deleteErrorMsg.Title = "Delete Error";
                                        deleteErrorMsg.MessageContents = "Error deleting product code\n" + args.Error.Message;
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(deleteErrorMsg);
                                        return;
                                    }

                                    // Removal touches only the in-memory list. Nothing is reloaded
                                    // after a delete.
                                    if (remove)
                                    {
                                        _InstalledProductCodes.Remove(tmp);
                                    }
                                    // The module is offered again for entry, with empty account,
                                    // employee and code fields.
                                    ProductCodesNeeded.Add(new ProductCodeNeededModel { ModuleID = tmp.SolutionID, ModuleName = tmp.ModuleName });
                                };

                                bw.RunWorkerAsync();

                            }
                            catch (Exception ex)
                            {
                                var errorMsg = new PriraVik.Client.Infrastructure.Message();
                                errorMsg.Title = "Delete Error";
                                errorMsg.MessageContents = "Error deleting product code\n" + ex.Message.ToString();
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMsg);
                            }
                        }
                    }, param => true);
                }
                return _DeleteCommand;
            }
        }

        /// <summary>
        /// Clears the installed list immediately and refills it when the worker completes. If the
        /// provider cannot be resolved, or Get throws, productCodes stays the empty list and the
        /// view shows no installed codes.
        /// </summary>
        private void LoadProductCodes()
        {
            if (_InstalledProductCodes == null)
            {
                // The first creation goes through the setter so the view is notified. Later calls
                // reuse the same instance and only clear it.
                InstalledProductCodes = new ObservableCollection<ProductCodes>();
            }

            InstalledProductCodes.Clear();

            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;

            List<ProductCodes> productCodes = new List<ProductCodes>();

            bw.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                var productCodeProvider = _Container.Resolve<IProductCodeProvider>();

                if (productCodeProvider != null)
                {
                    productCodes = productCodeProvider.Get();
                }
            };

            bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {
                // Sorts by ModuleName before adding, so the view shows modules alphabetically.
                foreach (var item in productCodes.OrderBy(k => k.ModuleName))
                {
                    InstalledProductCodes.Add(item);
                }

            };

            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Loads every stored code, then adds one row for each registered solution type whose
        /// ModuleUniqueID matches no stored SolutionID. For example, with modules A, B and C
        /// registered and codes stored only for B, rows appear for A and C. Exceptions during setup
        /// are swallowed.
        /// </summary>
        private void LoadUnregisteredProductCodes()
        {
            try
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;
                string processID = Guid.NewGuid().ToString();
                //Open status dialog
                OpenStatusEvent evt = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Loading product code database",
                    Title = "Loading Database"
                };
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(evt);

                List<ProductCodes> productCodes = new List<ProductCodes>();

                bw.DoWork += delegate(object s, DoWorkEventArgs args)
                {
                    var productCodeProvider = _Container.Resolve<IProductCodeProvider>();

                    if (productCodeProvider != null)
                    {
                        productCodes = productCodeProvider.Get();
                    }
                };

                bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    //Close status dialog
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                    if (args.Error != null)
                    {
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new PriraVik.Client.Infrastructure.Message()
                        {
                            Title = "Error",
                            MessageContents = "Error loading product codes\n" + args.Error.Message
                        });
                        return;
                    }

                    var productcodesolution = _Container.ResolveAll<IProductCodeSolutionType>();

                    if (ProductCodesNeeded == null)
                    {
                        ProductCodesNeeded = new ObservableCollection<ProductCodeNeededModel>();
                    }

                    // Clearing and refilling the same instance keeps the view's binding and the
                    // CollectionChanged subscription in place.
                    ProductCodesNeeded.Clear();

                    foreach (var module in productcodesolution)
                    {
                        if (productCodes.Count(k => k.SolutionID == module.ModuleUniqueID) < 1)
                        {
                            ProductCodeNeededModel tmp = new ProductCodeNeededModel { ModuleID = module.ModuleUniqueID, ModuleName = module.ModuleName, AccountNumber = "", EmployeeID = "", ProductCode = "" };
                            // Each row's property changes are relayed through
                            // model_PropertyChanged, so listeners on this view model hear edits
                            // made inside rows.
                            tmp.PropertyChanged += model_PropertyChanged;
                            ProductCodesNeeded.Add(tmp);
                            ProductCodesMissing = true;
                        }
                    }

                    // Selects the add tab when any module still needs a code and the installed tab
                    // otherwise. The two flags are always set as opposite values.
                    if (ProductCodesNeeded.Count > 0)
                    {
                        InstalledSelected = false;
                        AddSelected = true;
                    }
                    else
                    {
                        InstalledSelected = true;
                        AddSelected = false;
                    }

                    // No missing codes means the step is done: the flag file is written if absent,
                    // the popup closes and NewInstallEvent announces "Product Codes Found".
                    if (ProductCodesNeeded.Count == 0)
                    {
                        if (!Constants.FlagExists("Product_Codes_20150819"))
                        {
                            Constants.WriteUpdateFile("Product_Codes_20150819");
                        }

                        WindowState = PopupWindowState.Closed;
                        _EventAggregator.GetEvent<NewInstallEvent>().Publish("Product Codes Found");
                    }
                };

                bw.RunWorkerAsync();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Re-raises a row's change under the same property name on this view model, so a row's
        /// "ProductCode" change is heard here as "ProductCode".
        /// </summary>
        private void model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        private bool _InstalledSelected;

        /// <summary>
        /// Set only by the unregistered load, always opposite to AddSelected.
        /// </summary>
        public bool InstalledSelected
        {
            get { return _InstalledSelected; }
            set
            {
                _InstalledSelected = value;
                OnPropertyChanged("InstalledSelected");
            }
        }

        private bool _AddSelected;

        public bool AddSelected
        {
            get { return _AddSelected; }
            set
            {
                _AddSelected = value;
                OnPropertyChanged("AddSelected");
            }
        }

        private RelayCommand _OverRideAllCommand;

        /// <summary>
        /// Resolves IOverrideCodeBox and verifies the override code on a worker. On success the
        /// completion fills the shared fields and every row with fixed values, generates a code for
        /// each row from that row's employee ID, account number and module ID, and saves through
        /// CheckAndSaveProductCodes in override mode, which blanks each saved row.
        /// </summary>
        public System.Windows.Input.ICommand OverRideAllCommand
        {
            get
            {
                if (_OverRideAllCommand == null)
                {
                    _OverRideAllCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            var overrideCodeBox = _Container.Resolve<IOverrideCodeBox>();

                            bool status = false;
                            BackgroundWorker bw = new BackgroundWorker();
                            bw.WorkerReportsProgress = true;
                            bw.WorkerSupportsCancellation = false;
                            bw.DoWork += delegate(object s, DoWorkEventArgs args)
                            {
                                status = overrideCodeBox.VerifyOverrideCode();
                            };

                            bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                            {
                                if (status)
                                {
                                    AccountNumber = "123456789";
                                    EmployeeID = "9999990";
                                    foreach (var productCode in ProductCodesNeeded)
                                    {
                                        productCode.AccountNumber = "123456789";
                                        productCode.EmployeeID = "9988771";
                                    }

                                    var productCodeService = _Container.Resolve<IProductCodeService>();

                                    foreach (var productCode in ProductCodesNeeded)
                                    {
                                        try
                                        {
                                            // A generation failure for one row is swallowed. That
                                            // row keeps its earlier code and is then filtered by
                                            // the length check or by validation during the save.
                                            string generatedCode = productCodeService.GenerateProductCode(productCode.EmployeeID, productCode.AccountNumber, productCode.ModuleID);
                                            productCode.ProductCode = generatedCode;
                                        }
                                        catch (Exception) { }
                                    }

                                    CheckAndSaveProductCodes(true);
                                }
                            };

                            bw.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            var msg = new PriraVik.Client.Infrastructure.Message()
                            {
                                Title = "Error",
                                MessageContents = ex.Message
                            };

                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            return;
                        }

                    }, param => true);
                }
                return _OverRideAllCommand;
            }
        }

        private RelayCommand _CloseCommand;

        /// <summary>
        /// Only closes the popup. Nothing is validated, saved or cleared.
        /// </summary>
        public System.Windows.Input.ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(param =>
                    {
                        WindowState = PopupWindowState.Closed;

                    }, param => true);
                }
                return _CloseCommand;
            }
        }

        private string _EmployeeID;

        /// <summary>
        /// The shared employee ID that Update and Activate copy into each row. Clear empties it and
        /// the override sets it.
        /// </summary>
        public string EmployeeID
        {
            get { return _EmployeeID; }
            set
            {
                _EmployeeID = value;
                OnPropertyChanged("EmployeeID");
            }
        }

        private string _AccountNumber;

        /// <summary>
        /// The shared account number, copied into rows the same way as EmployeeID and reset by
        /// Clear.
        /// </summary>
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }
        #endregion
    }
}
