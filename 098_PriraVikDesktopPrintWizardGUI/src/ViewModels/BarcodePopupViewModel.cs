using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.PrintWizard.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.DataHelper.Printing;
using PriraVik.Desktop.PrintWizard.GUI.Events;
using PriraVik.Desktop.PrintWizard.GUI.Models;
using Fontz = PriraVik.BusinessObjects.Fontz;

namespace PriraVik.Desktop.PrintWizard.GUI.ViewModels
    {
    /// <summary>
    /// Class BarcodePopupViewModel
    /// Class for the edit dialog used to set up a barcode.
    /// </summary>
    public class BarcodePopupViewModel : PopupViewModelBase, IBarcodePopupViewModel
        {
        /// <summary>
        /// The _ barcode dictionary
        /// </summary>
        private Dictionary<BarcodeTypes, string> _BarcodeDictionary;

        /// <summary>
        /// The event aggregator
        /// </summary>
        private IEventAggregator _EventAggregator;

        /// <summary>
        /// The unity container
        /// </summary>
        private IUnityContainer _Container;

        /// <summary>
        /// The logger
        /// </summary>
        private ILogger _Logger;

        /// <summary>
        /// The security permissions of the user
        /// </summary>
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Gets or sets the barcode dictionary.
        /// </summary>
        /// <value>The barcode dictionary.</value>
        public Dictionary<BarcodeTypes, string> BarcodeDictionary
            {
            get
                {
                return _BarcodeDictionary;
                }
            set
                {
                _BarcodeDictionary = value;
                OnPropertyChanged("BarcodeDictionary");
                }
            }

        /// <summary>
        /// Fills up the dictionary used by the Font combobox.
        /// </summary>
        private void PopulateDictionary()
            {
            // The enum value is the key and the text is the name shown to the user. Every key must
            // be a distinct BarcodeTypes value, or the dictionary initializer throws.
            Dictionary<BarcodeTypes, string> dictionary = new Dictionary<BarcodeTypes, string>()
            {
                {BarcodeTypes.Code11, "Code 11" },
                {BarcodeTypes.Code39_Standard, "Code 39" },
                {BarcodeTypes.Code39_Extended, "Code 39 Extended" },
                {BarcodeTypes.Code128A, "Code 128 A" },
                {BarcodeTypes.Code128B, "Code 128 B" },
                {BarcodeTypes.Code128C, "Code 128 C" },
                {BarcodeTypes.Interleaved2Of5, "Interleaved 2 of 5" },
                {BarcodeTypes.MSI, "MSI - no check digit" },
                {BarcodeTypes.MSI_Mod10, "MSI - mod 10 check digit" },
                {BarcodeTypes.MSI_Mod11, "MSI - mod 11 check digit" },
                {BarcodeTypes.MSI_Mod11Mod10, "MSI - mod 11 mod 10 check digit" },
                {BarcodeTypes.MSI_TwoMod10, "MSI - mod 10 mod 10 check digit" },
                {BarcodeTypes.SSCC18_CheckSumProvided, "SSCC-18 checksum provided" },
                {BarcodeTypes.SSCC18_CheckSumNotProvided, "SSCC-18 checksum not provided" },
                {BarcodeTypes.Standard2of5_Standard, "Standard 2 of 5" },
                {BarcodeTypes.Standard2of5_CheckSum, "Standard 2 of 5 with checksum" },
            };
            // The whole dictionary is assigned through the property so that a change notification
            // is raised.
            BarcodeDictionary = dictionary;
            }

        /// <summary>
        /// The maximum width of the barcode object
        /// </summary>
        public int? MaxWidth
            {
            get
                {
                return _MaxWidth;
                }
            set
                {
                _MaxWidth = value;
                // MaxWidth is not sent with BarcodeItem. It travels only in the save payload.
                OnPropertyChanged("MaxWidth");
                }
            }

        /// <summary>
        /// The _ maximum width of the barcode object
        /// </summary>
        private int? _MaxWidth = 200;


        /// <summary>
        /// The _ bar code width
        /// </summary>
        private int? _BarWidth = 3;

        /// <summary>
        /// The _ bar code height
        /// </summary>
        private int? _BarHeight = 50;

        /// <summary>
        /// Initializes a new instance of the <see cref="BarcodePopupViewModel" /> class.
        /// Constructor for the BarcodePopupViewModel class.
        /// </summary>
        /// <param name="view">The View class for this ViewModel.</param>
        /// <param name="eventaggregator">An instance of Prism's built-in EventAggregator class.</param>
        /// <param name="container">An instance of the UnityContainer built-in class.</param>
        /// <param name="logger">An instance of the logger class for error handling.</param>
        ///<param name="securityRegistry">The object containing security level for user</param>
        public BarcodePopupViewModel(IBarcodePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Output Setup","Print Wizard GUI", "PrintWizardBarcodeSetup", PopupWindowState.Closed)
            {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            
            // The dictionary and MappingTypes are filled before any defaults are applied, because
            // the clear action indexes MappingTypes.
            PopulateDictionary();
            MappingTypes = new List<string>();
            MappingTypes.Add("Text");
            MappingTypes.Add("Barcode");
            // Code 128 B is the starting symbology. The height of 20 and width of 3 match the
            // fallbacks BarcodeItem uses for null sizes.
            Barcode = BarcodeTypes.Code128B;
            BarHeight = 20;
            BarWidth = 3;
            // The caption starts hidden, and the caption font stays unset until BarcodeItem is
            // assigned or the clear action runs.
            CaptionEnabled = false;
            
            }

        /// <summary>
        /// The _ mapping types
        /// </summary>
        public List<String> MappingTypes { get; set; }

        /// <summary>
        /// The _ mapping type
        /// </summary>
        private String _MappingType;

        /// <summary>
        /// Gets or sets the type of the mapping that was passed in.
        /// </summary>
        /// <value>The type of the mapping.</value>
        public String MappingType
            {
            get
                {
                return _MappingType;
                }
            set
                {
                _MappingType = value;
                OnPropertyChanged("MappingType");
                // The comparison trims and ignores case, so " text " also counts as text. Null and
                // every other value, including "Barcode", enable the barcode.
                if (value != null && value.Trim().ToUpper() == "TEXT")
                    {
                    // Text mode turns the barcode off. BarcodeItem carries this as Enabled, and
                    // assigning an item with Enabled false brings the dialog back to text mode.
                    Enabled = false;
                    }
                else
                    {
                    Enabled = true;
                    }
                }
            }

        /// <summary>
        /// The clear command used to wipe all entries from the view
        /// </summary>
        private RelayCommand _ClearCommand;

        /// <summary>
        /// Gets or sets the Clear command.
        /// </summary>
        /// <value>The command associated with the button by the same name.</value>
        public ICommand ClearCommand
            {
            get
                {
                if (_ClearCommand == null)
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // MappingTypes[0] is "Text" because the constructor adds "Text" first.
                        // Clearing therefore depends on that order.
                        MappingType = MappingTypes[0];
                        BarHeight = 50;
                        BarWidth = 3;
                        CaptionEnabled = false;
                        // A fresh Fontz replaces the caption font. Its setter also notifies
                        // CaptionFontFamily.
                        CaptionFont = new Fontz();
                    }, param => true);
                return _ClearCommand;
                }
            }

        /// <summary>
        /// The cancel command used to close the window without affecting the barcode
        /// </summary>
        private RelayCommand _CancelCommand;

        /// <summary>
        /// Gets or sets the cancel command.
        /// </summary>
        /// <value>The command associated with the button by the same name.</value>
        public ICommand CancelCommand
            {
            get
                {
                if (_CancelCommand == null)

                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Cancel only closes the window. Nothing is published, so the layout keeps
                        // its previous barcode.
                        this.WindowState = PopupWindowState.Closed;
                    }, param => true);
                return _CancelCommand;
                }
            }

        /// <summary>
        /// The save command used to save the information to the barcode
        /// </summary>
        private RelayCommand _SaveCommand;

        /// <summary>
        /// Gets or sets the save command.
        /// </summary>
        /// <value>The command associated with the button by the same name.</value>
        public ICommand SaveCommand
            {
            get
                {
                if (_SaveCommand == null)

                    _SaveCommand = new RelayCommand(param =>
                    {
                        BarcodeSavedEventPayload payload = new BarcodeSavedEventPayload();
                        payload.UniqueID = UniqueID;
                        // BarcodeItem builds a new Barcode from the current fields on every read.
                        // The payload therefore holds a snapshot taken at save time.
                        payload.Barcode = BarcodeItem;
                        // A null MaxWidth falls back to 250. That is not the field's initial 200,
                        // so an empty width box yields a wider limit than the default.
                        if (MaxWidth != null)
                            {
                            payload.MaxWidth = (int)MaxWidth;
                            }
                        else
                            {
                            payload.MaxWidth = 250;
                            }
                        // The payload is published before the window closes, so listeners receive
                        // it while the dialog is still open. UniqueID lets receivers tell which
                        // layout field the barcode belongs to.
                        _EventAggregator.GetEvent<BarcodeSavedEvent>().Publish(payload);
                        this.WindowState = PopupWindowState.Closed;
                    }, param => true);
                return _SaveCommand;
                }
            }

        /// <summary>
        /// The barcode
        /// </summary>
        private BarcodeTypes barcode;

        /// <summary>
        /// Gets or sets the barcode.
        /// </summary>
        /// <value>The barcode.</value>
        public BarcodeTypes Barcode
            {
            get
                {
                return barcode;
                }
            set
                {
                barcode = value;
                OnPropertyChanged("Barcode");
                }
            }

        /// <summary>
        /// The _ caption font
        /// </summary>
        private PriraVik.BusinessObjects.Fontz _CaptionFont;

        /// <summary>
        /// Gets or sets the font used for the caption text.
        /// </summary>
        /// <value>The font used for the caption.</value>
        public PriraVik.BusinessObjects.Fontz CaptionFont
            {
            get
                {
                return _CaptionFont;
                }
            set
                {
                _CaptionFont = value;
                OnPropertyChanged("CaptionFont");
                // CaptionFontFamily is read from CaptionFont, so a change to the font has to
                // announce both names.
                OnPropertyChanged("CaptionFontFamily");
                }
            }

        /// <summary>
        /// Gets the caption font family name.
        /// </summary>
        /// <value>The caption font family.</value>
        public String CaptionFontFamily
            {
            get
                {
                // This reads familyName directly, so CaptionFont must be set before this property
                // is read.
                return _CaptionFont.familyName;
                }
            // Assignments are ignored. The family name only ever comes from CaptionFont.
            set { }
            }

        /// <summary>
        /// The _ caption font command
        /// </summary>
        private RelayCommand _CaptionFontCommand;

        /// <summary>
        /// Gets or sets the caption font command.
        /// </summary>
        /// <value>The caption font command.</value>
        public ICommand CaptionFontCommand
            {
            get
                {
                if (_CaptionFontCommand == null)

                    _CaptionFontCommand = new RelayCommand(param =>
                    {
                        // The current font is captured before the worker starts, so the picker
                        // begins from the font shown when the command ran.
                        Fontz fontToEdit = CaptionFont;
                        IFontSelection fontService = _Container.Resolve<IFontSelection>();
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = false;
                        Fontz font = new Fontz();
                        // DoWork runs on a pool thread. It only writes the local font and never
                        // touches properties bound to the view.
                        worker.DoWork += delegate (object s, DoWorkEventArgs args)
                        {
                            font = fontService.GetFont(fontToEdit);
                        };
                        // When the worker is started from the UI thread, RunWorkerCompleted runs
                        // back on that thread. Assigning CaptionFont here raises its change
                        // notifications where the bindings expect them.
                        worker.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                        {
                            CaptionFont = font;
                        };
                        // The command returns at once, and the caption font changes only after
                        // GetFont finishes.
                        worker.RunWorkerAsync();
                    }, param => true);
                return _CaptionFontCommand;
                }
            }

        /// <summary>
        /// The _ enabled
        /// </summary>
        private Boolean _Enabled;

        /// <summary>
        /// Gets or sets the bar width.
        /// </summary>
        /// <value>The width of the bar.</value>
        public int? BarWidth
            {
            get
                {
                return _BarWidth;
                }
            set
                {
                _BarWidth = value;
                OnPropertyChanged("BarWidth");
                }
            }

        /// <summary>
        /// Gets or sets enabled.
        /// </summary>
        /// <value>enabled.</value>
        public Boolean Enabled
            {
            get
                {
                return _Enabled;
                }
            set
                {
                _Enabled = value;
                OnPropertyChanged("Enabled");
                }
            }

        /// <summary>
        /// The _ caption enabled
        /// </summary>
        private Boolean _CaptionEnabled;

        /// <summary>
        /// Gets or sets whether the caption for the barcode is enabled.
        /// </summary>
        /// <value>If caption for the barcode is enabled or not.</value>
        public Boolean CaptionEnabled
            {
            get
                {
                return _CaptionEnabled;
                }
            set
                {
                _CaptionEnabled = value;
                OnPropertyChanged("CaptionEnabled");
                }
            }

        /// <summary>
        /// The _ unique ID
        /// </summary>
        private String _UniqueID;

        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        public String UniqueID
            {
            get
                {
                return _UniqueID;
                }
            set
                {
                _UniqueID = value;
                OnPropertyChanged("UniqueID");
                }
            }

        /// <summary>
        /// Gets or sets the barcode item.
        /// </summary>
        /// <value>The barcode item.</value>
        public PriraVik.DataHelper.Printing.Barcode BarcodeItem
            {
            get
                {
                PriraVik.DataHelper.Printing.Barcode result = new DataHelper.Printing.Barcode();
                // The caption's foreground colour comes from the caption font's Color and is cast
                // to the printing Colour type. The font colour and the barcode colour therefore
                // always match.
                result.Foreground = (PriraVik.DataHelper.Printing.Colour)CaptionFont.Color;
                result.barcodeType = Barcode;
                result.captionTextShown = CaptionEnabled;
                result.Enabled = Enabled;
                result.Font = ConvertObjects.ConvertFont(CaptionFont);
                // A null bar width becomes 3. This is the same value the constructor and the clear
                // action use.
                if (BarWidth != null)
                    {
                    result.barWidth = (int)BarWidth;
                    }
                else
                    {
                    result.barWidth = 3;
                    }
                // A null height becomes 20. This matches the constructor's starting height, while
                // the clear action uses 50.
                if (BarHeight != null)
                    {
                    result.height = (int)BarHeight;
                    }
                else
                    {
                    result.height = 20;
                    }
                return result;
                }
            set
                {
                // A null or disabled barcode resets the dialog to its cleared state. The clear
                // action already selects MappingTypes[0], and "Text" is set again here so that the
                // text mode does not depend on that list order.
                if (value == null || !value.Enabled)
                    {
                    ClearCommand.Execute(null);
                    MappingType = "Text";
                    }
                else
                    {
                    // Setting "Barcode" already turns Enabled on through the MappingType setter.
                    // The explicit Enabled = true below repeats that on purpose.
                    MappingType = "Barcode";
                    Enabled = true;
                    Barcode = value.barcodeType;
                    CaptionEnabled = value.captionTextShown;
                    BarHeight = value.height;
                    BarWidth = value.barWidth;
                    // The stored font is converted back into a Fontz. Assigning it also raises the
                    // change for CaptionFontFamily.
                    CaptionFont = ConvertObjects.ConvertFont(value.Font);
                    }
                }
            }

        /// <summary>
        /// Gets or sets the height of the bar.
        /// </summary>
        /// <value>The height of the bar.</value>
        public int? BarHeight
            {
            get
                {
                return _BarHeight;
                }
            set
                {
                _BarHeight = value;
                OnPropertyChanged("BarHeight");
                }
            }
        }
    }
