/*
 * Collects a shipment's electronic trade documents in a popup. The form fields describe one
 * document: the Document getter builds a fresh ElectronicTradeDocument from them on each read, and
 * its setter loads them back. AddCommand appends that snapshot to Documents, EditCommand moves a
 * list entry back into the form, and DeleteCommand and ClearAllCommand remove entries. SaveCommand
 * publishes the list as UpdateETDEvent and minimizes the window. Bulk field changes in
 * clearDocument and the Document setter are bracketed by setting FocusStart false and then true on
 * the base class.
 */
namespace PriraVik.Desktop.Shipping.ViewModels
{
    #region using directives

    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.BusinessObjects.Shipping.Common;
    using PriraVik.BusinessObjects.Shipping.Events;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Desktop.Shipping.Events;
    using PriraVik.Desktop.Shipping.Util;
    using PriraVik.Desktop.Shipping.Views;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;

    #endregion	// using directives

    public class ElectronicTradeDocumentsPopupViewModel :
        PopupViewModelBase,
        IElectronicTradeDocumentsPopupViewModel
    {
        #region variables

        /// <summary>
        /// Aggregator that receives UpdateETDEvent when the list is saved.
        /// </summary>
        private IEventAggregator    _EventAggregator    = null;
        private IUnityContainer     _Container          = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;
        
        #endregion // variables	

        #region constructors

        /// <summary>
        /// Builds the option lists from the enums before calling clearDocument, because
        /// clearDocument selects the first generation type and needs the list to be non-empty.
        /// </summary>
        public ElectronicTradeDocumentsPopupViewModel
        (
            IElectronicTradeDocumentsPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry
        )
            : base(view, container, "Electronic Trade Documents", "Shipping", "ElectronicTradeDocuments", PopupWindowState.WindowedMinimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            this.Documents = new ObservableCollection<ElectronicTradeDocument>();
            this.GenerationTypes = new List<ElectronicTradeDocumentsGenerationTypes>();
            this.DocumentTypes = new List<ElectronicTradeDocumentType>();

            // Enum.GetValues returns the members sorted by their underlying values, so
            // GenerationTypes[0], which clearDocument uses as the default, is the member with the
            // lowest value.
            foreach(var alpha in  Enum.GetValues(typeof(ElectronicTradeDocumentsGenerationTypes)))
            {
                this.GenerationTypes.Add((ElectronicTradeDocumentsGenerationTypes)alpha);
            }

            foreach (var alpha in Enum.GetValues(typeof(ElectronicTradeDocumentType)))
            {
                this.DocumentTypes.Add((ElectronicTradeDocumentType)alpha);
            }

            clearDocument();

            
        }



        #endregion // constructors

        #region properties

        /// <summary>
        /// Choices for the generation-type selector, filled once in the constructor.
        /// </summary>
        private List<ElectronicTradeDocumentsGenerationTypes> _GenerationTypes;
        public List<ElectronicTradeDocumentsGenerationTypes> GenerationTypes
        {
            get { return _GenerationTypes; }
            set
            {
                _GenerationTypes = value;
                OnPropertyChanged("GenerationTypes");
            }
        }

        private List<ElectronicTradeDocumentType> _DocumentTypes;
        public List<ElectronicTradeDocumentType> DocumentTypes
        {
            get { return _DocumentTypes; }
            set
            {
                _DocumentTypes = value;
                OnPropertyChanged("DocumentTypes");
            }
        }

        /// <summary>
        /// Resets every form field to blank. DocumentType None makes AddCommand ignore the form
        /// until a type is chosen, and setting GenerationType also recomputes UploadVisible.
        /// FocusStart stays off during the reset and is turned back on only after the last field is
        /// set.
        /// </summary>
        private void clearDocument()
        {
            base.FocusStart = false;
            FileName = "";
            GenerationType = GenerationTypes[0];
            DocumentID = "";
            WaitForConfirmationUpload = false;
            DocumentType = ElectronicTradeDocumentType.None;
            base.FocusStart = true;
        }

        /// <summary>
        /// Each read builds a new instance, so callers get a snapshot. Changing the form afterwards
        /// does not change a document already added to Documents, and two reads never return the
        /// same object.
        /// </summary>
        public ElectronicTradeDocument Document
        {
            get
            {
                ElectronicTradeDocument temp = new ElectronicTradeDocument();
                temp.DocumentGenerationType = this.GenerationType;
                temp.DocumentID = this.DocumentID;
                temp.DocumentPath = this.FileName;
                temp.DocumentType = this.DocumentType;
                temp.WaitForUploadConfirmation = this.WaitForConfirmationUpload;
                return temp;
            }
            // Copies every field from the given document into the form, with FocusStart off in
            // between as in clearDocument; the document object itself is not kept.
            set
            {
                base.FocusStart = false;
                this.GenerationType = value.DocumentGenerationType;
                this.DocumentID = value.DocumentID;
                this.FileName = value.DocumentPath;
                this.DocumentType = value.DocumentType;
                this.WaitForConfirmationUpload = value.WaitForUploadConfirmation;
                base.FocusStart = true;
            }
        }

        #region ClearCommand ...
        private RelayCommand _ClearCommand;             // Field
        /// <summary>
        /// Resets only the form; the Documents list is kept.
        /// </summary>
        public ICommand ClearCommand                    // Property
        {
            get
            {
                if (_ClearCommand == null)      // If not already created...
                {
                    _ClearCommand = new RelayCommand
                    (
                        param =>
                        {
                            clearDocument();
                        }
                        ,
                        param => true        // This command is always enabled (can always be executed)
                    );
                }
                return _ClearCommand;
            }
        }
        #endregion // ClearCommand
        
        private string _FileName;
        /// <summary>
        /// Path of the document file; it becomes DocumentPath on the built document.
        /// </summary>
        public string FileName
        {
            get { return _FileName; }
            set
            {
                _FileName = value;
                OnPropertyChanged("FileName");
            }
        }


        private string _DocumentID;
        public string DocumentID
        {
            get { return _DocumentID; }
            set
            {
                _DocumentID = value;
                OnPropertyChanged("DocumentID");
            }
        }

        /// <summary>
        /// Becomes WaitForUploadConfirmation on the built document.
        /// </summary>
        private bool _WaitForConfirmationUpload;
        public bool WaitForConfirmationUpload
        {
            get { return _WaitForConfirmationUpload; }
            set
            {
                _WaitForConfirmationUpload = value;
                OnPropertyChanged("WaitForConfirmationUpload");
            }
        }

        private ElectronicTradeDocumentType _DocumentType;
        /// <summary>
        /// None blocks AddCommand, and Other is the only type allowed to appear more than once in
        /// the list.
        /// </summary>
        public ElectronicTradeDocumentType DocumentType
        {
            get { return _DocumentType; }
            set
            {
                _DocumentType = value;
                OnPropertyChanged("DocumentType");
            }
        }

        private ElectronicTradeDocumentsGenerationTypes _GenerationType;
        public ElectronicTradeDocumentsGenerationTypes GenerationType
        {
            get { return _GenerationType; }
            set
            {
                _GenerationType = value;
                // The upload controls show only for the customer-generated type. Every assignment
                // path, including clearDocument, keeps this in sync.
                UploadVisible = value == ElectronicTradeDocumentsGenerationTypes.CustomerGenerated;
                OnPropertyChanged("GenerationType");
            }
        }

        private bool _UploadVisible;
        /// <summary>
        /// Derived in the GenerationType setter, so a direct assignment is overwritten at the next
        /// generation-type change.
        /// </summary>
        public bool UploadVisible
        {
            get { return _UploadVisible; }
            set
            {
                _UploadVisible = value;
                OnPropertyChanged("UploadVisible");
            }
        }

        private bool _IsEnabled;
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                _IsEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// The list that the commands edit and SaveCommand publishes; AddCommand recreates it if it
        /// has been set to null.
        /// </summary>
        private ObservableCollection<ElectronicTradeDocument> _Documents;
        public ObservableCollection<ElectronicTradeDocument> Documents
        {
            get { return _Documents; }
            set
            {
                _Documents = value;
                OnPropertyChanged("Documents");
            }
        }
        #region EditCommand ...

        private RelayCommand _EditCommand;             // Field
        /// <summary>
        /// Moves a listed document into the form for editing. The form is reset, the entry is
        /// removed from Documents, and then its values are loaded. The entry returns to the list
        /// only through AddCommand, and parameters that are not an ElectronicTradeDocument are
        /// ignored.
        /// </summary>
        public ICommand EditCommand                    // Property
        {
            get
            {
                if (_EditCommand == null)      // If not already created...
                {
                    _EditCommand = new RelayCommand
                    (
                        param =>
                        {
                            if (param is ElectronicTradeDocument)
                            {
                                clearDocument();
                                ElectronicTradeDocument temp = (ElectronicTradeDocument)param;
                                Documents.Remove(temp);
                                Document = temp;
                            }
                        }
                        ,
                        param => true        // This command is always enabled (can always be executed)
                    );
                }
                return _EditCommand;
            }
        }

        #endregion // EditCommand
        #region DeleteCommand ...

        private RelayCommand _DeleteCommand;             // Field
        /// <summary>
        /// Removes the given document and resets the form; other parameter types are ignored.
        /// </summary>
        public ICommand DeleteCommand                    // Property
        {
            get
            {
                if (_DeleteCommand == null)      // If not already created...
                {
                    _DeleteCommand = new RelayCommand
                    (
                        param =>
                        {
                            if (param is ElectronicTradeDocument)
                            {
                                ElectronicTradeDocument temp = (ElectronicTradeDocument)param;
                                Documents.Remove(temp);
                                clearDocument();
                            }
                        }
                        ,
                        param => true        // This command is always enabled (can always be executed)
                    );
                }
                return _DeleteCommand;
            }
        }

        #endregion // DeleteCommand

        #region AddCommand ...

        private RelayCommand _AddCommand;             // Field
        /// <summary>
        /// Appends the form's document to the list and resets the form. Because the Document getter
        /// builds a new object each time, every Document reference here reads the current form
        /// fields.
        /// </summary>
        public ICommand AddCommand                    // Property
        {
            get
            {
                if (_AddCommand == null)      // If not already created...
                {
                    _AddCommand = new RelayCommand
                    (
                        param =>
                        {
                            if (Document.DocumentType == ElectronicTradeDocumentType.None)
                                return;

                            if (Documents == null)
                                Documents = new ObservableCollection<ElectronicTradeDocument>();

                            // Apart from Other, each type may appear once: existing entries of the
                            // same type are removed before adding. Adding a second document of one
                            // type replaces the first, while three Other documents stay as three.
                            if (Document.DocumentType != ElectronicTradeDocumentType.Other)
                            {
                                if (Documents.Count(k => k.DocumentType == Document.DocumentType) > 0)
                                {
                                    // ToList copies the matches first, so Documents is not
                                    // modified while it is being enumerated.
                                    foreach (var remove in Documents.Where(k => k.DocumentType == Document.DocumentType).ToList())
                                    {
                                        Documents.Remove(remove);
                                    }
                                }
                            }
                            // The snapshot is added before clearDocument runs, because the reset
                            // would blank the fields the snapshot is read from.
                            Documents.Add(Document);
                            clearDocument();
                        }
                        ,
                        param => true        // This command is always enabled (can always be executed)
                    );
                }
                return _AddCommand;
            }
        }

        #endregion // AddCommand
        #region CancelCommand ...

        private RelayCommand _CancelCommand;             // Field
        /// <summary>
        /// Minimizes without publishing, so unsaved list changes stay only in this view model.
        /// </summary>
        public ICommand CancelCommand                    // Property
        {
            get
            {
                if (_CancelCommand == null)      // If not already created...
                {
                    _CancelCommand = new RelayCommand
                    (
                        param =>
                        {
                            base.WindowState = PopupWindowState.WindowedMinimized;
                        }
                        ,
                        param => true        // This command is always enabled (can always be executed)
                    );
                }
                return _CancelCommand;
            }
        }

        #endregion // CancelCommand
        #region SaveCommand ...

        private RelayCommand _SaveCommand;             // Field
        /// <summary>
        /// Publishes the current list with IsEnabled set to true and then minimizes the window.
        /// </summary>
        public ICommand SaveCommand                    // Property
        {
            get
            {
                if (_SaveCommand == null)      // If not already created...
                {
                    _SaveCommand = new RelayCommand
                    (
                        param =>
                        {
                            ElectronicTradeDocuments returnValue = new ElectronicTradeDocuments();
                            // ToList hands subscribers a separate List, so later changes to
                            // Documents do not alter the published list; the document objects
                            // themselves are shared.
                            returnValue.Documents = Documents.ToList();
                            returnValue.IsEnabled = true;
                            _EventAggregator.GetEvent<UpdateETDEvent>().Publish(returnValue);
                            base.WindowState = PopupWindowState.WindowedMinimized;
                        }
                        ,
                param => true        // This command is always enabled (can always be executed)
                    );
                }
                return _SaveCommand;
            }
        }

        #endregion // SaveCommand
        #region ClearAllCommand ...

        private RelayCommand _ClearAllCommand;             // Field
        /// <summary>
        /// Empties Documents and resets the form; nothing is published until SaveCommand runs.
        /// </summary>
        public ICommand ClearAllCommand                    // Property
        {
            get
            {
                if (_ClearAllCommand == null)      // If not already created...
                {
                    _ClearAllCommand = new RelayCommand
                    (
                        param =>
                        {
                            Documents.Clear();
                            clearDocument();
                        }
                        ,
                        param => true        // This command is always enabled (can always be executed)
                    );
                }
                return _ClearAllCommand;
            }
        }

        #endregion // ClearAllCommand
        #endregion // commands
    }

}
