/*
 * Backs a popup that shows the tracking results for one shipment and lets the user print, copy,
 * set up an alert or request delivery documents for the selected reply. Every command acts on
 * SelectedResult, which moves to the first reply whenever a non-empty list is assigned to
 * TrackingResults. Work outside the popup is requested by publishing events on the event
 * aggregator: printing, the alert dialog, the freight documents popup or a SPOD download. The view
 * model does not carry these out itself. The web service settings are read once in the constructor
 * and handed on to the freight dialog.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;

using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Events;

using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.Desktop.Tracking.Models;

using PriraVik.Desktop.Tracking.Views;

using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Drawing;
using PdfSharp;
using WebServiceSettings = PriraVik.Client.Infrastructure.Settings.WebServiceSettings;


namespace PriraVik.Desktop.Tracking.ViewModels
{
    /// <summary>
    /// A customized popup window to display the results of a single tracking number
    /// </summary>
    public class TrackingSingleViewModel : PopupViewModelBase, ITrackingSingleViewModel
    {
        #region private members
        /// <summary>
        /// Folder for downloaded documents. An empty value means no folder has been chosen; the
        /// SPOD command then uses a folder under the user's documents for freight replies.
        /// </summary>
        private string _SPODDownloadPath;
        private List<TrackReply> _TrackingResults;
        private TrackReply _SelectedResult;
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;
        private WSSettings _webServiceSettings;        
        #endregion





        #region constructors
        public TrackingSingleViewModel(ITrackSingleView view, IEventAggregator eventaggregator, IUnityContainer container,
                                        ILogger logger, IUserSecurityPermissions securityRegistry) :
            base(view as IView, container, "Tracking Results", "Tracking", "TrackingResults", PopupWindowState.Normal)  //just place holders
        {
            _eventaggregator = eventaggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;

            // This is set through the property so the view is notified of the initial empty value.
            this.SPODDownloadPath = "";            
            _webServiceSettings = WebServiceSettings.GetSettings(_container);
        }
        #endregion

        #region public properties
        public string SPODDownloadPath
        {
            get { return _SPODDownloadPath; }
            set
            {
                _SPODDownloadPath = value;
                // Inside the setter the current method is named "set_SPODDownloadPath", so
                // Substring(4) removes "set_" and raises PropertyChanged for "SPODDownloadPath".
                // This keeps the notification in step with the property name if the property is
                // renamed.
                base.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        

        public List<TrackReply> TrackingResults
        {
            get { return _TrackingResults; }
            set
            {
                _TrackingResults = value;
                base.OnPropertyChanged("TrackingResults");

                // A non-empty list selects its first reply; a null or empty list leaves the
                // previous selection unchanged.
                if (_TrackingResults != null && _TrackingResults.Count > 0)
                    SelectedResult = _TrackingResults[0];
            }
        }

        public TrackReply SelectedResult
        {
            get { return _SelectedResult; }
            set
            {
                _SelectedResult = value;
                base.OnPropertyChanged("SelectedResult");
            }
        }
        #endregion

        #region commands               
        /// <summary>
        /// Each command is created on first access, and the same instance is returned afterwards;
        /// every command here reports that it can always execute.
        /// </summary>
        RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    // Closing is requested by setting the base class window state, not by closing
                    // the view directly.
                    _CloseCommand = new RelayCommand(
                        param => {   base.WindowState = PopupWindowState.Closed;  },
                        param => true);
                }
                return _CloseCommand;
            }            
        }

        RelayCommand _PrintCommand;
        public ICommand PrintCommand
        {
            get
            {
                if (_PrintCommand == null)
                {
                    _PrintCommand = new RelayCommand(
                        param =>
                        { 
                            // The first row is a TrackScans with only EventDescription set, used
                            // as a heading that carries the tracking number. The selected reply's
                            // scans follow in their existing order.
                            List<object> listofobjects = new List<object>();

                            TrackScans toss = new TrackScans();
                            toss.EventDescription = "Tracking : " + _SelectedResult.TrackingNumber;
                            listofobjects.Add(toss);

                            foreach (TrackScans ts in _SelectedResult.Scans.Scans)
                            {
                                listofobjects.Add(ts);
                            }

                            // No data table or single item is given; the list, the ListOf print
                            // type and the TrackScans export type together describe what to print.
                            PriraVik.Client.Infrastructure.Events.PrintEvent printevent = new Client.Infrastructure.Events.PrintEvent();
                            printevent.DataTableToExport = null;
                            printevent.ExportType = typeof(TrackScans);
                            printevent.ItemToExport = null;
                            printevent.ItemsToExport = listofobjects;
                            printevent.PrintObjectType = Client.Infrastructure.Events.PrintEvent.PrintTypes.ListOf;
                            _eventaggregator.GetEvent<PrintRequested>().Publish(printevent);
                        },
                        param => true);
                }
                return _PrintCommand;
            }
        }

        /// <summary>
        /// Setup a Alert or follow for the current selected tracking result
        /// </summary>
        RelayCommand _ShipAlertCommand;
        public ICommand ShipAlertCommand
        {
            get
            {
                if (_ShipAlertCommand == null)
                {
                    _ShipAlertCommand = new RelayCommand(
                        param => {  
                                    // Nothing is published when no result is selected.
                                    if (_SelectedResult != null)
                                    {
                                        TrackingNotificationEventArgs args = new TrackingNotificationEventArgs();
                                        args.Alert = new ShipAlert();
                                        args.Alert.TrackingNumber = _SelectedResult.TrackingNumber;

                                        // Name and email are filled only when a sender service
                                        // resolves and has a current sender; otherwise the alert
                                        // carries only the tracking number.
                                        ICurrentSender sndr = _container.Resolve<ICurrentSender>();
                                        if (sndr != null)
                                            if (sndr.CurrentSender != null)
                                                {
                                                    args.Alert.Name = sndr.CurrentSender.Contact;
                                                    args.Alert.Email = sndr.CurrentSender.Email.Address;
                                                }


                                        //this is kind of hacky, but I need to send the tracking number to a dialog and I
                                        // I dont want to package another view, we can use the Notification eventaggregator and pass along the alert.
                                        _eventaggregator.GetEvent<TrackingNotificationDisplayRequested>().Publish(args);  
                                    }
                                 },
                        param => true);
                }
                return _ShipAlertCommand;
            }            
        }


        RelayCommand _SPODCommand;
        public ICommand SPODCommand
        {
            get
            {
                if (_SPODCommand == null)
                {
                    _SPODCommand = new RelayCommand(
                        param => {
                            SPODEventArgs args = new SPODEventArgs();
                            FreightDocumentsPopupViewModel freightdialog = _container.Resolve<FreightDocumentsPopupViewModel>();
                            bool freight = false;

                            List<SPODData> data = new List<SPODData>();
                            // CheckForFreight adds one SPODData for a non-null selection, so data
                            // holds at most one entry.
                            freight = CheckForFreight(SelectedResult, data);
                            if (freight) 
                            {
                                if (_SPODDownloadPath == "")
                                {
                                   // The default is written to the field directly, bypassing the
                                   // setter, so no property change is raised. It ends with a
                                   // separator so that file names can be appended directly.
                                   _SPODDownloadPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\PriraVikSPODs\";
                                }

                                // The freight popup receives an empty account list, the chosen
                                // folder, the single data entry and a one-item result collection
                                // built from the selection.
                                freightdialog.Accounts = new ObservableCollection<ThirdPartyAccount>();
                                freightdialog.FreightDocumentPath = _SPODDownloadPath;
                                
                                freightdialog.data = data.ToArray();
                                freightdialog.webSvcSettings = _webServiceSettings;
                                freightdialog.CalledFromPopupView = true;

                                TrackResultItem item = new TrackResultItem(SelectedResult, null);
                                ObservableCollection<TrackResultItem> coll = new ObservableCollection<TrackResultItem>();
                                coll.Add(item);
                                freightdialog.Items = coll;                                
                                _eventaggregator.GetEvent<OpenPopupWindow>().Publish(freightdialog);
                            }
                            else
                            {
                                //show the window, since we are not freight
                                args.TrackingNumber = SelectedResult.TrackingNumber;
                                // Non-freight replies go through the SPOD request event instead.
                                // StoragePath may still be empty here, because the default folder
                                // is applied only on the freight branch.
                                args.ShipDate = SelectedResult.ShipDate;
                                args.UniqueID = SelectedResult.UniqueIdentifier;

                                args.Display = true;    //we can set this to false if we have the pieces for background processing
                                args.StoragePath = _SPODDownloadPath;

                                _eventaggregator.GetEvent<SPODRequested>().Publish(args);
                            }
                        },
                        param => true);
                }
                return _SPODCommand;
            }
        }


        /// <summary>
        /// Use to determine if we need to display the freight documents (surrogate POD/BOL) popup
        /// </summary>
        static private bool CheckForFreight(TrackReply tr, List<SPODData> data)
        {
            bool freight = false;

            if (tr != null)
            {
                //add it to the data list
                SPODData sp = new SPODData();
                sp.TrackingNumber = tr.TrackingNumber;
                sp.ShipDate = tr.ShipDate;

                data.Add(sp);

                if (tr.CarrrierCode.ToUpper() == PriraVikCarrier.FXFR.ToString())
                {
                    if (tr.SignatureProofOfDelivery.Available || tr.BillOfLading.Available)
                    {
                        freight = true;
                    }
                }
            }

            return freight;
        }

        /// <summary>
        /// Makes s exactly length characters, by cutting longer text or adding trailing spaces. For
        /// example, "Date" with length 20 becomes "Date" followed by 16 spaces.
        /// </summary>
        void FormatString(ref string s, int length)
        {
            if (s.Length > length)
                s = s.Substring(0, length);
            else
            {
                while (s.Length < length)
                    s = s + " ";
            }
        }

        RelayCommand _CopyCommand;
        public ICommand CopyCommand
        {
            get
            {
                if (_CopyCommand == null)
                {
                    _CopyCommand = new RelayCommand(
                        param => {
                                    if (_SelectedResult != null)
                                    {
                                        // Builds a plain-text summary: header lines first, then a
                                        // fixed-width scan table framed by dashed lines.
                                        string s = _SelectedResult.TrackingNumber + "\n";
                                        s = s + "Ship Date: " + _SelectedResult.ShipDate.ToString() + "\n";
                                        s = s + "Delivery Date: " + _SelectedResult.ActualDeliveryDate.ToString() + "\n";
                                        s = s + "Delivered: " + _SelectedResult.Delivered.ToString() + "\n";

                                        //scans
                                        s += "Scans\n---------------------------------\n";

                                        string col0 = "Date";
                                        string col1 = "Location";
                                        string col2 = "Details";
                                        string col3 = "Exception Details";
                                        string col4 = "Exception Code";
                                        
                                        // Column widths of 20, 30, 30, 30 and 20 make every header
                                        // and scan row exactly 130 characters before the newline,
                                        // so the columns line up in a fixed-width font.
                                        FormatString(ref col0, 20);
                                        FormatString(ref col1, 30);
                                        FormatString(ref col2, 30);
                                        FormatString(ref col3, 30);
                                        FormatString(ref col4, 20);
                                        s = s + col0 + col1 + col2 + col3 + col4 + "\n";

                                        foreach (TrackScans scan in _SelectedResult.Scans.Scans)
                                        {
                                            string sc0 = "";
                                            // A scan without a date gets an empty first column
                                            // padded to 20 spaces. A dated scan gives 16
                                            // characters in month.day.year hour:minute form, plus
                                            // 4 spaces of padding.
                                            if( scan.ScanDate.HasValue)
                                                sc0 = scan.ScanDate.Value.ToString("MM.dd.yyyy HH:mm");

                                            string sc1 = scan.Location;
                                            string sc2 = scan.EventDescription;
                                            string sc3 = scan.StatusExceptionDescription;
                                            string sc4 = scan.SatusExceptionCode;
                                            
                                            FormatString(ref sc0, 20);
                                            FormatString(ref sc1, 30);
                                            FormatString(ref sc2, 30);
                                            FormatString(ref sc3, 30);
                                            FormatString(ref sc4, 20);
                                            
                                            s = s + sc0 + sc1 + sc2 + sc3 + sc4 + "\n";
                                        }

                                        s += "---------------------------------\n";

                                        // Replaces the clipboard contents with the finished text.
                                        Clipboard.SetText(s);
                                    }

                                  },
                        param => true);
                }
                return _CopyCommand;
            }
        }

        #endregion
    }
}
