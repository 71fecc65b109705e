/*
 * Drives the product-code activation screen. It keeps a bindable list of modules that still need a
 * code, copies the header account number and employee ID onto each row, validates codes through
 * the resolved product-code service, and stores accepted codes in the encrypted saved-codes file.
 * The view binds to commands that do this work, and progress, errors and overrides reach other
 * screens by events published through the event aggregator. Password and override prompts and
 * database deletes run in a BackgroundWorker whose completion handler updates the model. The
 * saved-codes object is loaded in the constructor and reused by Save, while LoadSaved reloads it
 * and copies stored codes back onto matching rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Views;
using PriraVik.Client.Infrastructure.ViewModels;
using PriraVik.Languages;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using System.Windows;

namespace PELVAVIO.NewInstall.GUI.Models
{
    public  class ProductCodeActivationModel : BaseModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        
        /// <summary>
        /// Codes stored between runs: loaded in the constructor, replaced by LoadSaved and extended
        /// by Save, which only appends modules that are not already stored.
        /// </summary>
        private SavedProductCodes _saved;

        private bool _ProductCodesMissing;
        private bool _ProductCodesVisible;
        /// <summary>
        /// Set only by the one-time override command after the password prompt returns true;
        /// nothing in this class sets it back to false.
        /// </summary>
        private bool _Override;
        private RelayCommand _PriraVikOneTimeOverrideCommand;
        private RelayCommand _UpdateCommand;
        private RelayCommand _PasteCommand;
        private RelayCommand _ActivateCommand;
        private bool _ProductCodeFocusStatus;
        private RelayCommand _ClearCommand;
        private ObservableCollection<ProductCodeNeededModel> _ProductCodesNeeded;
        /// <summary>
        /// Fully qualified because this namespace also declares a ProductCodes model class, which
        /// an unqualified name would resolve to.
        /// </summary>
        private ObservableCollection<PriraVik.BusinessObjects.ProductCodes> _InstalledProductCodes;
        private RelayCommand _DeleteCommand;
        private bool _InstalledSelected;
        private bool _AddSelected;
        private RelayCommand _OverRideAllCommand;
        private string _AccountNumber;
        private string _EmployeeID;


        public ProductCodeActivationModel(IEventAggregator eventaggregator, IUnityContainer container, 
                                        ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Header values start empty rather than null; Update, Activate and the override
            // commands copy them onto every row.
            AccountNumber = "";
            EmployeeID = "";

            // The collection must exist before the handler is attached below, because the
            // subscription is made on this instance.
            ProductCodesNeeded = new ObservableCollection<ProductCodeNeededModel>();

            // Stored codes are read up front so that Save can check which modules are already
            // stored without reading the file again.
            _saved = new SavedProductCodes();
            _saved.Load();

            ProductCodesNeeded.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ProductCodesNeeded_CollectionChanged);

            LoadUnregisteredProductCodes();

            // Published last, after the rows and saved codes are set up.
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("ProductCodes");
        }

        /// <summary>
        /// Keeps ProductCodesVisible in step with the row count. It is true while at least one row
        /// exists, so removing the last row hides the list and the next Add shows it again.
        /// </summary>
        void ProductCodesNeeded_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (ProductCodesNeeded.Count < 1)
            {
                ProductCodesVisible = false;
            }
            else
            {
                ProductCodesVisible = true;
            }
        }

        public bool ProductCodesMissing
        {
            get { return _ProductCodesMissing; }
            set
            {
                _ProductCodesMissing = value;
                OnPropertyChanged("ProductCodesMissing");
            }
        }

        public bool ProductCodesVisible
        {
            get { return _ProductCodesVisible; }
            set
            {
                _ProductCodesVisible = value;
                OnPropertyChanged("ProductCodesVisible");
            }
        }


        /// <summary>
        /// Reports whether the one-time override succeeded. It raises no change notification, so a
        /// bound view sees the value only when it reads it again.
        /// </summary>
        public bool OverrideProductCodesSet
        {
            get { return _Override; }
            private set { _Override = value; }
        }


        public ICommand PriraVikOneTimeOverrideCommand
        {
            get
            {
                // Created on the first get and cached, so every binding shares one command
                // instance; each command below follows the same pattern.
                if (_PriraVikOneTimeOverrideCommand == null)
                    _PriraVikOneTimeOverrideCommand = new RelayCommand(param =>
                    {
                        // Captured by both delegates: DoWork stores the prompt result and the
                        // completion handler reads it after the worker finishes.
                        bool status = false;

                        var bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };

                        bw.DoWork += new DoWorkEventHandler(
                        delegate(object s, DoWorkEventArgs args)
                        {
                            // The password prompt is resolved and shown from the worker thread;
                            // status stays false unless the prompt returns true.
                            var box = _Container.Resolve<ICICPasswordBoxService>();
                            
                            status = box.Show();
                        });


                        // and the completion code (UI thread) 
                        bw.RunWorkerCompleted +=new RunWorkerCompletedEventHandler(
                            delegate(object s, RunWorkerCompletedEventArgs args)
                        {
                            if (status)
                            {
                                // Written to the field directly because the property has only a
                                // private setter. EnableViewsEvent is then published with the
                                // override key for its subscribers.
                                _Override = true;
                                _EventAggregator.GetEvent<EnableViewsEvent>().Publish("CICProductCodeOverride");
                            }
                        });

                        bw.RunWorkerAsync();

                    },
                    param => true);

                return _PriraVikOneTimeOverrideCommand;
            }
        }

        public ICommand UpdateCommand
        {
            get
            {
                if (_UpdateCommand == null)
                    _UpdateCommand = new RelayCommand(param =>
                    {
                        // Pushes the header account number and employee ID onto every row,
                        // overwriting any values typed into individual rows.
                        foreach (var p in ProductCodesNeeded)
                        {
                            p.AccountNumber = AccountNumber;
                            p.EmployeeID = EmployeeID;
                        }
                    },
                    param => true);


                return _UpdateCommand;
            }
        }


        public ICommand PasteCommand
        {
            get
            {
                if (_PasteCommand == null)
                    _PasteCommand = new RelayCommand(param =>
                    {
                        // Only a row model is accepted; any other parameter makes the command do
                        // nothing.
                        if (param is ProductCodeNeededModel)
                        {
                            try
                            {
                                // Any clipboard failure is swallowed and leaves the row's code
                                // unchanged; a clipboard with no text gives an empty code.
                                var txt = Clipboard.GetText();
                                ((ProductCodeNeededModel)param).ProductCode = txt;
                            }
                            catch (Exception)
                            {

                            }
                        }
                    },
                    param => true);

                return _PasteCommand;
            }
        }


        public ICommand ActivateCommand
        {
            get
            {
                if (_ActivateCommand == null)
                    _ActivateCommand = new RelayCommand(param =>
                    {
                        // Rows get the header values first because validation reads the account
                        // number and employee ID from each row.
                        foreach (var p in ProductCodesNeeded)
                        {
                            p.AccountNumber = AccountNumber;
                            p.EmployeeID = EmployeeID;
                        }
                        // Called with both flags false, so valid rows keep their entered values
                        // after activation.
                        CheckAndSaveProductCodes();
                    },
                    param => true);

                return _ActivateCommand;
            }
        }


        /// <summary>
        /// Validates every row. Only if all rows pass does it save the accepted codes and return an
        /// empty string; otherwise it returns a user message listing the failed modules and saves
        /// nothing. Unlike CheckAndSaveProductCodes, a row whose trimmed code has 7 or fewer
        /// characters counts as a failure here rather than being skipped.
        /// </summary>
        public string CheckProductCodes()
        {
            var productCodeService = _Container.Resolve<IProductCodeService>();
            StringBuilder sb = new StringBuilder();

            foreach (var p in ProductCodesNeeded)
            {
                // At least 8 characters after trimming are needed before the service is asked:
                // "AB12CD34" is checked, while "AB12CD" goes straight to the failure list under
                // its module name.
                if (p.ProductCode.Trim().Length > 7)
                {
                    bool valid = false;
                    PriraVik.BusinessObjects.ProductCodes pc = new PriraVik.BusinessObjects.ProductCodes();
                    pc.AccountNumber = p.AccountNumber;
                    try
                    {
                        // A row without its own account number falls back to the header value.
                        if (string.IsNullOrEmpty(pc.AccountNumber))
                        {
                            pc.AccountNumber = AccountNumber;
                        }

                        pc.EmployeeID = p.EmployeeID;
                        pc.ProductCode = p.ProductCode;
                        pc.SolutionID = p.ModuleID;
                        pc.CheckDigit = p.CheckCode;
                        pc.ModuleName = p.ModuleName;
                        if (pc.ModuleName == "")
                        {
                            // A row without a module name is reported as the localized Unknown
                            // text followed by its code, so the failure list still identifies it.
                            pc.ModuleName = Resources.PELVAVIONewInstall.Unknown + " " + pc.ProductCode;
                        }
                        // Any exception from the service leaves valid false, so the row is
                        // reported as failing instead of ending the loop.
                        valid = productCodeService.ValidateProductCode(pc);

                    }
                    catch (Exception)
                    {

                    }
                    if (!valid)
                    {
                        // Each failing module is appended with a trailing comma and space.
                        sb.Append(pc.ModuleName).Append(", ");
                    }
                }
                else
                {
                    sb.Append(p.ModuleName).Append(", ");
                }
            }
            if (sb.Length > 0)
            {
                // Example: the failures "Payroll, Billing, " go in after two newlines at the
                // placeholder. Substring then drops the last two characters, which removes the
                // trailing ", " when the placeholder ends the resource text, so "Payroll, Billing"
                // is followed by a blank line and the verify prompt.
                var msg = Resources.PELVAVIONewInstall.CanNotActivate.Replace("{PlaceHolder}", "\n\n" + sb.ToString());
                msg = msg.Substring(0, msg.Length - 2).Trim() + "\n\n";
                msg += Resources.PELVAVIONewInstall.VerifyProductCode;
                return msg;
            }
            // Reached only when no row failed, so nothing is stored from a partly valid set.
            Save();

            return "";
        }


        /// <summary>
        /// I have changed the access modifier to private since no views are going to call this
        /// if that need does arise, it can be adjusted as needed
        /// </summary>
        private void CheckAndSaveProductCodes(bool OverRide = false, bool close = false)
        {
            // With no rows there is nothing to validate, so no status dialog is opened.
            if (ProductCodesNeeded == null || ProductCodesNeeded.Count < 1)
                return;
            
            // One job id opens, updates and finally closes the status dialog, so subscribers can
            // match the three events.
            string jobid = Guid.NewGuid().ToString();

            OpenStatusEvent ev = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = jobid,
                Message = Resources.PELVAVIONewInstall.ActivatingFeatures,
                Title = Resources.PELVAVIONewInstall.ActivatingFeatures
            };

            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(ev);

            var productCodeService = _Container.Resolve<IProductCodeService>();

            if(productCodeService == null)
            {
                var m = new Message()
                    {
                        Title = Resources.PELVAVIONewInstall.Error,
                        MessageContents = Resources.PELVAVIONewInstall.ProductServiceMissing,
                    };

                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                return;
            }

            StringBuilder sb = new StringBuilder();
            
            StatusUpdateMessage message = new StatusUpdateMessage();
            message.JobGUID = jobid;

            var savedProducts = new List<ProductCodeNeededModel>();
            
            foreach (var product in ProductCodesNeeded)
            {
                if (product.ProductCode.Trim().Length > 7)
                {
                    PriraVik.BusinessObjects.ProductCodes p = new PriraVik.BusinessObjects.ProductCodes();
                    p.AccountNumber = product.AccountNumber;
                    p.EmployeeID = product.EmployeeID;
                    p.ProductCode = product.ProductCode;
                    p.SolutionID = product.ModuleID;
                    p.CheckDigit = product.CheckCode;
                    p.ModuleName = product.ModuleName;
                    if (p.ModuleName == "")
                    {
                        p.ModuleName = Resources.PELVAVIONewInstall.Unknown + p.ProductCode;
                    }

                    if (productCodeService.ValidateProductCode(p))
                    {
                        // The progress text is the localized saving message with the module name
                        // put in place of the placeholder.
                        message.Message = Resources.PELVAVIONewInstall.SavingProductCode.Replace("{PlaceHolder}",
                                                " " + product.ModuleName);
                        _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(message);

                        savedProducts.Add(product);

                        if (OverRide)
                        {
                            // Queued on the application dispatcher, so the row fields are blanked
                            // on the UI thread after being copied into p; p keeps the values
                            // validated here.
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
                        sb.Append(p.ModuleName).Append(", ");
                    }
                }
            }

            // Closes the status dialog before any error message is shown, whether or not any row
            // failed.
            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = jobid });
            
            if (sb.Length > 0)
            {
                // The message is trimmed the same way as in CheckProductCodes, dropping the
                // trailing comma and space.
                var msg = Resources.PELVAVIONewInstall.FeaturesCouldNotActivate.Replace("{PlaceHolder}", "\n\n" + sb.ToString());
                msg = msg.Substring(0, msg.Length - 2).Trim() + "\n\n";
                msg += Resources.PELVAVIONewInstall.VerifyProductCodeIsValid;

                var m = new Message()
                {
                    Title = Resources.PELVAVIONewInstall.ActivationError,
                    MessageContents = msg
                };

                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
            else
            {
                // When every row passed, the update flag file is written only if
                // Constants.FlagExists reports it absent, so an existing flag is not written
                // again; the row list must also be empty.
                if (ProductCodesNeeded.Count == 0 && Constants.FlagExists("Product_Codes_20150819") == false)
                {
                    Constants.WriteUpdateFile("Product_Codes_20150819");
                }
            }
        }


        /// <summary>
        /// Appends each row whose code is longer than 7 characters to the saved list unless a
        /// stored entry already has the same SolutionID, then writes the whole list. Existing
        /// entries are never replaced, so a new code for a module that is already stored is not
        /// written.
        /// </summary>
        private void Save()
        {
            foreach (var product in ProductCodesNeeded)
            {
                if (product.ProductCode.Trim().Length > 7)
                {
                    PriraVik.BusinessObjects.ProductCodes p = new PriraVik.BusinessObjects.ProductCodes();
                    p.AccountNumber = product.AccountNumber;
                    p.EmployeeID = product.EmployeeID;
                    p.ProductCode = product.ProductCode;
                    p.SolutionID = product.ModuleID;
                    p.CheckDigit = product.CheckCode;
                    p.ModuleName = product.ModuleName;
                    // A blank or whitespace account number on the row falls back to the header
                    // value.
                    if (p.AccountNumber == null || p.AccountNumber.Trim() == "")
                    {
                        p.AccountNumber = AccountNumber;
                    }

                    if(product.ModuleName == null || product.ModuleName.Trim() == "")
                    {
                        product.ModuleName = "unknown";
                    }

                    // Example: if module "7" is already stored, a new code typed for module "7" is
                    // ignored here.
                    if (_saved.ProductCodes.Where(k => k.SolutionID == product.ModuleID).Count() < 1)
                    {
                        _saved.ProductCodes.Add(p);

                    }
                }
            }

            // The file is rewritten even when nothing was added.
            _saved.Save();
        }

        /// <summary>
        /// Reloads the file into a fresh SavedProductCodes and copies each stored code onto the row
        /// with the same module id. The header account number takes the stored value at every
        /// match, so the last matching row decides it.
        /// </summary>
        public void LoadSaved()
        {
            _saved = new SavedProductCodes();
            _saved.Load();
            
            foreach (var product in ProductCodesNeeded)
            {

                if (_saved.ProductCodes.Where(k => k.SolutionID == product.ModuleID).Count() > 0)
                {
                    // The first stored entry for the module is used if the file holds duplicates.
                    var p = _saved.ProductCodes.Where(lk => lk.SolutionID == product.ModuleID).FirstOrDefault();
                    product.ProductCode = p.ProductCode;
                    AccountNumber = p.AccountNumber;
                }
            }
        }



        public bool ProductCodeFocusStatus { get { return _ProductCodeFocusStatus; }
            set
            {
                _ProductCodeFocusStatus = value;
                OnPropertyChanged("ProductCodeFocusStatus");
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // Setting false and then true raises two change notifications, so a
                        // binding that reacts to true fires on every clear even when the value was
                        // already true.
                        ProductCodeFocusStatus = false;
                        AccountNumber = "";
                        EmployeeID = "";
                        // The per-row values are cleared as well as the header, so no old code
                        // survives a clear.
                        foreach (var c in ProductCodesNeeded)
                        {
                            c.AccountNumber = "";
                            c.EmployeeID = "";
                            c.ProductCode = "";
                        }
                        ProductCodeFocusStatus = true;
                    },
                    param => true);

                return _ClearCommand;
            }
        }

        /// <summary>
        /// Adds the row if it is absent or removes it if present, so repeated calls with the same
        /// row and flag change nothing. The collection's own CollectionChanged already updates
        /// ProductCodesVisible; the extra notification makes bindings read ProductCodesNeeded
        /// again.
        /// </summary>
        public void AddRemoveProductCode(ProductCodeNeededModel p, bool Remove = false)
        {
            if (Remove)
            {

                if (ProductCodesNeeded.Contains(p))
                {
                    ProductCodesNeeded.Remove(p);
                }
            }
            else
            {
                if (!ProductCodesNeeded.Contains(p))
                {
                    ProductCodesNeeded.Add(p);
                }
            }

            OnPropertyChanged("ProductCodesNeeded");
        }


        public ObservableCollection<ProductCodeNeededModel> ProductCodesNeeded
        {
            get { return _ProductCodesNeeded; }
            set
            {
                _ProductCodesNeeded = value;
                OnPropertyChanged("ProductCodesNeeded");
            }
        }

        /// <summary>
        /// Rows already activated; DeleteCommand removes an entry here after its database record is
        /// deleted.
        /// </summary>
        public ObservableCollection<PriraVik.BusinessObjects.ProductCodes> InstalledProductCodes
        {
            get { return _InstalledProductCodes; }
            set
            {
                _InstalledProductCodes = value;
                OnPropertyChanged("InstalledProductCodes");
            }
        }


        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                    _DeleteCommand = new RelayCommand(param =>
                    {
                        // Only business-object ProductCodes entries are deleted; other parameters
                        // are ignored.
                        if (param is PriraVik.BusinessObjects.ProductCodes)
                        {
                            PriraVik.BusinessObjects.ProductCodes p = (PriraVik.BusinessObjects.ProductCodes)param;
                            try
                            {
                                string processID = Guid.NewGuid().ToString();
                                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(new OpenStatusEvent()
                                {
                                    AllowCancel = false,
                                    JobGUID = processID,
                                    Message = "Deleting Product Code",
                                    Title = "Deleting"
                                });

                                // An exception thrown in DoWork reaches RunWorkerCompleted through
                                // args.Error, not the catch below, which only covers opening the
                                // dialog and starting the worker.
                                var bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

                                // what to do in the background thread 
                                bool remove = false;
                                bw.DoWork += new DoWorkEventHandler(
                                    delegate(object s, DoWorkEventArgs args)
                                    {
                                        var productCodeProvider = _Container.Resolve<IProductCodeProvider>();
                                        if (productCodeProvider == null)
                                        {
                                            throw new Exception("Product Code database provider could not be resolved.");
                                        }

                                        // An entry without a DatabaseID has no record to delete,
                                        // so remove stays false and the installed list keeps it.
                                        if (p.DatabaseID != null)
                                        {
                                            productCodeProvider.Delete(p.DatabaseID.Value);
                                            remove = true;
                                        }
                                    });


                                // and the completion code (UI thread) 
                                bw.RunWorkerCompleted +=
                                    new RunWorkerCompletedEventHandler(
                                        delegate(object s, RunWorkerCompletedEventArgs args)
                                        {
                                            // The dialog is closed first, so it goes away whether
                                            // or not a record was deleted.
                                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                            if (remove)
                                            {
                                                _InstalledProductCodes.Remove(p);
                                            }

                                            // A row for the same module is added to the needed
                                            // list whether or not the delete ran, and
                                            // CollectionChanged shows the list again.
                                            ProductCodesNeeded.Add(new ProductCodeNeededModel() { ModuleID = p.SolutionID, ModuleName = p.ModuleName });
                                        });

                                bw.RunWorkerAsync();
                            }
                            catch (Exception ex)
                            {
                                var msg = new Message()
                                    {
                                        Title = "Delete Error",
                                        MessageContents = "Error deleting product code\n" + ex.Message.ToString()
                                    };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            }
                        }
                    },
                    param => true);

                return _DeleteCommand;
            }
        }


        private void LoadUnregisteredProductCodes()
        {
        }

        /// <summary>
        /// Repeats a child's property-change name as this model's own notification.
        /// </summary>
        private void model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        public bool InstalledSelected
        {
            get { return _InstalledSelected; }
            set
            {
                _InstalledSelected = value;
                OnPropertyChanged("InstalledSelected");
            }
        }

        public bool AddSelected
        {
            get { return _AddSelected; }
            set
            {
                _AddSelected = value;
                OnPropertyChanged("AddSelected");
            }
        }


        public ICommand OverRideAllCommand
        {
            get
            {
                if (_OverRideAllCommand == null)
                    _OverRideAllCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // The override box is resolved on the calling thread; only the
                            // verification runs in the worker.
                            var box = _Container.Resolve<IOverrideCodeBox>();
                            bool status = false;

                            var bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };

                            bw.DoWork += new DoWorkEventHandler(
                            delegate(object s, DoWorkEventArgs args)
                            {
                                status = box.VerifyOverrideCode();
                            });


                            // and the completion code (UI thread) 
                            bw.RunWorkerCompleted +=new RunWorkerCompletedEventHandler(
                                delegate(object s, RunWorkerCompletedEventArgs args)
                            {
                                if (status)
                                {
                                    // After a verified override every row gets these fixed header
                                    // values, and the service then generates each row's code from
                                    // its employee ID, account number and module id.
                                    AccountNumber = "123456789";
                                    EmployeeID = "223344";
                                    foreach (var p in ProductCodesNeeded)
                                    {
                                        p.AccountNumber = AccountNumber;
                                        p.EmployeeID = EmployeeID;
                                    }

                                    var service = _Container.Resolve<IProductCodeService>();

                                    foreach (var p in ProductCodesNeeded)
                                    {
                                        // A failure for one row is swallowed and leaves that row's
                                        // code as it was, while the remaining rows are still
                                        // generated.
                                        try
                                        {
                                            var pc = service.GenerateProductCode(p.EmployeeID, p.AccountNumber, p.ModuleID);
                                            p.ProductCode = pc;
                                        }
                                        catch (Exception ex)
                                        {
                                            var test = ex.Message;
                                        }
                                    }
                                }
                            });

                            bw.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            var msg = new Message()
                                {
                                    Title = "Error",
                                    MessageContents = ex.Message
                                };

                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                    },
                    param => true);

                return _OverRideAllCommand;
            }
        }

        /// <summary>
        /// Header employee ID, which Update, Activate and the override commands copy onto every
        /// row.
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

        /// <summary>
        /// Header account number. Rows with an empty account number fall back to it when they are
        /// validated or saved, and LoadSaved overwrites it from stored entries.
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
    }
}
