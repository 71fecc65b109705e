/*
 * A popup view model that edits one custom label: a list of layout items plus label-wide settings.
 * The bound form properties hold one item at a time. AddCommand copies them into a new
 * CustomLabelItem, appends it to Items and resets the form. EditCustomLabelCommand loads an item
 * back into the form and takes it out of Items, so the next Add puts it back. Setting
 * CustomLabelType triggers SetVisibleFields, which chooses which field groups show. CloseCommand
 * writes Items into CustomLabel, publishes the label on UpdateCustomLabelEvent and minimizes the
 * popup.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Shipping.Views;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class CustomLabelsPopupViewModel : PopupViewModelBase, ICustomLabelsPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private ObservableCollection<CustomLabelItem> _Items;
        /// <summary>
        /// Visibility strings for the field groups, set only by SetVisibleFields and read by the
        /// view.
        /// </summary>
        private string _TextOrBarcodeEnabled;
        private string _BarCodesEnabled;
        private string _GraphicsEnabled;
        private string _LinesEnabled;
        private CustomLabelTypeIndicator _CustomLabelType;
        private ObservableCollection<CustomLabelTypeIndicator> _CustomLabelTypes;
        private string _Arguments;
        private CustomLabel _CustomLabel;
        private string _BarcodeHeight;
        private BarcodeType _BarcodeType;
        private ObservableCollection<BarcodeType> _BarcodeTypes;
        private ObservableCollection<CustomLabelRelativePosition> _RelativePositions;
        private string _YPosition;
        private string _EndingX;
        private string _XPosition;
        private string _EndingY;
        private string _GraphicLocation;
        private string _TextString;
        private string _ThermalFontID;
        private string _ThinBarWidth;
        private RelayCommand _AddCommand;
        private RelayCommand _ClearCommand;
        private RelayCommand _CloseCommand;
        private string _AddGroupBoxHeaderText;
        private RelayCommand _EditCustomLabelCommand;
        private RelayCommand _DeleteCustomLabelCommand;
        private string _AddUpdateButtonText;

        /// <summary>
        /// The base call passes the popup title, module and name and starts the window minimized.
        /// The body's order matters: the collections must exist before LoadLists fills them.
        /// ClearItem then sets form defaults and visibility through CustomLabelType. ClearCommon
        /// writes into CustomLabel, so that must already be assigned.
        /// </summary>
        public CustomLabelsPopupViewModel(ICustomLabelsPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Custom Label Setup", "Shipping", "CustomLabelsSetup", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // The CustomLabel setter appends the label's items into Items. At this point Items is
            // not yet assigned, so this relies on a new CustomLabel having no items to copy.
            this.CustomLabel = new CustomLabel();
            this.Items = new ObservableCollection<CustomLabelItem>();
            this.BarcodeTypes = new ObservableCollection<BarcodeType>();
            this.CustomLabelTypes = new ObservableCollection<CustomLabelTypeIndicator>();
            this.RelativePositions = new ObservableCollection<CustomLabelRelativePosition>();
            this.LoadLists();
            this.ClearItem();
            this.ClearCommon();
        }

        public ObservableCollection<CustomLabelItem> Items
        {
            get { return _Items; }
            // The handler is detached from the old collection before the swap and attached to the
            // new one. This way only the current collection stays wired to this view model.
            set
            {
                if (_Items != null)
                {
                    this.Items.CollectionChanged -= new NotifyCollectionChangedEventHandler(Items_CollectionChanged);
                }
                _Items = value;
                if (_Items != null)
                {
                    this.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(Items_CollectionChanged);
                }
                OnPropertyChanged("Items");
            }
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Fills the three choice lists in the order they are added. BarcodeTypes is replaced by a
        /// freshly built collection, so its setter raises a change notification. The other two
        /// lists are refilled in place, so bound controls see their add notifications. UCC128 and
        /// Box come first and are also the defaults that ClearItem selects.
        /// </summary>
        private void LoadLists()
        {
            ObservableCollection<BarcodeType> barcodes = new ObservableCollection<BarcodeType>();
            barcodes.Add(BarcodeType.UCC128);
            barcodes.Add(BarcodeType.CODABAR);
            barcodes.Add(BarcodeType.Code128);
            barcodes.Add(BarcodeType.Code39);
            barcodes.Add(BarcodeType.Code93);
            barcodes.Add(BarcodeType.EAN128);
            barcodes.Add(BarcodeType.EXTENDED39);
            barcodes.Add(BarcodeType.EXTENDED93);
            barcodes.Add(BarcodeType.Interleaved2of5);
            barcodes.Add(BarcodeType.MATRIX25);
            barcodes.Add(BarcodeType.PDF417);
            barcodes.Add(BarcodeType.UPC12);
            // This clears the old collection, which is then dropped in favour of the new one on
            // the next line.
            this.BarcodeTypes.Clear();
            this.BarcodeTypes = barcodes;

            this.RelativePositions.Clear();
            this.RelativePositions.Add(CustomLabelRelativePosition.BottomLeft);
            this.RelativePositions.Add(CustomLabelRelativePosition.TopLeft);
            this.RelativePositions.Add(CustomLabelRelativePosition.TopRightRotated);

            this.CustomLabelTypes.Clear();
            this.CustomLabelTypes.Add(CustomLabelTypeIndicator.Box);
            this.CustomLabelTypes.Add(CustomLabelTypeIndicator.Barcode);
            this.CustomLabelTypes.Add(CustomLabelTypeIndicator.Graphic);
            this.CustomLabelTypes.Add(CustomLabelTypeIndicator.Line);
            this.CustomLabelTypes.Add(CustomLabelTypeIndicator.TextEntry);
            this.CustomLabelTypes.Add(CustomLabelTypeIndicator.TextBox);
        }

        public string TextOrBarcodeEnabled
        {
            get { return _TextOrBarcodeEnabled; }
            set
            {
                _TextOrBarcodeEnabled = value;
                OnPropertyChanged("TextOrBarcodeEnabled");
            }
        }

        public string BarCodesEnabled
        {
            get { return _BarCodesEnabled; }
            set
            {
                _BarCodesEnabled = value;
                OnPropertyChanged("BarCodesEnabled");
            }
        }

        public string GraphicsEnabled
        {
            get { return _GraphicsEnabled; }
            set
            {
                _GraphicsEnabled = value;
                OnPropertyChanged("GraphicsEnabled");
            }
        }

        public string LinesEnabled
        {
            get { return _LinesEnabled; }
            set
            {
                _LinesEnabled = value;
                OnPropertyChanged("LinesEnabled");
            }
        }

        public CustomLabelTypeIndicator CustomLabelType
        {
            get { return _CustomLabelType; }
            // Raises the change first and then recomputes visibility. Every type change, including
            // the reset to Box in ClearItem and the load in Edit, therefore updates which field
            // groups show.
            set
            {
                _CustomLabelType = value;
                OnPropertyChanged("CustomLabelType");
                SetVisibleFields();
            }
        }

        /// <summary>
        /// Maps the selected item type to WPF Visibility names ("Visible"/"Collapsed") for four
        /// field groups. Box collapses all of them. Barcode shows both the barcode and text groups,
        /// because a barcode also carries text data. TextBox has no case, so the four flags keep
        /// whatever the previous type set. For example, Graphic followed by TextBox leaves
        /// GraphicsEnabled at "Visible".
        /// </summary>
        private void SetVisibleFields()
        {
            switch (this.CustomLabelType)
            {
                case CustomLabelTypeIndicator.Box:
                    this.LinesEnabled = "Collapsed";
                    this.BarCodesEnabled = "Collapsed";
                    this.TextOrBarcodeEnabled = "Collapsed";
                    this.GraphicsEnabled = "Collapsed";
                    break;
                case CustomLabelTypeIndicator.Graphic:
                    this.LinesEnabled = "Collapsed";
                    this.BarCodesEnabled = "Collapsed";
                    this.TextOrBarcodeEnabled = "Collapsed";
                    this.GraphicsEnabled = "Visible";
                    break;
                case CustomLabelTypeIndicator.Line:
                    this.LinesEnabled = "Visible";
                    this.BarCodesEnabled = "Collapsed";
                    this.TextOrBarcodeEnabled = "Collapsed";
                    this.GraphicsEnabled = "Collapsed";
                    break;
                case CustomLabelTypeIndicator.TextEntry:
                    this.LinesEnabled = "Collapsed";
                    this.BarCodesEnabled = "Collapsed";
                    this.TextOrBarcodeEnabled = "Visible";
                    this.GraphicsEnabled = "Collapsed";
                    break;
                case CustomLabelTypeIndicator.Barcode:
                    this.LinesEnabled = "Collapsed";
                    this.BarCodesEnabled = "Visible";
                    this.TextOrBarcodeEnabled = "Visible";
                    this.GraphicsEnabled = "Collapsed";
                    break;
            }
        }

        public ObservableCollection<CustomLabelTypeIndicator> CustomLabelTypes
        {
            get { return _CustomLabelTypes; }
            set
            {
                _CustomLabelTypes = value;
                OnPropertyChanged("CustomLabelTypes");
            }
        }

        public string Arguments
        {
            get { return _Arguments; }
            set
            {
                _Arguments = value;
                OnPropertyChanged("Arguments");
            }
        }

        public CustomLabel CustomLabel
        {
            get { return _CustomLabel; }
            // Keeps the assigned instance, so CloseCommand later writes into and publishes this
            // same object. Items are appended without clearing Items first, so any entries already
            // listed stay. No property change is raised here.
            set
            {
                _CustomLabel = value;
                if (value != null)
                {
                    foreach (CustomLabelItem item in value.Items)
                        this.Items.Add(item);
                }
            }
        }

        public string BarcodeHeight
        {
            get { return _BarcodeHeight; }
            set
            {
                _BarcodeHeight = value;
                OnPropertyChanged("BarcodeHeight");
            }
        }

        public BarcodeType BarcodeType
        {
            get { return _BarcodeType; }
            set
            {
                _BarcodeType = value;
                OnPropertyChanged("BarcodeType");
            }
        }

        public ObservableCollection<BarcodeType> BarcodeTypes
        {
            get { return _BarcodeTypes; }
            set
            {
                _BarcodeTypes = value;
                OnPropertyChanged("BarcodeTypes");
            }
        }

        public ObservableCollection<CustomLabelRelativePosition> RelativePositions
        {
            get { return _RelativePositions; }
            set
            {
                _RelativePositions = value;
                OnPropertyChanged("RelativePositions");
            }
        }

        /// <summary>
        /// Coordinates, sizes and widths are kept as the raw text the user typed. They are copied
        /// as strings into CustomLabelItem with no parsing or range check in this class.
        /// </summary>
        public string XPosition
        {
            get { return _XPosition; }
            set
            {
                _XPosition = value;
                OnPropertyChanged("XPosition");
            }
        }

        public string YPosition
        {
            get { return _YPosition; }
            set
            {
                _YPosition = value;
                OnPropertyChanged("YPosition");
            }
        }

        public string EndingX
        {
            get { return _EndingX; }
            set
            {
                _EndingX = value;
                OnPropertyChanged("EndingX");
            }
        }

        public string EndingY
        {
            get { return _EndingY; }
            set
            {
                _EndingY = value;
                OnPropertyChanged("EndingY");
            }
        }

        public string GraphicLocation
        {
            get { return _GraphicLocation; }
            set
            {
                _GraphicLocation = value;
                OnPropertyChanged("GraphicLocation");
            }
        }

        public string TextString
        {
            get { return _TextString; }
            set
            {
                _TextString = value;
                OnPropertyChanged("TextString");
            }
        }

        /// <summary>
        /// The form's ThermalFontID is not copied into items by AddCommand. ClearCommon resets the
        /// label's own ThermalFontID instead.
        /// </summary>
        public string ThermalFontID
        {
            get { return _ThermalFontID; }
            set
            {
                _ThermalFontID = value;
                OnPropertyChanged("ThermalFontID");
            }
        }

        public string ThinBarWidth
        {
            get { return _ThinBarWidth; }
            set
            {
                _ThinBarWidth = value;
                OnPropertyChanged("ThinBarWidth");
            }
        }

        public ICommand AddCommand
        {
            // Each command is built on first access and cached, so the view always binds to the
            // same instance. Every command's can-execute delegate returns true, so buttons are
            // never disabled by this class.
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(
                        param =>
                        {
                            // Creates a new object for every Add, including an Update after Edit.
                            // An edited item therefore comes back as a new instance appended at
                            // the end. For example, items A, B, C become A, C when B is edited and
                            // A, C, B' after Update.
                            CustomLabelItem item = new CustomLabelItem();
                            item.Arguments = this.Arguments;
                            item.BarcodeHeight = this.BarcodeHeight;
                            item.BarcodeType = this.BarcodeType;
                            item.CustomLabelType = this.CustomLabelType;
                            item.CustomLabelXPosition = this.XPosition;
                            item.CustomLabelYPosition = this.YPosition;
                            item.EndingX = this.EndingX;
                            item.EndingY = this.EndingY;
                            item.GraphicLocation = this.GraphicLocation;
                            item.TextString = this.TextString;
                            item.ThinBarWidth = this.ThinBarWidth;
                            this.Items.Add(item);
                            // Resets the form and switches the button and group caption back to
                            // add mode, ending any edit in progress.
                            this.ClearItem();
                        },
                        param => true
                        );
                }
                return _AddCommand;
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            // Resets only the form. An item taken out of Items by Edit is not put
                            // back, so clearing during an edit leaves that item out of the list.
                            ClearItem();
                        },
                        param => true
                        );
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Resets every per-item form field to its default. Setting CustomLabelType to Box also
        /// collapses all four optional field groups through SetVisibleFields. The underscore in
        /// "_Add" marks the WPF access key for the button. Called from the constructor, after Add
        /// and from ClearCommand.
        /// </summary>
        private void ClearItem()
        {
            this.Arguments = "";
            this.BarcodeHeight = "";
            this.BarcodeType = BarcodeType.UCC128;
            this.CustomLabelType = CustomLabelTypeIndicator.Box;
            this.XPosition = "";
            this.YPosition = "";
            this.EndingX = "";
            this.EndingY = "";
            this.GraphicLocation = "";
            this.TextString = "";
            this.ThinBarWidth = "";
            this.AddUpdateButtonText = "_Add";
            this.AddGroupBoxHeaderText = "Add Layout Item";
        }

        /// <summary>
        /// Resets the label-wide settings on the current CustomLabel, with TopLeft position and
        /// "200" as DPI text. It is called only from the constructor, so these values are not reset
        /// between later edits.
        /// </summary>
        private void ClearCommon()
        {
            this.CustomLabel.ThermalFontID = "";
            this.CustomLabel.RelativePosition = CustomLabelRelativePosition.TopLeft;
            this.CustomLabel.NonShippingLabelFlag = false;
            this.CustomLabel.PrinterDPISetting = "200";
            this.CustomLabel.RFIDEPCNumber = "";
            this.CustomLabel.NonShipLabelFilePath = "";
        }

        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(
                        param =>
                        {
                            // ToList takes a snapshot. Adds or removes on Items after closing do
                            // not change the list already stored on the label until Close runs
                            // again.
                            this.CustomLabel.Items = this.Items.ToList();
                            // Publishes the same CustomLabel instance this view model keeps
                            // editing, not a copy, so subscribers share that object.
                            _EventAggregator.GetEvent<UpdateCustomLabelEvent>().Publish(this.CustomLabel);
                            // Minimizing instead of closing keeps this view model and its Items
                            // alive. Reopening the popup shows the same list and form state.
                            base.WindowState = PopupWindowState.Minimized;
                        },
                        param => true
                        );
                }
                return _CloseCommand;
            }
        }

        public string AddGroupBoxHeaderText
        {
            get { return _AddGroupBoxHeaderText; }
            set
            {
                _AddGroupBoxHeaderText = value;
                OnPropertyChanged("AddGroupBoxHeaderText");
            }
        }

        public ICommand EditCustomLabelCommand
        {
            get
            {
                if (_EditCustomLabelCommand == null)
                {
                    _EditCustomLabelCommand = new RelayCommand(
                        param =>
                        {
                            // Only a CustomLabelItem parameter is handled. Anything else,
                            // including null, does nothing.
                            if (param is CustomLabelItem)
                            {
                                CustomLabelItem item = (CustomLabelItem)param;
                                this.Arguments = item.Arguments;
                                this.BarcodeHeight = item.BarcodeHeight;
                                this.BarcodeType = item.BarcodeType;
                                // Setting the type here re-runs SetVisibleFields, so the form
                                // shows the groups that match the loaded item.
                                this.CustomLabelType = item.CustomLabelType;
                                this.XPosition = item.CustomLabelXPosition;
                                this.YPosition = item.CustomLabelYPosition;
                                this.EndingX = item.EndingX;
                                this.EndingY = item.EndingY;
                                this.GraphicLocation = item.GraphicLocation;
                                this.TextString = item.TextString;
                                this.ThinBarWidth = item.ThinBarWidth;
                                // Removing the item while it is being edited is what makes Add act
                                // as Update. Add then appends the edited copy, so the list never
                                // holds both the old and new versions.
                                this.Items.Remove(item);
                                // Edit mode is shown only through these two captions. ClearItem is
                                // what switches them back.
                                this.AddUpdateButtonText = "Update";
                                this.AddGroupBoxHeaderText = "Update Layout Item";
                            }
                        },
                        param => true
                        );
                }
                return _EditCustomLabelCommand;
            }
        }

        public ICommand DeleteCustomLabelCommand
        {
            get
            {
                if (_DeleteCustomLabelCommand == null)
                {
                    _DeleteCustomLabelCommand = new RelayCommand(
                        param =>
                        {
                            // A non-item parameter does nothing. Remove also does nothing when the
                            // item is not in the list, for example one already taken out by Edit.
                            if (param is CustomLabelItem)
                            {
                                CustomLabelItem item = (CustomLabelItem)param;
                                this.Items.Remove(item);
                            }
                        },
                        param => true
                        );
                }
                return _DeleteCustomLabelCommand;
            }
        }

        public string AddUpdateButtonText
        {
            get { return _AddUpdateButtonText; }
            set
            {
                _AddUpdateButtonText = value;
                OnPropertyChanged("AddUpdateButtonText");
            }
        }

    }
}
