/*
 * Backs a popup where the user edits a font: family, size, colour, weight, style, stretch and four
 * text decorations. A requester hands in a Fontz through SelectedFont, which spreads it over the
 * individual bindable properties and keeps the original. Reading SelectedFont later rebuilds a
 * Fontz from those properties. The answer is published as FontChangeCompleted, tagged with
 * FontProcessID. SaveCommand sends the edited font, while hiding, closing or minimising the popup
 * without saving sends back the font it was given. The _Answered flag stops a close that follows
 * Save, or a second close, from sending another answer.
 */
using System;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Client.Views;
using System.Windows;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using System.Windows.Media;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// User selects from a list of fonts for the displayed document.
    /// </summary>
    public class FontChooserViewModel : PopupViewModelBase, IFontChooserViewModel
    {
        private IUnityContainer _container; //helpful to store this for later dependency injection resolution
        private ILogger _Logger;
        private IEventAggregator _events; //The event aggregator
        /// <summary>
        /// Black Tahoma is what the chooser shows until a font is handed in through SelectedFont.
        /// </summary>
        private Color _Color = Colors.Black;
        private FontFamily _Font = new FontFamily("Tahoma");
        private bool _Underline;
        private bool _Baseline;
        private bool _Strikethrough;
        private bool _Overline;
        private string _FontProcessID;
        private FontStyle _FontStyles;
        private FontWeight _FontWeight;
        private FontStretch _Stretch;
        /// <summary>
        /// The font last handed in, returned unchanged if the popup is closed without saving.
        /// </summary>
        private Fontz _GivenFont;
        /// <summary>
        /// Set once an answer has been published and never cleared in this class, so any later
        /// close publishes nothing.
        /// </summary>
        private bool _Answered;

        public event EventHandler<EventArgs> SaveCompleted;

        /// <summary>
        /// Initializes a new instance of the FontChooserViewModel class.
        /// </summary>
        public FontChooserViewModel(IFontChooserView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Font Chooser", "Shell", "FontPicker", PopupWindowState.Visible)
        {
            _container = container;
            this._events = eventaggregator;
            _Logger = logger;
            // Seeding through the setter also makes this default Fontz the font returned on an
            // unsaved close, until a requester sets its own.
            SelectedFont = new Fontz();
            PropertyChanged += FontChooserViewModel_PropertyChanged;
        }

        /// <summary>
        /// Closed without Save (its frame's X, or the shell closing the popups), the chooser
        /// answers its requester with the font it was given, unchanged.
        /// </summary>
        void FontChooserViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The _Answered check matters because SaveCommand hides the popup after publishing.
            // Without it, that hide would send the original font right after the edited one.
            if (e.PropertyName == "WindowState" && !_Answered && (WindowState == PopupWindowState.Closed || WindowState == PopupWindowState.Hidden || WindowState == PopupWindowState.Minimized))
            {
                _Answered = true;
                _events.GetEvent<FontChangeCompleted>().Publish(new FontEvent() { ProcesGUID = FontProcessID, Font = _GivenFont });
            }
        }

        #region View Model Properties

        public FontStretch FontStretch
        {
            get { return _Stretch; }
            set
            {
                _Stretch = value;
                OnPropertyChanged("FontStretch");
            }
        }
        public string FontProcessID
        {
            get { return _FontProcessID; }
            set
            {
                _FontProcessID = value;
                OnPropertyChanged("FontProcessID");
            }
        }
        /// <summary>
        /// A new brush is created on every read. FontColor's setter raises FontBrush, so bindings
        /// re-read it when the colour changes.
        /// </summary>
        public System.Windows.Media.SolidColorBrush FontBrush
        {
            get{
                return new System.Windows.Media.SolidColorBrush(FontColor);
            }
        }


        public FontWeight FontWeight
        {
            get { return _FontWeight; }
            set
            {
                _FontWeight = value;
                OnPropertyChanged("FontWeight");
            }
        }
        public FontStyle FontStyles
        {
            get { return _FontStyles; }
            set
            {
                _FontStyles = value;
                OnPropertyChanged("FontStyles");
            }
        }
        public FontFamily Font
        {
            get { return _Font; }
            set { _Font = value; OnPropertyChanged("Font"); }
        }

        public Color FontColor
        {
            get { return _Color; }
            set { _Color = value; OnPropertyChanged("FontColor"); OnPropertyChanged("FontBrush"); }
        }
        public Fontz SelectedFont
        {
            get
            {
                // Each read builds a fresh Fontz from the current properties, so an earlier copy
                // does not follow later edits.
                Fontz f = new Fontz();
                f.Color = FontColor;
                f.decorations = new PriraVik.BusinessObjects.TextDecorations();
                f.decorations.Baseline = Baseline;
                f.decorations.Overline = Overline;
                f.decorations.Underline = Underline;
                f.decorations.Strikethrough = this.Strikethrough;
                // FontFamily.ToString gives back the family's source name, which the setter turns
                // into a FontFamily again.
                f.familyName = Font.ToString();
                f.size = FontSize;
                f.strecth = FontStretch;
                f.style = FontStyles;
                f.weight = FontWeight;
                return f;
            }
            set
            {
                // The given instance itself is stored for the unsaved-close answer, not a rebuilt
                // one.
                _GivenFont = value;
                FontColor = value.Color;
                // When the given font has no decorations, the four decoration flags keep whatever
                // values they already had.
                if (value.decorations != null)
                {
                    this.Underline = value.decorations.Underline;
                    this.Overline = value.decorations.Overline;
                    this.Baseline = value.decorations.Baseline;
                    this.Strikethrough = value.decorations.Strikethrough;
                }
                // Each assignment raises its own PropertyChanged, so bindings refresh property by
                // property.
                Font = new FontFamily(value.familyName);
                FontSize = value.size;
                FontStretch = value.strecth;
                FontStyles = value.style;
                FontWeight = value.weight;
            }
        }
   	   private double _fontSize;
        public double FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; OnPropertyChanged("FontSize"); }
        }
        public bool Overline
        {
            get { return _Overline; }
            // Decorations is raised along with each individual flag, for bindings that depend on
            // the combined set of decorations.
            set { _Overline = value; OnPropertyChanged("Overline"); OnPropertyChanged("Decorations"); }
        }
        public bool Strikethrough
        {
            get { return _Strikethrough; }
            set { _Strikethrough = value; OnPropertyChanged("Strikethrough"); OnPropertyChanged("Decorations"); }
        }
        public bool Baseline
        {
            get { return _Baseline; }
            set { _Baseline = value; OnPropertyChanged("Baseline"); OnPropertyChanged("Decorations"); }
        }
        public bool Underline
        {
            get { return _Underline; }
            set { _Underline = value; OnPropertyChanged("Underline"); OnPropertyChanged("Decorations"); }
        }

        #endregion

        #region MyRegion
        private RelayCommand _SaveCommand;
        /// <summary>
        /// Gets the SaveCommand.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        // The order matters: the font is published, _Answered is set and only then
                        // is the popup hidden, so the close handler sees _Answered and stays
                        // silent. Any exception is swallowed. If it happens before _Answered is
                        // set, the popup stays open and a later close still answers with the given
                        // font.
                        try
                        {
                            FontEvent f = new FontEvent();
                            f.ProcesGUID = FontProcessID;
                            f.Font = SelectedFont;
                            _events.GetEvent<FontChangeCompleted>().Publish(f);
                            // Subscribers receive a new plain object as sender, not this view
                            // model.
                            if (SaveCompleted != null) SaveCompleted(new object(), new EventArgs());
                            _Answered = true;
                            WindowState = PopupWindowState.Hidden;
                        }
                        catch (Exception e)
                        {
                        }
                    },
                    param => true);
                }

                return _SaveCommand;
            }
        }
        #endregion
    }
}
