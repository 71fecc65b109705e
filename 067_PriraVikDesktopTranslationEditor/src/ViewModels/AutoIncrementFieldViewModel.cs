/*
 * Edits the auto-increment settings carried in Payload: a starting index, optional text that is
 * appended or prepended, and a leading-zeros flag. Assigning Payload does not load the editing
 * fields. The handler loads them after WindowState becomes Maximized, following a 200 ms wait on a
 * BackgroundWorker. Save builds a new EditAutoIncrementPayload from the fields, publishes it as a
 * SaveAutoIncrementEvent and hides the popup. Callers therefore assign Payload before maximizing
 * the popup, and Payload must be set when Save runs.
 */
namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    #region Using Directives

    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using PriraVik.Client.Infrastructure;
    using System.Windows.Input;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Desktop.TranslationEditor.GUI.Views;
    using PriraVik.DataHelper.Translation;
    using PriraVik.Client.Infrastructure.Help;

    #endregion

    public class AutoIncrementFieldViewModel : PopupViewModelBase, IAutoIncrementFieldViewModel
    {
        #region Private Class Fields

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private EditAutoIncrementPayload _Payload;
        private int _StartingIndex;
        private string _AppendText;
        private TextAppendingType _AppendType;
        private bool _TextVisible;
        private bool _AppendLeadingZeros;
        private List<TextAppendingType> _Types;
        private RelayCommand _CancelCommand;
        private RelayCommand _SaveCommand;
        private RelayCommand _HelpCommand;

        #endregion

        #region Constructor and Overrides

        public AutoIncrementFieldViewModel(IAutoIncrementFieldView view, IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Auto Increment", "Translation Mapper GUI", "AutoIncrementField",
                Client.Infrastructure.PopupWindowState.Hidden)
        {
            // The append types offered, in the order None, Append, Prepend.
            this.Types = new List<TextAppendingType>();
            this.Types.Add(TextAppendingType.None);
            this.Types.Add(TextAppendingType.Append);
            this.Types.Add(TextAppendingType.Prepend);
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // From here on the handler watches WindowState in order to load Payload into the
            // fields.
            this.PropertyChanged += AutoIncrementFieldViewModel_PropertyChanged;
        }

        #endregion

        #region Events and Handlers

        /// <summary>
        /// Only a change of WindowState to Maximized does anything; hiding the popup or any other
        /// state leaves the fields as they are.
        /// </summary>
        void AutoIncrementFieldViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == Client.Infrastructure.PopupWindowState.Maximized)
                {
                    // FocusStart stays off from here until the delayed load has finished.
                    this.FocusStart = false;
                    BackgroundWorker bw = new BackgroundWorker();
                    bw.WorkerReportsProgress = true;
                    bw.WorkerSupportsCancellation = false;
                    // The worker thread only sleeps for 200 ms; no data is read on it.
                    bw.DoWork += delegate(object s, DoWorkEventArgs args)
                    {
                        System.Threading.Thread.Sleep(200);
                    };

                    // RunWorkerCompleted is raised on the synchronization context that called
                    // RunWorkerAsync, normally the UI thread, so the properties are set there.
                    // When Payload or its Item is null, the fields keep whatever they last held,
                    // such as values from an earlier edit.
                    bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                    {
                        if (Payload != null && Payload.Item != null)
                        {
                            StartingIndex = Payload.Item.StartingIndex;
                            AppendType = Payload.Item.TextAppendingType;
                            AppendText = Payload.Item.AppendedText;
                            AppendLeadingZeros = Payload.Item.AppendLeadingZeros;
                        }

                        this.FocusStart = true;
                    };
                    bw.RunWorkerAsync();
                }
            }

        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Assigned by the caller before the popup is maximized. Save reuses its UniqueID and, when
        /// present, Item.UniqueID. Assigning it does not update the editing fields.
        /// </summary>
        public EditAutoIncrementPayload Payload
        {
            get { return _Payload; }
            set { _Payload = value; OnPropertyChanged("Payload"); }
        }
        public int StartingIndex
        {
            get { return _StartingIndex; }
            set { _StartingIndex = value; OnPropertyChanged("StartingIndex"); }
        }
        public string AppendText
        {
            get { return _AppendText; }
            set { _AppendText = value; OnPropertyChanged("AppendText"); }
        }
        public TextAppendingType AppendType
        {
            get { return _AppendType; }
            // TextVisible is false only for None; Append and Prepend show the text field.
            // AppendText keeps its value while hidden and is still saved.
            set { _AppendType = value; OnPropertyChanged("AppendType");
            if (value == TextAppendingType.None)
                this.TextVisible = false;
            else
                this.TextVisible = true;
            }
        }
        public bool TextVisible
        {
            get { return _TextVisible; }
            set { _TextVisible = value; OnPropertyChanged("TextVisible"); }
        }


        public bool AppendLeadingZeros
        {
            get { return _AppendLeadingZeros; }
            set { _AppendLeadingZeros = value; OnPropertyChanged("AppendLeadingZeros"); }
        }

        public List<TextAppendingType> Types
        {
            get { return _Types; }
            set { _Types = value; OnPropertyChanged("Types"); }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        (param) =>
                        {
                            // Hides without publishing; Payload and the fields keep their values
                            // until the next maximize with an Item reloads them.
                            this.WindowState = Client.Infrastructure.PopupWindowState.Hidden;
                        },
                        (param) => true);
                }
                return _CancelCommand;
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        (param) =>
                        {
                            // Builds a new payload rather than editing Payload, and Payload must
                            // be set because its UniqueID is read directly. The item is always
                            // saved as enabled. When Payload had no Item, the new item's UniqueID
                            // keeps the AutoIncrementItem default.
                            EditAutoIncrementPayload payload = new EditAutoIncrementPayload();
                            payload.UniqueID = this.Payload.UniqueID;
                            payload.Item = new AutoIncrementItem();
                            payload.Item.AppendedText = this.AppendText;
                            payload.Item.StartingIndex = this.StartingIndex;
                            payload.Item.TextAppendingType = this.AppendType;
                            payload.Item.Enabled = true;
                            payload.Item.AppendLeadingZeros = this.AppendLeadingZeros;
                            if (this.Payload.Item != null) payload.Item.UniqueID = this.Payload.Item.UniqueID;
                            _EventAggregator.GetEvent<SaveAutoIncrementEvent>().Publish(payload);
                            this.WindowState = Client.Infrastructure.PopupWindowState.Hidden;
                        },
                        (param) => true);
                }
                return _SaveCommand;
            }
        }

        public ICommand HelpCommand
        {
            get
            {
                if (_HelpCommand == null)
                {
                    // Built once and reused; each run loads a new HelpFileCatalog and publishes a
                    // DisplayMessageEvent when Open returns false for the key.
                    _HelpCommand = new RelayCommand(
                        (param) =>
                        {
                            HelpFileCatalog help = new HelpFileCatalog();
                            help.Load();
                            if (help.Open("A82E0E84-F42F-4268-A66E-CF1864C172B9") == false)
                            {
                                Message message = new Message() { Title = "Help Error", MessageContents = "The help file for Data Translations is currently not downloaded.  Please try again later." };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        },
                        (param) => true);
                }
                return _HelpCommand;
            }
        }
        #endregion
    }
}
