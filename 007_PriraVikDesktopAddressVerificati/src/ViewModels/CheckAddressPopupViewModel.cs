/*
 * Runs one address check for a popup window and turns the reply into a list of choices the user
 * picks from. CheckAddress opens a status dialog and calls the verification service on a
 * BackgroundWorker. It then closes the dialog and assigns Results, whose setter rebuilds Addresses
 * and may rewrite Error. The first row is the address as sent, followed by each non-blank reply
 * address. Choosing a row publishes an AddressFormClosedEvent tagged with JobID and hides the
 * window; hiding, closing or minimizing while the status is still Cancel publishes a cancel
 * payload instead.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.AddressVerification.Events;
using PriraVik.Desktop.AddressVerification.Models;
using PriraVik.Desktop.AddressVerification.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;

namespace PriraVik.Desktop.AddressVerification.ViewModels
{
    /// <summary>
    /// Reports its outcome through AddressFormClosedEvent on the event aggregator, while the status
    /// dialog open and cancel events bracket the background call.
    /// </summary>
    public class CheckAddressPopupViewModel : PopupViewModelBase, ICheckAddressPopupViewModel
    {
        #region Variables
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// _JobID identifies this popup's request in both kinds of AddressFormClosedPayload; it is
        /// separate from the per-call processID that pairs the status dialog events.
        /// </summary>
        private string _JobID;
        /// <summary>
        /// Read by the close handler to decide whether a cancel message still has to be sent.
        /// </summary>
        private AddressVerificationSelection _Status;
        private AddressVerificationReply _Results;
        private string _Error;
        /// <summary>
        /// Backs the Address property, but CheckAddress writes the field directly, so no Address
        /// change notification is raised there.
        /// </summary>
        private Address _address;
        private ObservableCollection<VerifiedAddressItem> _Addresses;
        #endregion

        #region Constructor
        public CheckAddressPopupViewModel(ICheckAddressPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Address Verification Results", "Address Checker", "AddressVerificationResults", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // A fresh GUID for each view model; the close handler publishes nothing when JobID is
            // null or blank.
            JobID = Guid.NewGuid().ToString();
            // Cancel is the starting state so that closing the window without a selection is
            // reported as a cancel; only SelectCommand changes it.
            _Status = AddressVerificationSelection.Cancel;

            // Listening to its own PropertyChanged lets a WindowState change from any source drive
            // the cancel message.
            base.PropertyChanged += new PropertyChangedEventHandler(CheckAddressPopupViewModel_PropertyChanged);
        }
        #endregion
        #region Methods
        void CheckAddressPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each closing state (CancelCommand's Hidden, the frame's X Closed, the shell's
            // Minimized) answers once: the popup leaves the screen on the first.
            if (e.PropertyName == "WindowState")
            {
                // if we are closing the window, but we never got a selection...
                if ((WindowState == PopupWindowState.Hidden || WindowState == PopupWindowState.Closed || WindowState == PopupWindowState.Minimized) && JobID != null && JobID.Trim() != "" && _Status == AddressVerificationSelection.Cancel)
                {
                    // send a cancel message to update the listener that we were closed
                    PublisCancel();
                }
            }
        }

        public void CheckAddress(Address address, AddressVerificationMatchType directionalAccuracy, AddressVerificationMatchType streetAccuracy)
        {
            
            try
            {
                IAddressVerificationService check = _Container.Resolve<IAddressVerificationService>();

                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;

                _address = address;

                // Null Company and Address2 are replaced with empty strings in the caller's own
                // Address object, and that same object later becomes the original row.
                if (_address.Company == null) _address.Company = "";
                if (_address.Address2 == null) _address.Address2 = "";

                //could be many transactions going at once, give it our own reference number
                string processID = Guid.NewGuid().ToString();

                // processID pairs this StatusDialogOpen with the StatusDialogCanceled in the
                // completion handler, so concurrent checks close only their own dialog;
                // AllowCancel false keeps the user from abandoning the check there.
                OpenStatusEvent status = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Checking Address",
                    Title = "Checking Address"
                };

                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(status);
                
                // Captured by both lambdas: DoWork fills it on a worker thread, and
                // RunWorkerCompleted reads it after DoWork ends, on the starting thread when that
                // thread has a synchronization context.
                AddressVerificationReply reply = null;

                worker.DoWork += (object s, DoWorkEventArgs args) =>
                {
                    // If the service throws here, reply stays null and the exception lands in
                    // args.Error, which the completion handler does not read, so it shows up as an
                    // unknown error.
                    reply = check.CheckAddress(address, directionalAccuracy, streetAccuracy);
                };

                worker.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
                {
                    // Set before Results because assigning Results runs LoadResults, which may
                    // replace this text.
                    Error = reply != null ? reply.NotificationsToString : null;

                    // close the busy indicator
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel()
                    {
                        JobGUID = processID
                    });

                    if (reply != null && reply.Error)
                    {
                        //nothing, we will show all the address results
                    }
                    else
                    {
                        // Example: with a null reply, Error is null and appending yields "\nAn
                        // unknown error has occurred." because null concatenates as an empty
                        // string.
                        if (reply == null)
                        {
                            Error += "\nAn unknown error has occurred.";
                        }
                    }
                    // Assigning through the property raises the Results notification and rebuilds
                    // Addresses.
                    Results = reply;
                };

                worker.RunWorkerAsync();
                
            }
            catch (Exception ex)
            {
                // Only the synchronous setup, such as resolving the service or publishing the open
                // event, can land here; failures inside DoWork do not reach this catch.
                string msg = "Error checking address.\n";
                FormatException(ex, ref msg);
                Error =  msg;
            }
        }

        /// <summary>
        /// Appends each message and then recurses into InnerException. For example, outer "A" with
        /// inner "B" turns "Error checking address.\n" into "Error checking address.\nA\nB\n".
        /// </summary>
        private void FormatException(Exception e, ref string msg)
        {
            if (msg == null) msg = "";

            if (e != null)
            {
                msg += e.Message + "\n";
            }

            if (e.InnerException != null) FormatException(e.InnerException, ref msg);
        }

        /// <summary>
        /// Rebuilds Addresses from Results: it clears the list, adds the original address as the
        /// first row, then adds one row per non-blank reply address. Along the way it gathers
        /// distinct ChangesDisplay texts into a confirmation message in Error.
        /// </summary>
        private void LoadResults()
        {
            // Created once and afterwards cleared and refilled, so a bound view keeps the same
            // collection instance.
            if (Addresses == null) Addresses = new ObservableCollection<VerifiedAddressItem>();

            
            //need to add in the original address
            //So we can send it back to the host system

            Addresses.Clear();

            // A null Results leaves Addresses empty and Error untouched.
            if (Results == null) return;

            List<string> displays = new List<string>();
            TextInfo tp = new CultureInfo("en-US", false).TextInfo;
            string All = "";

            // An error reply shows its notifications and adds no rows, not even the original.
            if (Results.Error)
            {
                Error = "Error\n" + Results.NotificationsToString;
            }
            else
            {
                if (Address != null)
                {
                    VerifiedAddress oa = new VerifiedAddress();
                    oa.Address1 = Address.Address1;
                    oa.Address2 = Address.Address2;
                    oa.Company = Address.Company;
                    oa.City = Address.City;
                    oa.Country = Address.Country;
                    oa.DeliveryPointValidation = DeliveryPointValidation.Unknown;
                    // The original row gets a fresh ID that matches no reply address; selecting
                    // it answers ADDRESS_ORIGINAL.
                    oa.ID = Guid.NewGuid().ToString();
                    oa.OriginalAddress1 = _address.Address1;
                    oa.OriginalAddress2 = _address.Address2;
                    oa.OriginalCity = _address.City;
                    oa.OriginalCountry = _address.Country;
                    oa.OriginalResidential = _address.Residential;
                    oa.OriginalState = _address.State;
                    oa.OriginalZip = _address.PostalCode;

                    // Only a residential original gets ResidentialStatus set; otherwise it keeps
                    // the type's default.
                    if (Address.Residential) oa.ResidentialStatus = ResidentialType.Residential;

                    oa.State = Address.State;
                    oa.Zip = Address.PostalCode;
                    oa.OriginalAddress = true;

                    Addresses.Add(new VerifiedAddressItem(oa, 0));
                }

                // Blank reply addresses are not listed, but their ChangesDisplay still feeds the
                // message built below.
                foreach (AddressVerificationAddress na in Results.Addresses)
                {
                    //remove the blank address returned
                    if ((na.address1 == null || na.address1.Trim() == "") && (na.address2 == null || na.address2.Trim() == "")) { }
                    else
                    {
                        VerifiedAddress va = new VerifiedAddress();
                        va.Address1 = na.address1;
                        va.Address2 = na.address2;
                        va.ChangesMade = na.changesMade;
                        // Company is copied from the submitted address rather than from the reply.
                        va.Company = _address.Company;
                        va.City = na.city;
                        va.Country = na.country;
                        va.DeliveryPointValidation = na.deliveryPointValidation;
                        // The reply's UniqueID becomes the row ID, which is how SelectCommand
                        // finds the matching reply address again.
                        va.ID = na.UniqueID;
                        va.InsufficientData = na.InsufficientData;
                        va.OnlyNormalized = na.OnlyNormalized;
                        va.OriginalAddress1 = _address.Address1;
                        va.OriginalAddress2 = _address.Address2;
                        va.OriginalCity = _address.City;
                        va.OriginalCountry = _address.Country;
                        va.OriginalResidential = _address.Residential;
                        va.OriginalState = _address.State;
                        va.OriginalZip = _address.PostalCode;
                        va.ResidentialStatus = na.residentialStatus;
                        va.Score = na.Score;
                        va.State = na.state;
                        va.Zip = na.zip;

                        Addresses.Add(new VerifiedAddressItem(va, 0));
                    }

                    //build the changes into the display
                    if (na.ChangesDisplay != null)
                    {

                        // A ChangesDisplay text already seen is skipped, so addresses that share
                        // the same change text add it once.
                        if (!displays.Contains(na.ChangesDisplay))
                        {
                            displays.Add(na.ChangesDisplay);

                            string[] items = na.ChangesDisplay.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string x in items)
                            {
                                string k = x.Trim().ToLower();
                                // Lowercasing first matters because ToTitleCase leaves
                                // all-uppercase words unchanged; " STREET NAME CORRECTED" becomes
                                // "Street Name Corrected".
                                k = tp.ToTitleCase(k);
                                All += k + "\n";
                            }
                        }
                    }

                }

            }

            // Any gathered change text replaces whatever Error held, including the text set in the
            // completion handler.
            if (All.Length > 0)
            {
                All = "Please confirm the address with the recipient prior to shipping.\n" + All;
                Error = All;
            }
        }

        /// <summary>
        /// Sends a null Address with the current _Status, which is still Cancel whenever the close
        /// handler calls this.
        /// </summary>
        private void PublisCancel()
        {
            _EventAggregator.GetEvent<AddressFormClosedEvent>().Publish(
                new AddressFormClosedPayload()
                {
                    Address = null,
                    Messages = "Canceled",
                    JobID = _JobID,
                    Status = _Status                    
                });

        }
        #endregion
        #region Parameters
        /// <summary>
        /// The setter lets a caller replace the generated ID; setting it blank turns off the cancel
        /// message on close.
        /// </summary>
        public string JobID
        {
            get { return _JobID; }
            set { _JobID = value; }
        }

        public AddressVerificationReply Results
        {
            get { return _Results; }
            set
            {
                _Results = value;
                // Listeners are notified before LoadResults runs, so at that moment Addresses
                // still holds the previous rows.
                base.OnPropertyChanged("Results");

                //load addresses
                LoadResults();

                
            }
        }

        public string Error
        {
            get { return _Error; }
            set
            {
                _Error = value;
                base.OnPropertyChanged("Error");
            }
        }

        public Address Address
        {
            get { return _address; }
            set
            {
                _address = value;
                base.OnPropertyChanged("Address");
            }
        }

        public ObservableCollection<VerifiedAddressItem> Addresses
        {
            get { return _Addresses; }
            set
            {
                _Addresses = value;
                base.OnPropertyChanged("Addresses");
            }
        }
        #endregion
        #region Commands
        private RelayCommand _CancelCommand;

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand((param) =>
                    {
                        // Hiding publishes the cancel.
                        WindowState = PopupWindowState.Hidden;
                    },
                    (param) => true);
                }
                return _CancelCommand;
            }
        }

        private RelayCommand _SelectCommand;

        public ICommand SelectCommand
        {
            get
            {
                if (_SelectCommand == null)
                {
                    // A parameter that is not a VerifiedAddressItem is ignored, and the window
                    // stays open.
                    _SelectCommand = new RelayCommand((param) =>
                    {
                        if (param != null && param is VerifiedAddressItem)
                        {
                            VerifiedAddressItem v = (VerifiedAddressItem)param;

                            // Moving _Status off Cancel before the window is hidden keeps the
                            // close handler from also publishing a cancel.
                            _Status = v.Address.OriginalAddress ? AddressVerificationSelection.ADDRESS_ORIGINAL : AddressVerificationSelection.Select;

                            // Sends the reply's own AddressVerificationAddress whose UniqueID
                            // matches, not the displayed copy; the original row sends no address.
                            // If nothing else matches, no message is sent and the window just closes.
                            if (Results != null && (v.Address.OriginalAddress || Results.Addresses.Count(k => k.UniqueID == v.Address.ID) > 0))
                            {
                                _EventAggregator.GetEvent<AddressFormClosedEvent>().Publish(
                                new AddressFormClosedPayload()
                                {
                                    Address = Results.Addresses.FirstOrDefault(k => k.UniqueID == v.Address.ID),
                                    Messages = "Selected",
                                    JobID = _JobID,
                                    Status = _Status
                                });
                            }

                            WindowState = PopupWindowState.Hidden;
                        }
                    },
                    (param) => true);
                }
                return _SelectCommand;
            }
        }
        #endregion
    }

}
