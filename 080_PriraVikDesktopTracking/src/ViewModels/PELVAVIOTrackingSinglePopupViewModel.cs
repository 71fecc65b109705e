/*
 * View model for a popup that lists tracking replies and acts on the one currently selected.
 * Assigning TrackingResults also selects its first reply. The print, copy and close commands are
 * created on first access and then reused. Print and copy both read the shared _SelectedResult:
 * print publishes a PrintRequested event with a heading row plus the reply's scans, and copy
 * writes a fixed-width text table to the clipboard and then publishes a confirmation message.
 * Close only sets WindowState.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Tracking.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.Generic;
using System.Security;
using System.Windows.Input;
using DataGridUtilities;
using PriraVik.Client.Infrastructure.Events;
using PriraVikTrackingBusiness = PriraVik.BusinessObjects.Tracking;
using PriraVik.BusinessObjects.Tracking;
using System.Windows;


namespace PriraVik.Desktop.Tracking.ViewModels
{
    public class PELVAVIOTrackingSinglePopupViewModel : PopupViewModelBase, ITNTTrackingSinglePopupViewModel
    {
        #region Declarations
        private IEventAggregator _eventAggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;
        private WSSettings _webServiceSettings;
        private List<TrackReply> _TrackingResults;
        private TrackReply _SelectedResult;
        private RelayCommand _PrintCommand;
        private RelayCommand _CloseCommand;
        private RelayCommand _CopyCommand;
        #endregion

        #region ITNTTrackingSinglePopupViewModel Members

        /// <summary>
        /// The base constructor receives the popup title, a group name, a key and the initial
        /// Normal window state.
        /// </summary>
        public PELVAVIOTrackingSinglePopupViewModel(PriraVik.Desktop.Tracking.Views.ITNTTrackingSinglePopupView view,
                                            IEventAggregator eventaggregator, 
                                            IUnityContainer container, 
                                            ILogger logger,
                                            IUserSecurityPermissions securityRegistry)
            : base(view, container, "PELVAVIO Tracking Scans", "Tracking", "PELVAVIOTrackingScans", PopupWindowState.Normal)
        {
            _eventAggregator = eventaggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;
            // Settings are resolved through the container, so the container must already hold
            // whatever WebServiceSettings.GetSettings reads.
            _webServiceSettings = WebServiceSettings.GetSettings(_container);

            // Assigning through the property rather than the field raises the change notification;
            // an empty list selects nothing.
            TrackingResults = new List<TrackReply>();
        }

        public List<TrackReply> TrackingResults
        {
            get { return _TrackingResults; }
            set
            {
                _TrackingResults = value;
                OnPropertyChanged("TrackingResults");

                // A null or empty list leaves SelectedResult unchanged rather than clearing it, so
                // the view can still show a reply from an earlier list.
                if (_TrackingResults != null && _TrackingResults.Count > 0)
                    this.SelectedResult = _TrackingResults[0];
            }
        }

        public TrackReply SelectedResult
        {
            get { return _SelectedResult; }
            set
            {
                _SelectedResult = value;
                OnPropertyChanged("SelectedResult");
            }
        }

        public ICommand PrintCommand
        {
            get
            {
                // The command is built once, on first read of the property, and the same instance
                // is returned afterwards.
                if (_PrintCommand == null)
                {
                    _PrintCommand = new RelayCommand(delegate(object param)
                    {
                        if (_SelectedResult == null)
                            return;

                        List<object> ExportList = new List<object>();

                        // The first exported item is a TrackScans whose only field set is
                        // EventDescription, so the printed list opens with a heading row naming
                        // the tracking number, e.g. "PELVAVIO Tracking : " followed by that
                        // number.
                        ExportList.Add(new PriraVik.BusinessObjects.Tracking.TrackScans()
                                                            {
                                                                EventDescription = "PELVAVIO Tracking : " + _SelectedResult.TrackingNumber,
                                                            });

                        // Like CopyCommand, this does nothing when no result is selected, and
                        // the command can always execute.
                        foreach (TrackScans item in _SelectedResult.Scans.Scans)
                        {
                            ExportList.Add(item);
                        }

                        // Only ItemsToExport carries data; DataTableToExport and ItemToExport are
                        // set to null, and PrintTypes.List with ExportType TrackScans describes
                        // how the list is printed.
                        PrintEvent printEvent = new PrintEvent();
                        printEvent.DataTableToExport = null;
                        printEvent.ExportType = typeof(PriraVik.BusinessObjects.Tracking.TrackScans);
                        printEvent.ItemToExport = null;
                        printEvent.ItemsToExport = ExportList;
                        printEvent.PrintObjectType = PrintEvent.PrintTypes.List;

                        _eventAggregator.GetEvent<PrintRequested>().Publish(printEvent);

                    }, delegate(object param) { return true; });
                }

                return _PrintCommand;
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(delegate(object param) 
                    {
                        // Closing is signalled through WindowState.
                        this.WindowState = PopupWindowState.Closed;

                    }, delegate(object param) { return true; });
                }

                return _CloseCommand;
            }
        }

        public ICommand CopyCommand
        {
            get
            {
                if (_CopyCommand == null)
                {
                    _CopyCommand = new RelayCommand(delegate(object param)
                    {
                        if(_SelectedResult != null)
                        {
                            // The text starts with three summary lines, then a scan table with
                            // columns of 20, 25, 45 and 10 characters, giving 100 characters of
                            // padded text per row.
                            string copyMessage = _SelectedResult.TrackingNumber + "\n";
                            // ShipDate is nullable and, like ScanDate below, is checked before
                            // its Value is read.
                            copyMessage += "Ship Date: " + (_SelectedResult.ShipDate != null ? _SelectedResult.ShipDate.Value.ToShortDateString() : "") + "\n";
                            // Unlike ShipDate, the delivery date is printed with the default
                            // ToString format rather than as a short date.
                            copyMessage += "Delivery Date: " + _SelectedResult.ActualDeliveryDate.ToString() + "\n";
                            copyMessage += "Delivered: " + _SelectedResult.Delivered.ToString() + "\n";
                            copyMessage += "Scans\n" +
                                 "----------------------------------------------------------------\n";

                            string Date = "Date";
                            string Depot = "Depot";
                            string Details = "Details";
                            string Code = "Code";

                            // The headings are padded with the same widths as the data rows, so
                            // each heading sits above its column; "Date" has 4 characters and
                            // gains 16 spaces to reach 20.
                            FormatString(ref Date,  20);
                            FormatString(ref Depot, 25);
                            FormatString(ref Details, 45);
                            FormatString(ref Code, 10);

                            copyMessage += Date + Depot + Details + Code + "\n";

                            // Scans appear in the order of the reply's Scans.Scans collection, one
                            // line each.
                            foreach (PriraVik.BusinessObjects.Tracking.TrackScans scan in _SelectedResult.Scans.Scans)
                            {
                                string sDate = "";

                                if (scan.ScanDate != null)
                                    sDate = scan.ScanDate.Value.ToShortDateString();

                                // The Depot column is filled from StatusExceptionDescription, and
                                // the Code column from EventType.
                                string sDepot = scan.StatusExceptionDescription;
                                string sDetails = scan.EventDescription;
                                string sCode = scan.EventType;

                                // A missing value becomes an all-space cell, so later columns stay
                                // aligned; e.g. a null sDepot turns into 25 spaces.
                                FormatString(ref sDate, 20);
                                FormatString(ref sDepot, 25);
                                FormatString(ref sDetails, 45);
                                FormatString(ref sCode, 10);

                                copyMessage += sDate + sDepot + sDetails + sCode + "\n";
                            }

                            copyMessage += "---------------------------------------------------------------------\n";

                            // The whole table is placed on the clipboard as one text block.
                            Clipboard.SetText(copyMessage);

                            // The confirmation is published only after SetText returns.
                            Message message = new Message() { Title = "Scan Detail", MessageContents = "Scan details have been pasted to clipboard." };
                            _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }
                    }, delegate(object param) { return true; });
                }

                return _CopyCommand;
            }
        }

        /// <summary>
        /// Pads s with trailing spaces to at least length characters, turning null into an empty
        /// string first; for example, "Code" with length 10 becomes "Code" plus 6 spaces.
        /// </summary>
        private void FormatString(ref string s, int length)
        {
            if (s == null)
                s = "";

            // Padding only lengthens a string. A value already at or over the width is kept whole,
            // so every later column in that row starts further to the right.
            while (s.Length < length)
                s += " ";
        }

        #endregion    
    }
}
