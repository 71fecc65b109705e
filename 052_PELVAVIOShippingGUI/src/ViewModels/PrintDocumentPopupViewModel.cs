/*
 * Asks the user which labels and documents to print for one shipment, then publishes the choice.
 * Assigning Shipment builds one unselected LabelsToPrint row per package and copies the shipment's
 * document flags into checkbox properties. Print and Cancel record whether to proceed in status,
 * then set WindowState to Closed. A reported close collects the package IDs to print and writes
 * the checkbox values back into Shipment.Documents. It then publishes a PrintShipment payload
 * carrying status as Proceed. Cancel also publishes ClearMainFormEvent with the FromHistory flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.GUI.Views;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.GUI.Events;
using Languages = PriraVik.Languages;

using Shipment = PELVAVIO.Shipping.BusinessObjects.Shipment;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public class PrintDocumentPopupViewModel : PopupViewModelBase, IPrintDocumentPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private Unity.IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;


        Shipment _Shipment = null;

        private bool _PrintAll = false;
        private bool _ConsignmentNote = false;
        private bool _CommericalInvoice = false;
        private bool _ShipmentManifest = false;
        private string _UniqueID = null;
        private bool _FromHistory = false;
        private bool _ShowACSDocument = false;
        private bool _ACSDocument = false;
        private string _LabelPrintType = null;
        private RelayCommand _PrintCommand;
        private RelayCommand _CancelCommand;
        private List<string> _LabelPrintTypes = null;
        private List<LabelsToPrint> _Labels = null;

        #region Public Properties
        public string UniqueID
        {
            get { return _UniqueID; }
            set
            {
                _UniqueID = value;
                this.OnPropertyChanged("UniqueID");
            }
        }

        public bool FromHistory
        {
            get { return _FromHistory; }
            set
            {
                _FromHistory = value;
                this.OnPropertyChanged("FromHistory");
            }
        }

        public bool ShowACSDocument
        {
            get { return _ShowACSDocument; }
            set
            {
                _ShowACSDocument = value;
                this.OnPropertyChanged("ShowACSDocument");
            }
        }
        public bool ACSDocument
        {
            get { return _ACSDocument; }
            set
            {
                _ACSDocument = value;
                this.OnPropertyChanged("ACSDocument");
            }
        }

        public string LabelPrintType
        {
            get { return _LabelPrintType; }
            set
            {
                _LabelPrintType = value;
                this.OnPropertyChanged("LabelPrintType");

                // The "print some" entry, or no entry, means only selected rows print; any other
                // entry, such as the "print all" option, prints every package.
                if ((value == null) || (value == Languages.Resources.Resources.PrintSome))
                    PrintAll = false;
                else
                    PrintAll = true;
            }
        }
        public bool PrintAll
        {
            get { return _PrintAll; }
            set { _PrintAll = value; this.OnPropertyChanged("PrintAll"); }
        }

        public Shipment Shipment
        {
            get { return _Shipment; }
            set
            {
                _Shipment = value;
                this.OnPropertyChanged("Shipment");
                // Each assignment rebuilds the label rows and document flags from the new
                // shipment, replacing any earlier selection.
                PopulateLabels();
            }
        }

        /// <summary>
        /// Builds the new row list locally and publishes it through Labels only at the end, so the
        /// bound list changes once.
        /// </summary>
        private void PopulateLabels()
        {
            List<LabelsToPrint> newList = new List<LabelsToPrint>();
            try
            {
                if (Shipment != null && Shipment.Packages != null)
                {
                    foreach (Package p in Shipment.Packages) newList.Add(new LabelsToPrint(p));
                    ShipmentManifest = Shipment.Documents.ShipmentManifest;
                    CommericalInvoice = Shipment.Documents.OutboundCommericalInvoice;
                    ConsignmentNote = Shipment.Documents.OutboundConsignmentNote;
                    // ACS flags change only for dry-ice shipments; for other shipments they keep
                    // their previous values. When shown, the ACS document starts selected.
                    if (Shipment.SpecialServices.HazMat.DryIce.Enabled)
                    {
                        ShowACSDocument = Shipment.Documents.ACSDocument;

                        if (ShowACSDocument)
                            ACSDocument = true;
                        else ACSDocument = false;
                    }
                }
            }
            catch (Exception)
            {
                // Choices that could not be read from this shipment fall back to unselected.
                if (Shipment.Documents == null)
                {
                    ShipmentManifest = false;
                    CommericalInvoice = false;
                    ConsignmentNote = false;
                }
                ShowACSDocument = false;
                ACSDocument = false;
            }
            // Runs even after an exception, so Labels holds any rows built before the failure.
            Labels = newList;
        }

        /// <summary>
        /// Becomes the payload's Proceed flag: true only after Print, and false after Cancel.
        /// </summary>
        private bool status = false;

        public ICommand PrintCommand
        {
            get
            {
                if (_PrintCommand == null)
                {
                    // Print records consent and closes; the publishing happens in the
                    // PropertyChanged handler when the close is reported.
                    _PrintCommand = new RelayCommand(param =>
                    {
                        status = true;

                        WindowState = PopupWindowState.Closed;
                    }
                        , param => true);
                }
                return _PrintCommand;
            }
        }
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        status = false;
                        // Tells main-form listeners whether the popup was opened from history,
                        // then closes; the close still publishes a PrintShipment payload with
                        // Proceed false.
                        if(FromHistory)
                            _EventAggregator.GetEvent<ClearMainFormEvent>().Publish(true);
                        else
                            _EventAggregator.GetEvent<ClearMainFormEvent>().Publish(false);

                        WindowState = PopupWindowState.Closed;
                    }
                        , param => true);
                }
                return _CancelCommand;
            }
        }
        public bool ShipmentManifest
        {
            get { return _ShipmentManifest; }
            set { _ShipmentManifest = value; this.OnPropertyChanged("ShipmentManifest"); }
        }
        public bool CommericalInvoice
        {
            get { return _CommericalInvoice; }
            set { _CommericalInvoice = value; this.OnPropertyChanged("CommericalInvoice"); }
        }
        public bool ConsignmentNote
        {
            get { return _ConsignmentNote; }
            set { _ConsignmentNote = value; this.OnPropertyChanged("ConsignmentNote"); }
        }

        public List<string> LabelPrintTypes
        {
            get { return _LabelPrintTypes; }
            set
            {
                _LabelPrintTypes = value;
                this.OnPropertyChanged("LabelPrintTypes");
            }
        }

        public List<LabelsToPrint> Labels
        {
            get { return _Labels; }
            set
            {
                _Labels = value;
                this.OnPropertyChanged("Labels");
            }
        }
        #endregion

        /// <summary>
        /// Starts closed, with "print all" and "print some" options, an empty label list and "print
        /// some" chosen, so PrintAll starts false.
        /// </summary>
        public PrintDocumentPopupViewModel(IPrintDocumentPopupView view, IEventAggregator eventaggregator, Unity.IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "SCREEN Title!", "PELVAVIO Shipping", "PrintDocumentsAndLabels", PriraVik.Client.Infrastructure.PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            Caption = Languages.Resources.Resources.PrintDocuments;

            List<string> labelOptions = new List<string>();
            labelOptions.Add(Languages.Resources.Resources.PrintAll);
            labelOptions.Add(Languages.Resources.Resources.PrintSome);

            LabelPrintTypes = labelOptions;
            Labels = new List<LabelsToPrint>();
            LabelPrintType = Languages.Resources.Resources.PrintSome;
            this.PropertyChanged += new PropertyChangedEventHandler(PrintDocumentPopupViewModel_PropertyChanged);
        }

        /// <summary>
        /// Acts only on a reported WindowState change to Closed, so both commands publish through
        /// this one path.
        /// </summary>
        void PrintDocumentPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Closed)
            {
                List<string> packageIDsToPrint = new List<string>();
                if (Labels != null)
                    if (PrintAll)
                    {
                        // Print-all takes every row's package ID. The select path keeps only
                        // checked rows and skips repeated IDs, e.g. checked rows for packages A,
                        // A, B give A and B.
                        packageIDsToPrint = Labels.Select(k => k.Package.UniqueID).ToList();
                    }
                    else
                    {
                        foreach (LabelsToPrint package in Labels.Where(k => k.Selected))
                        {
                            if (!packageIDsToPrint.Contains(package.Package.UniqueID))
                                packageIDsToPrint.Add(package.Package.UniqueID);
                        }
                    }
                // Expects Shipment to be set; Documents is created when missing, so the checkbox
                // values always have somewhere to go.
                if (Shipment.Documents == null) Shipment.Documents = new RequestedDocuments();
                Shipment.Documents.OutboundCommericalInvoice = CommericalInvoice;
                Shipment.Documents.OutboundConsignmentNote = ConsignmentNote;
                Shipment.Documents.ShipmentManifest = ShipmentManifest;
                Shipment.Documents.ACSDocument = ACSDocument;

                // The payload carries the chosen package IDs, the proceed flag, the updated
                // shipment and UniqueID back to the subscribers.
                _EventAggregator.GetEvent<PrintShipment>().Publish(new Events.PrintShipmentSelectionPayload()
                {
                    PackageIDsToPrint = packageIDsToPrint,
                    Proceed = status,
                    Shipment = Shipment,
                    UniqueID = UniqueID
                });

            }
        }
    }

    /// <summary>
    /// One selectable row per package in the print list, unselected by default.
    /// </summary>
    public class LabelsToPrint : BaseModel
    {
        private bool _Selected = false;
        private Package _Package;

        public bool Selected
        {
            get { return _Selected; }
            set { _Selected = value; this.OnPropertyChanged("Selected"); }
        }
        /// <summary>
        /// Yes only for packages in the Dispatched print state, No for any other state, and empty
        /// when no package is set.
        /// </summary>
        public string PrintStatus
        {
            get
            {
                if (Package == null) return "";
                if (Package.PrintStatus == BusinessObjects.Enums.PrintStatus.Dispatched) return Languages.Resources.Resources.Yes;
                return Languages.Resources.Resources.No;
            }
        }
        public Package Package
        {
            get { return _Package; }
            set { _Package = value; this.OnPropertyChanged("Package"); }
        }
        public LabelsToPrint()
        {
            Selected = false;
            Package = null;
        }
        public LabelsToPrint(Package p)
        {
            Package = p;
            Selected = false;
        }
    }
}
