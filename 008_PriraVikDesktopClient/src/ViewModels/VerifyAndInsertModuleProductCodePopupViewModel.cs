/*
 * Asks for a product code for one installing module and reports the outcome each time the popup
 * closes. The module name, GUID, check code and UnqiueID are read when the window opens and
 * closes, so they must be set before it is shown. Opening resets _Activated and looks up a stored
 * code for the GUID on a background worker, closing at once when one exists. Otherwise the user
 * types or pastes a code for ActivateCommand, or uses OverrideCommand to generate one. Both save
 * through CheckAndSaveProductCodes. The close handler publishes IndividualProductCodeIsValidEvent
 * with _Activated and UnqiueID, so each path sets the flag before it changes WindowState.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;

using PriraVik.Desktop.Client.Views;
using PriraVik.Desktop.Client.Events;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Client.ViewModels
{
        public class VerifyAndInsertModuleProductCodePopupViewModel : PopupViewModelBase, IVerifyAndInsertModuleProductCodePopupViewModel
        {
                private IEventAggregator _EventAggregator;
                private IUnityContainer _Container;
                private ILogger _Logger;
                private IUserSecurityPermissions _SecurityRegistry;
                /// <summary>
                /// Default employee ID used in code generation and in the saved record unless
                /// EmployeeID is set.
                /// </summary>
                private string _EmployeeID = "999999";
                private string _Account;
                private string _installingModule;
                /// <summary>
                /// Used both as the key for looking up stored codes and as the saved record's
                /// SolutionID.
                /// </summary>
                private string _installingModuleGUID;
                /// <summary>
                /// Passed to code generation and stored as the record's CheckDigit.
                /// </summary>
                private string _installingModuleThreeDigitCheckCode;
                private string _ProductCode;
                /// <summary>
                /// This is the flag the close handler reports. Only a successful lookup or save
                /// sets it true, and opening the window resets it to false.
                /// </summary>
                private bool _Activated = false;
                /// <summary>
                /// Returned unchanged in the close event's payload; its setter raises no change
                /// notification.
                /// </summary>
                private string _UnqiueID = "";
                private string _Message;
                private RelayCommand _ClearCommand;
                private RelayCommand _CancelCommand;
                private RelayCommand _OverrideCommand;
                private RelayCommand _PasteCommand;
                private RelayCommand _ActivateCommand;

                #region Constructor
                #region constructor

                /// <summary>
                /// The base starts the popup Closed, so nothing runs until WindowState is set to
                /// CenterOnScreeen.
                /// </summary>
                public VerifyAndInsertModuleProductCodePopupViewModel(IVerifyAndInsertModuleProductCodePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
                                                         IUserSecurityPermissions securityRegistry)
                                : base(view, container, "Enter Product Code", "Shell", "VerifyAndEnterProductCode", PopupWindowState.Closed)
                {
                        this._EventAggregator = eventaggregator;
                        this._Container = container;
                        this._Logger = logger;
                        this._SecurityRegistry = securityRegistry;
                        // These go through the property setters; setting InstallingModule also
                        // builds the prompt in Message.
                        ProductCode = "";
                        InstallingModule = "";
                        InstallingModuleGUID = "";
                        InstallingModuleThreeDigitCheckCode = "";
                        this.UnqiueID = "";
                        _Activated = false;
                        // Dispose removes this subscription and does nothing else.
                        this.PropertyChanged += VerifyAndInsertModuleProductCodePopupViewModel_PropertyChanged;
                }
                #endregion constructor

                public void Dispose()
                {
                        this.PropertyChanged -= VerifyAndInsertModuleProductCodePopupViewModel_PropertyChanged;
                }
                #endregion Constructor

                #region Events
                private void VerifyAndInsertModuleProductCodePopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
                {
                        // Every close publishes the flag as the last lookup, save or cancel left
                        // it, together with the unique ID.
                        if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Closed)
                        {
                                this._EventAggregator.GetEvent<IndividualProductCodeIsValidEvent>().Publish(new ProductCodePayload { Activated = this._Activated, UniqueID = this._UnqiueID });
                                return;
                        }
                        //On Open or visable we need to check the status of the Activated flag and load a Product Code just like existing code
                        if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.CenterOnScreeen)
                        {
                                // Reset on each opening so that success from an earlier showing is
                                // not reported for this one.
                                this._Activated = false;
                                BackgroundWorker worker = new BackgroundWorker();
                                worker.WorkerReportsProgress = true;
                                worker.WorkerSupportsCancellation = false;

                                // The lookup runs off the UI thread. When it finds a code it sets
                                // ProductCode, Account and WindowState there, so those
                                // notifications and the close event are raised on the worker
                                // thread.
                                worker.DoWork += (s, args) =>
                                {
                                        this.LoadAndCheckProductCode();
                                };

                                worker.RunWorkerCompleted += (s, args) =>
                                {
                                        // RunWorkerCompleted runs back on the thread that started
                                        // the worker, after DoWork has finished.
                                        System.Threading.Thread.Sleep(100);
                                        //Close the window if the product code could be auto-loaded
                                        if (this._Activated)
                                                this.WindowState = PopupWindowState.Closed;
                                };

                                worker.RunWorkerAsync();

                        }
                }
                #endregion Events

                /// <summary>
                /// Attempts to load and check product based on the SolutionID.  If it can load it, it returns true otherwise false
                /// </summary>
                /// <returns></returns>
                public bool LoadAndCheckProductCode()
                {
                        try
                        {
                                IProductCodeProvider productcodeprovider = this._Container.Resolve<IProductCodeProvider>();
                                // Looks up stored codes by module GUID and uses only the first
                                // match; for example, two rows for the GUID give the first row's
                                // code and account number.
                                List<ProductCodes> codes = productcodeprovider.Get(this._installingModuleGUID);
                                if (codes.Count > 0)
                                {
                                        ProductCode = codes[0].ProductCode;
                                        Account = codes[0].AccountNumber;
                                        this._Activated = true;
                                        // The flag is set first, so the close event raised here
                                        // reports activation.
                                        this.WindowState = PopupWindowState.Closed;
                                        return true;
                                }
                                else
                                        return false;
                        }
                        catch (Exception ex)
                        {
                        }
                        // Reached after an exception; like the no-match case, it returns false
                        // without showing a message.
                        return false;
                }
                #region ICommand
                /// <summary>
                /// Clears the product code and the account number
                /// </summary>
                public ICommand ClearCommand
                {
                        get
                        {
                                if (_ClearCommand == null)
                                {
                                        _ClearCommand = new RelayCommand(param =>
                                                                                          {
                                                                                                  // FocusStart drops now and is raised again after a
                                                                                                  // 100 ms background pause, so the view sees a
                                                                                                  // false-to-true change after the cleared values are
                                                                                                  // applied.
                                                                                                  this.FocusStart = false;

                                                                                                  ProductCode = "";
                                                                                                  Account = "";

                                                                                                  System.ComponentModel.BackgroundWorker bgw = new System.ComponentModel.BackgroundWorker();
                                                                                                  bgw.WorkerReportsProgress = true;
                                                                                                  bgw.WorkerSupportsCancellation = false;

                                                                                                  bgw.DoWork += (s, sargs) =>
                                                                                                  {
                                                                                                          // The worker only waits; its completion handler sets
                                                                                                          // the focus flag back on the UI thread.
                                                                                                          System.Threading.Thread.Sleep(100);
                                                                                                  };

                                                                                                  bgw.RunWorkerCompleted += (s, sargs) =>
                                                                                                  {
                                                                                                          this.FocusStart = true;
                                                                                                  };

                                                                                                  bgw.RunWorkerAsync();

                                                                                          },
                                                                                          param => true);
                                }

                                return _ClearCommand;
                        }
                }

                /// <summary>
                /// Closes the popup without activating the module
                /// </summary>
                public ICommand CancelCommand
                {
                        get
                        {
                                if (_CancelCommand == null)
                                {
                                        _CancelCommand = new RelayCommand(param =>
                                        {
                                                // Cleared explicitly so that a cancelled window
                                                // never reports the module as activated.
                                                this._Activated = false;
                                                this.WindowState = PopupWindowState.Closed;
                                        },
                                        param => true);
                                }

                                return _CancelCommand;
                        }
                }

                /// <summary>
                /// Verifies an override code and, if accepted, generates and saves a product code for the module
                /// </summary>
                public ICommand OverrideCommand
                {
                        get
                        {
                                if (_OverrideCommand == null)
                                {
                                        _OverrideCommand = new RelayCommand(param =>
                                        {
                                                try
                                                {
                                                        // Account is set to this fixed value before a code
                                                        // is generated, so the generated code is built for
                                                        // it rather than for what the user typed.
                                                        Account = "123456789";
                                                        ProductCode = "";

                                                        IProductCodeService productcodeservice = this._Container.Resolve<IProductCodeService>();
                                                        // If the service is not available, the command stops
                                                        // after showing an error, with Account already
                                                        // changed and ProductCode cleared.
                                                        if (productcodeservice == null)
                                                        {
                                                                Message msg = new Message { Title = "Error", MessageContents = "Product Code Service could not be resolved" };
                                                                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                                                return;
                                                        }

                                                        // Written by DoWork and read in the completion
                                                        // handler, which runs only after DoWork has
                                                        // finished.
                                                        string pCode = "";

                                                        // The override box is resolved on the UI thread; its
                                                        // VerifyOverrideCode call then runs on the worker.
                                                        IOverrideCodeBox verify = this._Container.Resolve<IOverrideCodeBox>();
                                                        BackgroundWorker worker = new BackgroundWorker();
                                                        worker.WorkerReportsProgress = true;
                                                        worker.WorkerSupportsCancellation = false;
                                                        bool ovrRide = false;

                                                        worker.DoWork += (s, args) =>
                                                        {
                                                                ovrRide = verify.VerifyOverrideCode();
                                                                // A code is generated whether or not the override is
                                                                // accepted; the completion handler keeps it only
                                                                // when ovrRide is true.
                                                                pCode = productcodeservice.GenerateProductCodeWithCheckDigits(this.EmployeeID, this.Account, this._installingModuleThreeDigitCheckCode);
                                                        };

                                                        // Runs on the UI thread, where the command started
                                                        // the worker, and applies the result there.
                                                        worker.RunWorkerCompleted += (s, args) =>
                                                        {

                                                                if (ovrRide)
                                                                {
                                                                        // An account that is null or shorter than nine
                                                                        // characters after trimming, such as "1234", is
                                                                        // replaced with the fixed value before saving.
                                                                        if (this.Account == null || this.Account.Trim().Length < 9)
                                                                                this.Account = "123456789";
                                                                        this.ProductCode = pCode;
                                                                        // Saving validates the generated code again; only a
                                                                        // successful save sets the flag and closes, so the
                                                                        // close event reports activation.
                                                                        bool saved = this.CheckAndSaveProductCodes();
                                                                        if (saved)
                                                                        {
                                                                                this._Activated = true;
                                                                                this.WindowState = PopupWindowState.Closed;
                                                                        }
                                                                }
                                                                else
                                                                {
                                                                        // A rejected override leaves the window open with
                                                                        // the code cleared and Account at the fixed value.
                                                                        ProductCode = "";
                                                                }
                                                        };

                                                        worker.RunWorkerAsync();

                                                }
                                                catch (Exception ex)
                                                {
                                                }
                                        },
                                        param => true);
                                }

                                return _OverrideCommand;
                        }
                }

                public string InstallingModuleThreeDigitCheckCode
                {
                        get { return _installingModuleThreeDigitCheckCode; }
                        set
                        {
                                this._installingModuleThreeDigitCheckCode = value;
                                OnPropertyChanged("InstallingModuleThreeDigitCheckCode");
                        }
                }

                public string InstallingModuleGUID
                {
                        get { return this._installingModuleGUID; }
                        set
                        {
                                this._installingModuleGUID = value;
                                OnPropertyChanged("InstallingModuleGUID");
                        }
                }

                public string InstallingModule
                {
                        get { return this._installingModule; }
                        set
                        {
                                this._installingModule = value;
                                OnPropertyChanged("InstallingModule");
                                // Message follows InstallingModule: "Reports" gives "Please enter
                                // a product code for the `Reports` module".
                                setMessage();
                        }
                }

                public ICommand PasteCommand
                {
                        get
                        {
                                if (_PasteCommand == null)
                                {
                                        _PasteCommand = new RelayCommand(param =>
                                        {
                                                // Replaces the code with the clipboard's text as it
                                                // stands; nothing is checked until activation.
                                                ProductCode = System.Windows.Clipboard.GetText();
                                        },
                                        param => true);
                                }

                                return _PasteCommand;
                        }
                }

                public string UnqiueID
                {
                        get { return this._UnqiueID; }
                        set
                        {
                                this._UnqiueID = value;
                        }
                }

                public ICommand ActivateCommand
                {
                        get
                        {
                                if (_ActivateCommand == null)
                                {
                                        _ActivateCommand = new RelayCommand(param =>
                                        {
                                                // Null code or account become empty strings, so the
                                                // record built for validation never holds null for
                                                // them.
                                                if (ProductCode == null)
                                                        ProductCode = "";

                                                if (Account == null)
                                                        Account = "";

                                                // When the save fails, CheckAndSaveProductCodes has
                                                // already shown why, so the window stays open for
                                                // another try.
                                                bool saved = CheckAndSaveProductCodes();

                                                if (saved)
                                                {
                                                        this._Activated = true;
                                                        this.WindowState = PopupWindowState.Closed;
                                                }

                                        },
                                        param => true);
                                }
                                return _ActivateCommand;
                        }
                }
                #endregion ICommand

                #region Properites

                private void setMessage()
                {
                        this.Message = "Please enter a product code for the `" + this.InstallingModule + "` module";
                }

                public String Message
                {
                        get { return _Message; }
                        set
                        {
                                this._Message = value;
                                this.OnPropertyChanged("Message");
                        }
                }

                public String Account
                {
                        get { return _Account; }
                        set
                        {
                                this._Account = value;
                                this.OnPropertyChanged("Account");
                        }
                }

                /// <summary>
                /// Can replace the default ID; it is read when a code is generated and when the
                /// record is saved.
                /// </summary>
                public string EmployeeID
                {
                        get { return _EmployeeID; }
                        set
                        {
                                this._EmployeeID = value;
                                this.OnPropertyChanged("EmployeeID");
                        }
                }

                public String ProductCode
                {
                        get { return _ProductCode; }
                        set
                        {
                                this._ProductCode = value;
                                this.OnPropertyChanged("ProductCode");
                        }
                }

                #endregion Properites

                //Checks to see if the product code matches the AccountNumber, SolutionGUID and EmployeeID, and saves it if it does
                private bool CheckAndSaveProductCodes()
                {
                        // Builds one record from the current fields, validates it, and inserts it
                        // only if it is valid. Each failure publishes a DisplayMessageEvent and
                        // returns false, and callers set the flag and close only on true.
                        ProductCodes product = new ProductCodes();
                        product.AccountNumber = this.Account;
                        product.EmployeeID = this.EmployeeID;
                        product.ProductCode = this.ProductCode;
                        product.SolutionID = this._installingModuleGUID;
                        product.ModuleName = this._installingModule;
                        product.CheckDigit = this._installingModuleThreeDigitCheckCode;

                        // Only an empty name is replaced, for example code "ABC" gives "Unknown
                        // ABC"; a null name stays null.
                        if (product.ModuleName == "")
                                product.ModuleName = "Unknown " + product.ProductCode;

                        IProductCodeService productValidationService = this._Container.Resolve<IProductCodeService>();
                        if (productValidationService == null)
                        {
                                Message msg = new Message { Title = "Error", MessageContents = "Product Code Service could not be resolved" };
                                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                return false;
                        }

                        IProductCodeProvider database = this._Container.Resolve<IProductCodeProvider>();
                        if (database == null)
                        {
                                Message msg = new Message { Title = "Error", MessageContents = "Product code database provider could not be resolved." };
                                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                return false;
                        }

                        bool valid = productValidationService.ValidateProductCode(product);
                        if (valid)
                        {
                                // The record is inserted only after validation passes.
                                database.Insert(product);
                                return true;
                        }
                        else
                        {
                                // Names the module in the activation error shown to the user.
                                string mymessage = "The following features could not activate:\n\n" + this._installingModule + "\n\n";
                                mymessage += "Please verify that the product code is entered correctly\nand that the Employee ID and Account Number match the \nentered product code.";
                                Message msg = new Message { Title = "Activation Error", MessageContents = mymessage };
                                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                return false;
                        }

                }
        }
}
