/*
 * Drives a popup where missing module product codes are entered, validated, saved and deleted, and
 * which controls whether the shell's views are enabled. On construction it starts two background
 * loads from the product code provider. One rebuilds ProductCodesNeeded with an entry for each
 * registered solution module that has no stored code. The other fills InstalledProductCodes sorted
 * by module name. Commands copy the shared account number and employee ID onto entries, validate
 * and insert codes on a worker thread, delete stored codes, or run override flows; saves reload
 * both lists, and deletes update them directly. Whenever the popup is hidden, closed or minimized,
 * the WindowState handler publishes events that enable or disable the shell's views, unless a
 * one-time override has been granted.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.Models;
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Security;
using System.Windows.Input;

namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// Exposes its state as bindable properties and commands. Each command is created on first get,
    /// and all of them can always execute. Status dialogs for background jobs are opened and closed
    /// through the event aggregator, keyed by a fresh GUID per job.
    /// </summary>
    public class ProductCodePopupViewModel : PopupViewModelBase, IProductCodePopupViewModel
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        /// <summary>
        /// Set to true only after a successful one-time override and never reset in this class.
        /// While it is true, the WindowState handler publishes nothing when the popup is put away.
        /// </summary>
        bool _Override = false;
        IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Holds the characters of GetTodaysOverrideCode.OverrideCode, filled once in the
        /// constructor.
        /// </summary>
        SecureString _overridePassword;

        public ProductCodePopupViewModel(IProductCodePopupView view,
            IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Module Product Codes", "SHELL", "ProductCodeManager", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            AccountNumber = "";
            EmployeeID = "";
            // Assigning through the property setter rather than the field is what attaches the
            // CollectionChanged handler that keeps ProductCodesMissing in step with the count.
            ProductCodesNeeded = new ObservableCollection<ProductCodeNeededModel>();
            
            // Get Override password ready
            _overridePassword = new SecureString();
            string _Code = GetTodaysOverrideCode.OverrideCode;
            // Copies one character at a time because SecureString only takes characters through
            // AppendChar.
            for (int x = 0; x < _Code.Length; x++)
            {
                char c;
                c = _Code[x];
                _overridePassword.AppendChar(c);
            }

            // Both loads run on background workers and return at once. Their completion handlers
            // run later, in whichever order the workers finish, so nothing in the constructor can
            // rely on either list being filled yet.
            LoadUnregisteredProductCodes();

            // Subscribed before any WindowState change can happen, so the first hide of the popup
            // is handled.
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ProductCodePopupViewModel_PropertyChanged);

            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("ProductCodes");

            LoadProductCodes();

        }

        /// <summary>
        /// Detaches handlers and releases both collections. Clearing ProductCodesNeeded before
        /// unhooking raises one last CollectionChanged, which sets ProductCodesMissing to false.
        /// Assigning null afterwards goes through the setter, which then has nothing left to
        /// detach.
        /// </summary>
        public void Dispose()
        {
            // Removing a newly created delegate works because delegates with the same target and
            // method compare equal.
            this.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ProductCodePopupViewModel_PropertyChanged);
            
            if (ProductCodesNeeded != null)
            {
                ProductCodesNeeded.Clear();
                _ProductCodesNeeded.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_ProductCodesNeeded_CollectionChanged);
            }
            ProductCodesNeeded = null;

            if (InstalledProductCodes != null)
                InstalledProductCodes.Clear();
            InstalledProductCodes = null;
        }

        /// <summary>
        /// Only WindowState changes matter here. Entry property names forwarded by
        /// model_PropertyChanged also arrive at this handler but fail the name check.
        /// </summary>
        void ProductCodePopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            
            // Runs when the popup is put away (its Close hides it, the shell's X closes it, opening
            // a screen minimizes it) and no one-time override is active. If no codes are missing,
            // the views are enabled. Otherwise they stay disabled and the product code menu is
            // enabled so the popup can be reopened.
            bool away = WindowState == PopupWindowState.Hidden || WindowState == PopupWindowState.Closed || WindowState == PopupWindowState.Minimized;
            if (e.PropertyName == "WindowState" && away && !_Override)
            {
                // Example: with entries for two modules still unsaved the count is 2, so the views
                // stay disabled. After both are saved and the list is reloaded, the count is 0,
                // the views are enabled and the menu is disabled.
                if (ProductCodesNeeded.Count == 0)
                {
                    _EventAggregator.GetEvent<EnableViewsEvent>().Publish("ProductCodes");
                    _EventAggregator.GetEvent<ProductCodeMenuEnableDisableEvent>().Publish(false);
                }
                else
                {
                    _EventAggregator.GetEvent<DisableViewsEvent>().Publish("ProductCodes");
                    _EventAggregator.GetEvent<ProductCodeMenuEnableDisableEvent>().Publish(true);
                }
            }
        }

        private bool _ProductCodesMissing = false;
        /// <summary>
        /// True while ProductCodesNeeded has entries. It is set by the CollectionChanged handler
        /// and also directly while unregistered codes are loaded.
        /// </summary>
        public bool ProductCodesMissing
        {
            get { return _ProductCodesMissing; }
            set
            {
                _ProductCodesMissing = value;
                OnPropertyChanged("ProductCodesMissing");
            }
        }

        #region PriraVik Override

        private RelayCommand _PriraVikOneTimeOverrideCommand = null;
        public ICommand PriraVikOneTimeOverrideCommand
        {
            get
            {
                if (_PriraVikOneTimeOverrideCommand == null)
                {
                    // The password box is shown from the worker thread. Its result is captured in
                    // _success, which the completion handler reads only after DoWork has finished.
                    _PriraVikOneTimeOverrideCommand = new RelayCommand(param =>
                    {
                        bool _success = false;

                        System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                        bw.WorkerReportsProgress = true;
                        bw.WorkerSupportsCancellation = false;



                        bw.DoWork += new System.ComponentModel.DoWorkEventHandler(delegate(object s, System.ComponentModel.DoWorkEventArgs args)
                        {
                            ICICPasswordBoxService cic = _Container.Resolve<ICICPasswordBoxService>();
                            _success = cic.Show();
                        });

                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
                        {
                            if (_success)
                            {
                                // _Override is set before WindowState changes. That way the
                                // WindowState handler, if it fires, skips its work and does not
                                // disable the views that were just enabled.
                                _Override = true;
                                _EventAggregator.GetEvent<EnableViewsEvent>().Publish("CICProductCodeOverride");
                                WindowState = PopupWindowState.Hidden;
                                _EventAggregator.GetEvent<ProductCodesCanceledEvent>().Publish("OneTimeOverride");

                            }

                        });

                        bw.RunWorkerAsync();


                    }, param => true);
                }
                return _PriraVikOneTimeOverrideCommand;
            }
        }
        #endregion

        #region UpdateCommand
        private RelayCommand _UpdateCommand = null;
        public ICommand UpdateCommand
        {
            get
            {
                if (_UpdateCommand == null)
                {
                    _UpdateCommand = new RelayCommand(_ =>
                    {
                        // Copies the shared values onto every entry without validating or saving
                        // anything.
                        foreach (ProductCodeNeededModel p in ProductCodesNeeded)
                        {
                            p.AccountNumber = AccountNumber;
                            p.EmployeeID = EmployeeID;
                        }
                    }, param => true);
                }
                return _UpdateCommand;
            }
        }
        #endregion

        #region PasteCommand
        private RelayCommand _PasteCommand = null;
        public ICommand PasteCommand
        {
            get
            {
                if (_PasteCommand == null)
                {
                    _PasteCommand = new RelayCommand(param =>  
                    {

                        // Any other parameter type is ignored. An exception while reading the
                        // clipboard is swallowed, leaving the entry's code unchanged. A clipboard
                        // holding no text gives an empty string, which replaces the code.
                        if (param is ProductCodeNeededModel)
                        {
                            try
                            {
                                string ic = Clipboard.GetText();
                                ((ProductCodeNeededModel)param).ProductCode = ic;                            
                            }
                            catch (Exception)
                            {
                                 
                            }
                        }

                    }, param => true);
                }
                return _PasteCommand;
            }
        }
        #endregion

        #region ActivateCommand
        private RelayCommand _ActivateCommand = null;
        public ICommand ActivateCommand
        {
            get
            {
                if (_ActivateCommand == null)
                {
                    _ActivateCommand = new RelayCommand(_ =>
                    {

                        // The shared account number and employee ID overwrite any per-entry values
                        // before validation, so every entry is checked against the same pair.
                        foreach (ProductCodeNeededModel p in ProductCodesNeeded)
                        {
                            p.AccountNumber = AccountNumber;
                            p.EmployeeID = EmployeeID;
                        }

                        //CHECK THE ENTERED CODES AND MAKE SURE THEY ARE VALID...

                        CheckAndSaveProductCodes();

                    }, param => true);
                }
                return _ActivateCommand;
            }
        }

        /// <summary>
        /// Validates each entry on a worker thread, inserts the valid ones and collects the module
        /// names of the invalid ones for a single error message. With OverRide true, each saved
        /// entry's fields are blanked on the UI thread. It returns at once when there is nothing to
        /// check.
        /// </summary>
        private void CheckAndSaveProductCodes(bool OverRide = false, bool close = false)
        {
            // No status dialog is opened when the list is null or empty.
            if (ProductCodesNeeded == null || ProductCodesNeeded.Count < 1)
                return;

            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            // The GUID ties the open, update and close status events to this one job.
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent e = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Activating Features", Title = "Activating Features" };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);


            // Both dependencies are resolved on the calling thread before the worker starts, and
            // the worker then uses them from its own thread.
            IProductCodeService productCodeService = _Container.Resolve<IProductCodeService>();
            if (productCodeService == null)
            {
                Message m1 = new Message() { Title = "Error", MessageContents = "Product Code Service could not be resolved" };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m1);
                return;
            }

            IProductCodeProvider productCodeProvider = _Container.Resolve<IProductCodeProvider>();
            if (productCodeProvider == null)
            {
                Message m1 = new Message() { Title = "Error", MessageContents = "Product code database provider could not be resolved." };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m1);
                return;
            }
            // sbError and suMsg are shared by the worker and the completion handler. sbError is
            // appended only on the worker and read only after the worker has finished.
            StringBuilder sbError = new StringBuilder();
            StatusUpdateMessage suMsg = new StatusUpdateMessage();
            suMsg.JobGUID = processID;

            List<ProductCodeNeededModel> toRemove = new List<ProductCodeNeededModel>();
            bw.DoWork += new System.ComponentModel.DoWorkEventHandler((object s, System.ComponentModel.DoWorkEventArgs args) =>
            {
               

                foreach (ProductCodeNeededModel product in ProductCodesNeeded)
                {
                    // Codes of seven characters or fewer after trimming are skipped without an
                    // error, so a blank entry is neither saved nor reported. Example: " ABC1234 "
                    // trims to 7 characters and is skipped, while "ABCD12345" has 9 and is
                    // validated. The untrimmed text is what gets validated and stored.
                    if (product.ProductCode.Trim().Length > 7)
                    {
                        ProductCodes p = new ProductCodes();
                        p.AccountNumber = product.AccountNumber;
                        p.EmployeeID = product.EmployeeID;
                        p.ProductCode = product.ProductCode;
                        p.SolutionID = product.ModuleID;
                        p.ModuleName = product.ModuleName;

                        // An empty module name is replaced so that a failure can still be named in
                        // the error list, as "Unknown " followed by the code.
                        if (p.ModuleName == "") p.ModuleName = "Unknown " + p.ProductCode;

                        bool isValid = productCodeService.ValidateProductCode(p);
                        if (isValid)
                        {
                            suMsg.Message = "Saving product code: " + product.ModuleName;
                            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(suMsg);

                            // Inserts happen one at a time as entries pass validation, so a later
                            // invalid entry does not undo earlier inserts.
                            productCodeProvider.Insert(p);
                            toRemove.Add(product);

                            if (OverRide)
                            {

                                // Entry properties are changed through the dispatcher because this
                                // loop runs on the worker thread and the entries may be bound to
                                // the view.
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
                            // Each failing name is followed by ", ", and the completion handler
                            // strips the last separator.
                            sbError.Append(p.ModuleName).Append(", ");
                        }

                    }
                }

                    // Queued on the UI thread to run after the loop. Reloading rebuilds
                    // ProductCodesNeeded from the database, which is how saved entries drop out of
                    // the list. Each load starts its own worker.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                      
                        LoadUnregisteredProductCodes();
                        LoadProductCodes();
                      
                    }));


            });

            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
            {
                // Closes the status dialog opened for this job before any error message is shown.
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                if (sbError.Length > 0)
                {
                    string em = "The following features could not activate:\n\n" + sbError.ToString();
                    // Example: with failures A and B, sbError is "A, B, ". Removing the last two
                    // characters and trimming gives "A, B", then two newlines come before the
                    // guidance text.
                    em = em.Substring(0, em.Length - 2).Trim() + "\n\n";
                    em += "Please verify that the product code is entered correctly\nand that the Employee ID and Account Number match the \nentered product code.";
                    Message m1 = new Message() { Title = "Activation Error", MessageContents = em };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m1);
                }


            });

            bw.RunWorkerAsync();

        }
        #endregion

        #region ClearCommand
        private RelayCommand _ClearCommand = null;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    // Resets the shared values and every entry's fields but leaves the lists
                    // themselves untouched.
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // Setting FocusStart to false first means the final assignment is a change
                        // to true, even when it was already true.
                        FocusStart = false;
                        AccountNumber = "";
                        EmployeeID = "";
                        foreach (ProductCodeNeededModel p in ProductCodesNeeded)
                        {
                            p.AccountNumber = "";
                            p.EmployeeID = "";
                            p.ProductCode = "";
                        }
                        FocusStart = true;
                    }, param => true);
                }
                return _ClearCommand;
            }
        }
        #endregion

        ObservableCollection<ProductCodeNeededModel> _ProductCodesNeeded;
        public ObservableCollection<ProductCodeNeededModel> ProductCodesNeeded
        {
            get { return _ProductCodesNeeded; }
            // Moves the CollectionChanged subscription from the old collection to the new one, so
            // only the current list drives ProductCodesMissing and a replaced list's events no
            // longer reach this view model.
            set
            {
                
                if (_ProductCodesNeeded != null)
                {
                    _ProductCodesNeeded.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_ProductCodesNeeded_CollectionChanged);
                }
                _ProductCodesNeeded = value;
                OnPropertyChanged("ProductCodesNeeded");
                if (_ProductCodesNeeded != null)
                {
                    _ProductCodesNeeded.CollectionChanged +=new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_ProductCodesNeeded_CollectionChanged);
                }
            }
        }

        /// <summary>
        /// Clear raises a reset that leaves the count at zero, so ProductCodesMissing becomes
        /// false. Each Add makes it true.
        /// </summary>
        void _ProductCodesNeeded_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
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

        ObservableCollection<ProductCodes> _InstalledProductCodes;
        public ObservableCollection<ProductCodes> InstalledProductCodes
        {
            get { return _InstalledProductCodes; }
            set
            {
                _InstalledProductCodes = value;
                OnPropertyChanged("InstalledProductCodes");
            }
        }

        #region DeleteCommand
        private RelayCommand _DeleteCommand = null;
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    // Deletes the stored record on a worker thread when it has a DatabaseID. In
                    // the completion handler it removes the record from InstalledProductCodes only
                    // if the delete ran, and adds a needed entry for the same module in either
                    // case.
                    _DeleteCommand = new RelayCommand(param =>
                    {
                        if (param is ProductCodes)
                        {
                            ProductCodes p = (ProductCodes)param;
                            // This catch covers only the setup on the calling thread. An exception
                            // thrown inside DoWork goes to RunWorkerCompleted instead, where
                            // remove is still false.
                            try
                            {
                                System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                                bw.WorkerReportsProgress = true;
                                bw.WorkerSupportsCancellation = true;
                                string processID = Guid.NewGuid().ToString();
                                OpenStatusEvent e = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Deleting Product Code", Title = "Deleting" };
                                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);
                                bool remove = false;

                                bw.DoWork += new System.ComponentModel.DoWorkEventHandler(delegate(object s, System.ComponentModel.DoWorkEventArgs args)
                               {
                                   IProductCodeProvider productCodeProvider = _Container.Resolve<IProductCodeProvider>();
                                   if (productCodeProvider == null)
                                       throw new Exception("Product Code database provider could not be resolved.");
                                   // A record without a DatabaseID is not deleted, so remove stays
                                   // false.
                                   if (p.DatabaseID != null)
                                   {
                                       productCodeProvider.Delete((int)p.DatabaseID);
                                       remove = true;
                                   }
                               });

                                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
                                {
                                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                    if (remove)
                                        _InstalledProductCodes.Remove(p);
                                    // Adding raises CollectionChanged and sets ProductCodesMissing
                                    // to true. This entry gets only its module ID and name, and it
                                    // is not hooked to model_PropertyChanged the way loaded
                                    // entries are.
                                    ProductCodesNeeded.Add(new ProductCodeNeededModel()
                                    {
                                        ModuleID = p.SolutionID,
                                        ModuleName = p.ModuleName
                                    });

                                });

                                bw.RunWorkerAsync();
                            }
                            catch (Exception ex)
                            {
                                Message m = new Message() { Title = "Delete Error", MessageContents = "Error deleting product code\n" + ex.Message.ToString() };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                return;

                            }

                        }
                    }, param => true);
                }
                return _DeleteCommand;
            }
        }
        #endregion

        /// <summary>
        /// Empties InstalledProductCodes at once on the calling thread, then fills it in the
        /// completion handler with the provider's records sorted by ModuleName. Example: records
        /// for modules C, A and B appear as A, B, C. A null result from the provider leaves the
        /// list empty.
        /// </summary>
        private void LoadProductCodes()
        {
            try
            {
                if(_InstalledProductCodes == null)
                    InstalledProductCodes = new ObservableCollection<ProductCodes>();
                
                InstalledProductCodes.Clear();
                System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;

                List<ProductCodes> productCodes = new List<ProductCodes>();
                bw.DoWork += new System.ComponentModel.DoWorkEventHandler(delegate(object s, System.ComponentModel.DoWorkEventArgs args)
                {
                    

                    IProductCodeProvider productCodeProvider = _Container.Resolve<IProductCodeProvider>();
                    if (productCodeProvider != null)
                    {
                        productCodes = productCodeProvider.Get();
                    }
                });

                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    if (productCodes == null) return;
                    if (InstalledProductCodes == null)
                        InstalledProductCodes = new ObservableCollection<ProductCodes>();

                    foreach (ProductCodes p in productCodes.OrderBy(k => k.ModuleName))
                    {
                        InstalledProductCodes.Add(p);
                    }
                });

                bw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                string m = "";
                m = ex.Message;
            }
        }


         /// <summary>
         /// Rebuilds ProductCodesNeeded from the registered solution modules, leaving out those
         /// that already have a stored code. It then picks which tab is selected and shows a status
         /// dialog while loading.
         /// </summary>
         private void LoadUnregisteredProductCodes()
        {
            try
            {
                System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;

                string processID = Guid.NewGuid().ToString();
                OpenStatusEvent e = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Loading product code database", Title = "Loading Database" };
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);

                List<ProductCodes> productCodes = new List<ProductCodes>();
                bw.DoWork += new System.ComponentModel.DoWorkEventHandler(delegate(object s, System.ComponentModel.DoWorkEventArgs args)
                {
                    IProductCodeProvider productCodeProvider = _Container.Resolve<IProductCodeProvider>();
                    if (productCodeProvider != null)
                    {
                        productCodes = productCodeProvider.Get();
                    }
                });

                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                    // The set of modules comes from every IProductCodeSolutionType registered in
                    // the container, not from the database.
                    var modules =  _Container.ResolveAll<IProductCodeSolutionType>();
                    
                    if (ProductCodesNeeded == null)
                        ProductCodesNeeded = new ObservableCollection<ProductCodeNeededModel>();
                    ProductCodesNeeded.Clear();
                    foreach (IProductCodeSolutionType module in modules)
                    {
                        // A module needs a code when no stored record has its ModuleUniqueID as
                        // SolutionID. Example: modules A, B and C with one stored record for A
                        // give entries for B and C.
                        if (productCodes.Count(k => k.SolutionID == module.ModuleUniqueID) < 1)
                        {
                            ProductCodeNeededModel p = new ProductCodeNeededModel()
                            {
                                ModuleID = module.ModuleUniqueID,
                                ModuleName = module.ModuleName,
                                AccountNumber = "", EmployeeID = "",
                                ProductCode = ""
                            };

                            // Subscribing forwards each entry's property changes through this view
                            // model's PropertyChanged under the same property name.
                            p.PropertyChanged += new PropertyChangedEventHandler(model_PropertyChanged);
                            ProductCodesNeeded.Add(p);
                            ProductCodesMissing = true;
                        }
                    }
                    // InstalledSelected and AddSelected are always set opposite each other here:
                    // any missing code selects the add tab, otherwise the installed tab is
                    // selected.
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
                });

                bw.RunWorkerAsync();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Re-raises whatever property name the entry reported, unchanged, so bindings on this view
        /// model refresh when an entry changes.
        /// </summary>
        void model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        bool _InstalledSelected = false;
        public bool InstalledSelected
        {
            get { return _InstalledSelected; }
            set
            {
                _InstalledSelected = value;
                OnPropertyChanged("InstalledSelected");
            }
        }

        bool _AddSelected = false;
        public bool AddSelected
        {
            get { return _AddSelected; }
            set
            {
                _AddSelected = value;
                OnPropertyChanged("AddSelected");
            }
        }

        #region OverRideAllCommand
        private RelayCommand _OverRideAllCommand = null;
        public ICommand OverRideAllCommand
        {
            get
            {
                if (_OverRideAllCommand == null)
                {
                    // Once the override code box verifies on a worker thread, this fills in fixed
                    // account and employee values and generates a code for each entry with
                    // IProductCodeService. The codes are built from each entry's own values and
                    // module ID. It then saves them with OverRide set, so saved entries are
                    // blanked afterwards.
                    _OverRideAllCommand = new RelayCommand(param =>
                    {
                        // As in DeleteCommand, this catch covers only the setup. Exceptions inside
                        // DoWork or the completion handler do not reach it.
                        try
                        {
                            bool _success = false;

                            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                            bw.WorkerReportsProgress = true;
                            bw.WorkerSupportsCancellation = false;



                            bw.DoWork += new System.ComponentModel.DoWorkEventHandler(delegate(object s, System.ComponentModel.DoWorkEventArgs args)
                            {

                                IOverrideCodeBox cic = _Container.Resolve<IOverrideCodeBox>();
                                _success = cic.VerifyOverrideCode();

                            });

                            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
                            {
                                if (_success)
                                {
                                    AccountNumber = "123456789";
                                    EmployeeID = "9999990";
                                    // The shared values and the per-entry values are assigned
                                    // separately. Code generation below reads the per-entry
                                    // values.
                                    foreach (ProductCodeNeededModel p in ProductCodesNeeded)
                                    {
                                        p.AccountNumber = "123456789";
                                        p.EmployeeID = "9988771";
                                    }

                                    IProductCodeService productCodeService = _Container.Resolve<IProductCodeService>();
                                    foreach (ProductCodeNeededModel p in ProductCodesNeeded)
                                    {
                                        string productCode = productCodeService.GenerateProductCode(p.EmployeeID, p.AccountNumber, p.ModuleID);
                                        p.ProductCode = productCode;
                                    }

                                    // Passing true makes CheckAndSaveProductCodes clear each saved
                                    // entry's fields on the UI thread after inserting it.
                                    CheckAndSaveProductCodes(true);
                                }

                            });

                            bw.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            Message m = new Message() { Title = "Error", MessageContents = ex.Message };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                    }, param => true);
                }
                return _OverRideAllCommand;
            }
        }
        #endregion

        #region CloseCommand
        private RelayCommand _CloseCommand = null;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(_ =>
                    {
                        // Hiding lets the WindowState handler decide whether the shell's views are
                        // enabled.
                        WindowState = PopupWindowState.Hidden;
                    }, param => true);
                }
                return _CloseCommand;
            }
        }
        #endregion

        /// <summary>
        /// Shared value that the Update, Activate and override commands copy onto every entry. It
        /// starts null until the constructor sets it to an empty string.
        /// </summary>
        string _EmployeeID = null;
        public string EmployeeID
        {
            get { return _EmployeeID; }
            set
            {
                _EmployeeID = value;
                OnPropertyChanged("EmployeeID");
            }
        }
        /// <summary>
        /// Shared value copied onto every entry alongside EmployeeID. It starts null until the
        /// constructor sets it to an empty string.
        /// </summary>
        string _AccountNumber = null;
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }
    }
}
