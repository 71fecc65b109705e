/*
 * Edits a text insertion rule, shows only the input fields its insert type uses, previews it on
 * sample strings and publishes it on save. The view model subscribes to its own PropertyChanged,
 * so changing Index, Length, Text, SearchText or InsertType reruns Apply over the SampleContents
 * rows. The AddText property converts between the separate editing properties and an AddText
 * object, mapping an unset Index or Length to -1 and back. Save rejects a blank Text for Fill and
 * Repeat and otherwise publishes a SaveInsertTextEvent tagged with GUID; the popup closes only
 * when that succeeds.
 */
namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    #region Using Directives

    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using PriraVik.Client.Infrastructure;
    using System.Windows.Input;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Desktop.TranslationEditor.GUI.Views;
    using PriraVik.DataHelper.Translation;
    using PriraVik.Client.Infrastructure.Help;
    using PriraVik.Desktop.TranslationEditor.GUI.Events;

    #endregion

    public class AppendTextPopupViewModel : PopupViewModelBase, IAppendTextPopupViewModel
    {
        #region Private Class Fields

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private List<InsertTextType> _TextTypes;
        private string _GUID;
        private RelayCommand _HelpCommand;
        private bool _LengthVisible;
        private bool _SearchTextVisible;
        private bool _IndexVisible;
        private int? _Index;
        private int? _Length;
        private InsertTextType _InsertType;
        private string _Text;
        private string _SearchText;
        private RelayCommand _ClearCommand;
        private RelayCommand _SaveCommand;
        private RelayCommand _TestCommand;
        private RelayCommand _CancelCommand;
        private List<string> _SampleData;
        private DataTable _SampleContents;
        /// <summary>
        /// Header of the second SampleContents column; Apply addresses that column by index 1.
        /// </summary>
        private string FormatColumn = "Output";

        #endregion

        #region Constructor and Overrides

        public AppendTextPopupViewModel(IAppendTextPopupView view, IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Append Text", "Translation Mapper GUI", "AppendTextToString",
                PriraVik.Client.Infrastructure.PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Lists every InsertTextType value in Enum.GetValues order, which is ascending by
            // underlying value.
            List<InsertTextType> list = new List<InsertTextType>();
            foreach (object o in Enum.GetValues(typeof(InsertTextType)))
            {
                list.Add((InsertTextType)o);
            }
            TextTypes = list;

            // Clear runs before the handler is attached, so the initial reset does not trigger
            // Apply; from the next line on, input changes do.
            Clear();
            this.PropertyChanged += AppendTextPopupViewModel_PropertyChanged;
        }

        #endregion

        #region Events and Handlers

        /// <summary>
        /// Only the five editable inputs rerun the preview. Notifications for the visibility flags,
        /// GUID, SampleData and SampleContents fall to the default branch and are ignored.
        /// </summary>
        void AppendTextPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string prop = e.PropertyName;
            switch (prop)
            {
                case "Index":
                case "Length":
                case "Text":
                case "SearchText":
                case "InsertType":
                    Apply();
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Public Properties

        public List<InsertTextType> TextTypes
        {
            get { return _TextTypes; }
            // Raises no PropertyChanged, unlike the other properties, so a view bound before a
            // replacement would not see the new list.
            set { _TextTypes = value; }
        }

        public string GUID
        {
            get { return this._GUID; }
            // Sent as the payload ID by Save; it takes no part in the preview.
            set { this._GUID = value; OnPropertyChanged("GUID"); }
        }

        /// <summary>
        /// Resets every input to its empty state: no index or length, Append type, and empty text
        /// and search text. Each assignment notifies, so once the handler is attached Apply can run
        /// up to five times. Setting Append also hides all three optional fields. FocusStart is
        /// turned off for the reset and on again afterwards.
        /// </summary>
        private void Clear()
        {
            this.FocusStart = false;

            this.Index = null;
            this.Length = null;
            this.InsertType = InsertTextType.Append;
            this.Text = "";
            this.SearchText = "";

            this.FocusStart = true;
        }

        public ICommand HelpCommand
        {
            get
            {
                if (_HelpCommand == null)
                {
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

        private bool Save()
        {
            // Only Fill and Repeat need a value; other types may save with empty Text.
            // Whitespace-only text passes this check because it is compared with "" without
            // trimming.
            if (this.AddText.InsertType == InsertTextType.Fill || this.AddText.InsertType == InsertTextType.Repeat)
            {
                if (this.AddText.Text == null || this.AddText.Text == "")
                {
                    Message message = new Message() { Title = "Entry Error", MessageContents = "The value you are inserting cannot be blank." };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                    // Returning false keeps the popup open, because SaveCommand hides it only on
                    // success.
                    return false;
                }
            }

            SaveInsertTextPayload payload = new SaveInsertTextPayload();
            payload.ID = this.GUID;
            // AddText builds a fresh object on each read, so the payload carries a snapshot of the
            // current inputs that later edits do not change.
            payload.InsertValues = this.AddText;
            _EventAggregator.GetEvent<SaveInsertTextEvent>().Publish(payload);
            return true;
        }

        private void Apply()
        {
            if (this.SampleDataVisible && this.SampleContents != null)
            {
                foreach (DataRow r in this.SampleContents.Rows)
                    r[1] = "";

                // The rule is read once into item and used for every row; the type check below
                // reads AddText again, which builds another object with the same values.
                AddText item = this.AddText;

                foreach (DataRow r in this.SampleContents.Rows)
                {
                    // An exception puts "Error: " and its message into that row's output and the
                    // loop carries on with the next row.
                    try
                    {
                        string originalText = r[0].ToString();

                        // For Fill and Repeat, a null, empty or whitespace-only Text copies the
                        // input unchanged instead of calling AppendText. For example, Repeat with
                        // Text "  " previews each input as itself.
                        if (this.AddText.InsertType == InsertTextType.Fill || this.AddText.InsertType == InsertTextType.Repeat)
                        {
                            if (item.Text == null || item.Text.Trim() == "")
                            {
                                r[1] = originalText;
                            }
                            else
                            {
                                r[1] = TextManipulation.AppendText(originalText, item);
                            }
                        }
                        else
                        {
                            r[1] = TextManipulation.AppendText(originalText, item);
                        }
                    }
                    catch (Exception exc)
                    {
                        r[1] = "Error: " + exc.Message;
                    }
                }
            }
        }

        /// <summary>
        /// Converts between the nullable editing properties and the -1-based AddText form. Reading
        /// with Index null and Length 5 gives item.Index -1 and item.Length 5. Writing runs Clear
        /// first, then copies only Index or Length values above -1, so Index 3 with Length -1
        /// leaves Index 3 and Length null. A null value only clears. Each copied field notifies and
        /// so reruns the preview.
        /// </summary>
        public AddText AddText
        {
            get
            {
                AddText item = new AddText();
                if (this.Index.HasValue)
                    item.Index = this.Index.Value;
                else
                    item.Index = -1;

                if (this.Length.HasValue)
                    item.Length = this.Length.Value;
                else
                    item.Length = -1;

                item.InsertType = this.InsertType;
                item.Text = this.Text;
                item.SearchText = this.SearchText;

                return item;
            }
            set
            {
                Clear();

                if (value != null)
                {
                    if (value.Index > -1)
                        this.Index = value.Index;

                    if (value.Length > -1)
                        this.Length = value.Length;

                    this.InsertType = value.InsertType;
                    this.Text = value.Text;
                    this.SearchText = value.SearchText;
                }
            }
        }

        #region Visibility Properties

        public bool IndexVisible
        {
            get { return _IndexVisible; }
            set { _IndexVisible = value; OnPropertyChanged("IndexVisible"); }
        }

        public bool LengthVisible
        {
            get { return _LengthVisible; }
            set { _LengthVisible = value; OnPropertyChanged("LengthVisible"); }
        }

        public bool SearchTextVisible
        {
            get { return _SearchTextVisible; }
            set { _SearchTextVisible = value; OnPropertyChanged("SearchTextVisible"); }
        }

        public string SearchText
        {
            get { return _SearchText; }
            set { _SearchText = value; OnPropertyChanged("SearchText"); }
        }

        public string Text
        {
            get { return _Text; }
            set { _Text = value; OnPropertyChanged("Text"); }
        }

        /// <summary>
        /// Notifies InsertType first, which reruns the preview through the handler. It then hides
        /// all three optional fields and shows only the one the type uses: Length for Fill and
        /// Repeat, Index for Index, SearchText for SearchFirst and SearchLast. Any other type, such
        /// as Append, shows none of them. Hidden fields keep their values, and AddText still
        /// includes them.
        /// </summary>
        public InsertTextType InsertType
        {
            get { return _InsertType; }
            set { _InsertType = value; OnPropertyChanged("InsertType");
            LengthVisible = false;
            SearchTextVisible = false;
            IndexVisible = false;

            switch (value)
            {
                case InsertTextType.Fill:
                case InsertTextType.Repeat:
                    LengthVisible = true;
                    break;
                case InsertTextType.Index:
                    IndexVisible = true;
                    break;
                case InsertTextType.SearchFirst:
                case InsertTextType.SearchLast:
                    SearchTextVisible = true;
                    break;
                default:
                    break;
            }
            }
        }

        /// <summary>
        /// Null means no length was entered; AddText turns it into -1.
        /// </summary>
        public int? Length
        {
            get { return _Length; }
            set { _Length = value; OnPropertyChanged("Length"); }
        }

        /// <summary>
        /// Null means no index was entered; AddText turns it into -1.
        /// </summary>
        public int? Index
        {
            get { return _Index; }
            set { _Index = value; OnPropertyChanged("Index"); }
        }

        #endregion

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        (param) =>
                        {
                            // With sample data present, the resets reach the handler and refresh
                            // the preview.
                            Clear();
                        },
                        (param) => true);
                }
                return _ClearCommand;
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
                            // The popup hides only when Save validated and published the rule;
                            // after a validation message it stays open so the entry can be
                            // corrected.
                            if (this.Save())
                            {
                                this.WindowState = PopupWindowState.Hidden;
                            }
                        },
                        (param) => true);
                }
                return _SaveCommand;
            }
        }

        public ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    _TestCommand = new RelayCommand(
                        (param) =>
                        {
                            // Runs the same preview the property handler triggers, which fills the
                            // outputs when SampleData was assigned and no input has changed since.
                            this.Apply();
                        },
                        (param) => true);
                }
                return _TestCommand;
            }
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
                            // Hides without publishing anything; the inputs are left as they are.
                            this.WindowState = PopupWindowState.Hidden;
                        },
                        (param) => true);
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// False for a null or empty list; Apply checks it before touching any row.
        /// </summary>
        public bool SampleDataVisible
        {
            get
            {
                if (_SampleData == null || _SampleData.Count == 0)
                    return false;
                else
                    return true;
            }
        }

        public List<string> SampleData
        {
            get { return _SampleData; }
            // Rebuilds SampleContents with blank outputs. The handler ignores these notifications,
            // so outputs appear only after an input changes or TestCommand runs.
            set { _SampleData = value; OnPropertyChanged("SampleData"); 
                OnPropertyChanged("SampleDataVisible"); BuildSample(); }
        }

        public DataTable SampleContents
        {
            get { return _SampleContents; }
            set { _SampleContents = value; OnPropertyChanged("SampleContents"); }
        }

        /// <summary>
        /// Always builds a new table: one row per sample string with a blank output, or only the
        /// two columns when SampleData is null.
        /// </summary>
        private void BuildSample()
        {
            DataTable container = new DataTable();

            container.Columns.Add("Input");
            container.Columns.Add(FormatColumn);

            if (this.SampleData != null)
            {
                foreach (string s in this.SampleData)
                {
                    container.Rows.Add(new string[] { s, "" });
                }
            }

            this.SampleContents = container;
        }

        #endregion
    }
}
