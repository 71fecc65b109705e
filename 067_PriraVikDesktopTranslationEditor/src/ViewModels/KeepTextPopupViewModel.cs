/*
 * Backs a popup that configures a keep-text rule, made of a KeepTextType, an index, a length and
 * two text values, and previews it on sample strings. Changing the rule type switches which inputs
 * are visible. Each input setter reruns Apply, which writes TextManipulation.KeepText output
 * beside every row of the Input/Output table built from SampleData. A second table, Sample, splits
 * each sample string into one character per column and is filled on a background worker after the
 * window opens. For the KeepSpecifiedText type, CalculateHighlight then lists the positions
 * covered by Index and Length. Saving publishes the current rule with GUID on SaveKeepTextEvent
 * and closes the popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using Unity;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using PriraVik.Desktop.TranslationEditor.GUI.Events;
using PriraVik.DataHelper.Translation;
using Help = PriraVik.Client.Infrastructure.Help;
using System.Data;
using System.ComponentModel;
using System.Threading;

namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    public class KeepTextPopupViewModel : PopupViewModelBase, IKeepTextPopupViewModel
    {
        #region Constructor and internal members

        /// <summary>
        /// Publishes the help-error message and the saved rule.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private RelayCommand _HelpCommand;

        /// <summary>
        /// Hands the view, the container and three fixed strings to PopupViewModelBase, then fills
        /// the type list and applies the default rule.
        /// </summary>
        public KeepTextPopupViewModel(IKeepTextPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Keep Specified Text", "Translation Mapper GUI", "KeepSpecifiedText")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Every KeepTextType value is listed, in the order Enum.GetValues returns them.
            List<KeepTextType> types = new List<KeepTextType>();
            foreach (Object o in Enum.GetValues(typeof(KeepTextType)))
                types.Add((KeepTextType)o);
            this.TextTypes = types;

            // initial population
            Clear();     
       
            // Attached after Clear, so the default values set there reach Apply only through the
            // setters' own calls.
            this.PropertyChanged += new PropertyChangedEventHandler(AppendTextPopupViewModel_PropertyChanged);

            
        }

        void AppendTextPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each listed setter also calls Apply directly, so a change to one of these properties
            // runs Apply twice.
            switch (e.PropertyName)
            {                   
                case "Index":
                case "Length":
                case "Text1":
                case "Text2":
                case "KeepType":
                    Apply();
                    break;
                default:
                    break;
            }

            // Only a change to Open starts the focus reset and the character-grid load. Closing
            // the window is ignored here.
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Open)
            {
                FocusWorkaround();
            }
        }

        #endregion
        #region Commands/Actions
        public ICommand HelpCommand
        {
            get
            {
                // Built on first access and reused for every later read.
                if (_HelpCommand == null)
                {
                    _HelpCommand = new RelayCommand(
                    (param) =>
                    {
                        Help.HelpFileCatalog catalog = new PriraVik.Client.Infrastructure.Help.HelpFileCatalog();
                        catalog.Load();
                        // When Open returns false, the user is shown a message through
                        // DisplayMessageEvent and no exception is raised.
                        if (!catalog.Open("A82E0E84-F42F-4268-A66E-CF1864C172B9"))
                        {
                            Message m = new Message()
                            {
                                Title = "Help Error",
                                MessageContents = "The help file for Data Translations is currently not downloaded.  Please try again later."
                            };
                            _EventAggregator.GetEvent<Client.Infrastructure.Events.DisplayMessageEvent>().Publish(m);
                        }
                    },
                    (param) => { return true; });
                }
                return _HelpCommand;
            }
        }
        /// <summary>
        /// Sets FocusStart to false, waits about 100 ms off the UI thread, then sets it back to
        /// true and starts loading the character grid. Both steps run in the completed handler on
        /// the starting thread's context.
        /// </summary>
        private void FocusWorkaround()
        {
            FocusStart = false;
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += (s, args) =>
            {
                Thread.Sleep(100);
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                FocusStart = true;
                populateTestData();
            };
            worker.RunWorkerAsync();
        }


        /// <summary>
        /// Builds the character grid on a worker thread and publishes it only when complete. The
        /// view never sees a half-filled table.
        /// </summary>
        private void populateTestData()
        {
            DataTable data = new DataTable();
            // Sample is replaced by an empty table at once, so the previous grid disappears while
            // the new one is built.
            this.Sample = new DataTable();
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += (sender, args) =>
            {
                // Creates 449 columns named "1" to "449". A column name is the 1-based position of
                // the character stored in it.
                for (int i = 1; i < 450; i++)
                {
                    data.Columns.Add(i.ToString());
                }

                if (this.SampleData != null)
                {
                    foreach (String s in this.SampleData)
                    {
                        List<String> numberlist = new List<string>();
                        // Null strings are skipped, so the grid can have fewer rows than
                        // SampleData has entries.
                        if (s != null)
                        {
                            foreach (Char c in s.ToCharArray())
                            {
                                numberlist.Add(c.ToString());
                            }
                            // A string shorter than 449 characters fills only its leading cells.
                            // The remaining columns of that row keep their default value.
                            data.Rows.Add(numberlist.ToArray());
                        }
                    }
                }
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                // Runs after the worker finishes. The highlight is computed only once the grid it
                // refers to is in place.
                Sample = data;
                CalculateHighlight();
            };
            worker.RunWorkerAsync();
            
        }

        /// <summary>
        /// Rebuilds HighlightedItems from Index and Length. Any type other than KeepSpecifiedText
        /// leaves it empty.
        /// </summary>
        private void CalculateHighlight()
        {
            // A new list is assigned on every call, so the view is notified even when nothing will
            // be highlighted.
            this.HighlightedItems = new List<int>();
            if (this.KeepType == KeepTextType.KeepSpecifiedText)
            {
                try
                {
                    List<int> items = new List<int>();
                    // NOTE: Every index in the datatable is actually increased by one
                    if (this.Index.HasValue && this.Length.HasValue)
                    {
                        int start = this.Index.Value;
                        // The end is exclusive. For example, Index 3 and Length 4 give end 7, and
                        // the loop below adds 3, 4, 5 and 6.
                        int end = this.Length.Value + this.Index.Value;
                        // Index 0 with Length 0 leaves the list empty.
                        if (start == end && end == 0)
                        {
                            // do nothing
                        }
                        else
                        {
                            while (start < end)
                            {
                                items.Add(start);
                                start++;
                            }
                            this.HighlightedItems = items;
                        }
                    }
                }
                catch (Exception ex)
                {
                    String message = "";
                    message = ex.Message;
                }
            }
        }


        private DataTable _Sample;
        public DataTable Sample
        {
            get
            {
                return _Sample;
            }
            set
            {
                _Sample = value;
                OnPropertyChanged("Sample");
            }
        }


        private List<int> _highlightedItems;
        public List<int> HighlightedItems
        {
            get
            {
                return _highlightedItems;
            }
            set
            {
                _highlightedItems = value;
                OnPropertyChanged("HighlightedItems");
            }
        }
        #endregion

        #region Manipulations        
        /// <summary>
        /// Publishes the rule through Save, then closes the popup. Subscribers therefore run before
        /// the window closes.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                    (param) =>
                    {
                        Save();
                        this.WindowState = PopupWindowState.Closed;
                    },
                    (param) => { return true; });
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Sends the backing GUID value together with a fresh KeepText snapshot to subscribers of
        /// SaveKeepTextEvent.
        /// </summary>
        private void Save()
        {
            SaveKeepTextPayload payload = new SaveKeepTextPayload();
            payload.ID = this._GUID;
            payload.KeepText = this.KeepText;
            _EventAggregator.GetEvent<SaveKeepTextEvent>().Publish(payload);
        }
        #endregion      

        #region Properties

        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                    (param) =>
                    {
                        Clear();
                    },
                    (param) => { return true; });
                }
                return _ClearCommand;
            }
        }
        
        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                    (param) =>
                    {
                        this.WindowState = PopupWindowState.Closed;
                    },
                    (param) => { return true; });
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Restores the defaults: StartOfString, index 0, length 256 and empty texts. KeepType is
        /// set first so its setter resets input visibility before the values change. FocusStart
        /// goes false and then true so focus returns to the first input.
        /// </summary>
        private void Clear()
        {
            this.FocusStart = false;
            this.KeepType = KeepTextType.StartOfString;
            this.Index = 0;
            this.Length = 256;
            this.Text1 = "";
            this.Text2 = "";
            this.FocusStart = true;
        }
        private string _GUID;

        public string GUID
        {
            get { return this._GUID; }
            set { this._GUID = value; OnPropertyChanged("GUID"); }
        }

        private List<KeepTextType> _TextTypes;
        /// <summary>
        /// Filled once in the constructor with every KeepTextType, as the choices for the rule
        /// type.
        /// </summary>
        public List<KeepTextType> TextTypes
        {
            get
            {
                return _TextTypes;
            }
            set
            {
                _TextTypes = value;
                OnPropertyChanged("TextTypes");
            }
        }

        /// <summary>
        /// A null Index or Length is sent as -1. The setter below treats -1 as "not given".
        /// </summary>
        public KeepText KeepText
        {
            get
            {
                KeepText keeptext = new KeepText();
                keeptext.KeepType = _KeepType;
                if (this.Index.HasValue)
                    keeptext.Index = this.Index.Value;
                else keeptext.Index = -1;
                if(this.Length.HasValue)
                    keeptext.Length = this.Length.Value;
                else keeptext.Length = -1;
                // A null text leaves the matching KeepText field as KeepText constructs it.
                if (this.Text1 != null)
                    keeptext.Text = this.Text1;
                if (this.Text2 != null)
                    keeptext.Text2 = this.Text2;
                return keeptext;
            }
            set
            {
                // Clear runs first, so any field the incoming rule omits falls back to the
                // defaults. For example, Index -1 keeps the index at 0 and Length -1 keeps the
                // length at 256.
                Clear();
                this.KeepType = value.KeepType;
                if (value.Index > -1)
                    this.Index = value.Index;
                if(value.Length > -1)
                    this.Length = value.Length;
                if (value.Text != null)
                    this.Text1 = value.Text;
                if (value.Text2 != null)
                    this.Text2 = value.Text2;
                // Runs the preview again once every field has been copied in.
                Apply();
            }
        }

        public string Text2
        {
            get
            {
                return _Text2;
            }
            set
            {
                _Text2 = value;
                OnPropertyChanged("Text2");
                Apply();
            }
        }

        public string Text1
        {
            get
            {
                return _Text1;
            }
            set
            {
                _Text1 = value;
                OnPropertyChanged("Text1");
                Apply();
            }
        }

        public int? Length
        {
            get
            {
                return _Length;
            }
            set
            {
                _Length = value;
                OnPropertyChanged("Length");
                // The highlight is recomputed before the preview, each time the length changes.
                CalculateHighlight();
                Apply();
            }
        }

        public int? Index
        {
            get
            {
                return _Index;
            }
            set
            {
                _Index = value;
                OnPropertyChanged("Index");
                // The highlight is recomputed here as well, since it depends on both Index and
                // Length.
                CalculateHighlight();
                Apply();
            }
        }

        public Boolean Text2Visible
        {
            get
            {
                return _Text2Visible;
            }
            set
            {
                _Text2Visible = value;
                OnPropertyChanged("Text2Visible");
                Apply();
            }
        }

        public Boolean Text1Visble
        {
            get
            {
                return _Text1Visble;
            }
            set
            {
                _Text1Visble = value;
                OnPropertyChanged("Text1Visble");
            }
        }

        public Boolean LengthVisible
        {
            get
            {
                return _LengthVisible;
            }
            set
            {
                _LengthVisible = value;
                OnPropertyChanged("LengthVisible");
            }
        }

        public Boolean IndexVisible
        {
            get
            {
                return _IndexVisible;
            }
            set
            {
                _IndexVisible = value;
                OnPropertyChanged("IndexVisible");
            }
        }
        /// <summary>
        /// Besides storing the type, the setter decides which inputs the view shows and reruns the
        /// preview.
        /// </summary>
        public KeepTextType KeepType
        {
            get
            {
                return _KeepType;
            }
            set
            {
                _KeepType = value;
                OnPropertyChanged("KeepType");

                // All four inputs are hidden first, so each case only lists the inputs it needs.
                // An unlisted type shows none of them.
                Text1Visble = false;
                Text2Visible = false;
                IndexVisible = false;
                LengthVisible = false;
                switch (_KeepType)
                {
                    case KeepTextType.IfContainsFrom1To2:
                    case KeepTextType.IfContainsX:
                        Text1Visble = true;
                        break;
                    case KeepTextType.EndOfString:
                    case KeepTextType.StartOfString:
                        IndexVisible = true;
                        break;
                    case KeepTextType.KeepSpecifiedText:
                        IndexVisible = true;
                        LengthVisible = true;                        
                        break;
                    case KeepTextType.KeepTextBetween:
                        Text1Visble = true;
                        Text2Visible = true;
                        break;
                    case KeepTextType.TextLongerThan:
                    case KeepTextType.TextShorterThan:
                        LengthVisible = true;
                        break;
                    default:
                        break;
                }
                Apply();
            }
        }

        /// <summary>
        /// Does nothing until SampleData has entries and the table exists. All outputs are blanked
        /// before any are recomputed, so no stale value is left behind.
        /// </summary>
        private void Apply()
        {
            if (SampleDataVisible && SampleContents != null)
            {
                foreach (DataRow r in this.SampleContents.Rows)
                    r[1] = "";

                foreach (DataRow r in this.SampleContents.Rows)
                {
                    try
                    {
                        String data = r[0].ToString();
                        // The KeepText getter builds a new rule object for every row from the
                        // current inputs.
                        r[1] = TextManipulation.KeepText(data, this.KeepText);
                    }
                    catch (Exception ex)
                    {
                        // A failing row shows "Error: " and the exception message in its output
                        // cell, and the remaining rows are still processed.
                        r[1] = "Error: " + ex.Message;
                    }
                }

            }
        }

        /// <summary>
        /// Backing fields for the properties above. _Length and _Index are nullable so that empty
        /// inputs can be told apart from zero.
        /// </summary>
        private Boolean _Text2Visible;
        private Boolean _Text1Visble;
        private Boolean _LengthVisible;
        private Boolean _IndexVisible;
        private string _Text2;
        private string _Text1;
        private int? _Length;
        private int? _Index;
        private KeepTextType _KeepType;
        

        #endregion

        #region Sample
        private RelayCommand _TestCommand;
        /// <summary>
        /// Backing field for SaveCommand, built on first access.
        /// </summary>
        private RelayCommand _SaveCommand;
        public ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    _TestCommand = new RelayCommand(
                    (param) =>
                    {
                        // Reruns the preview on demand. This is the only way to fill the Output
                        // column after SampleData is set without changing an input.
                        Apply();
                    },
                    (param) => { return true; });
                }
                return _TestCommand;
            }
        }

        private List<String> _SampleData;
        public Boolean SampleDataVisible
        {
            get
            {
                // True only when the list has at least one entry. Both null and empty lists hide
                // the sample.
                if (_SampleData == null || _SampleData.Count == 0)
                    return false;
                else return true;
            }
        }
        public List<String> SampleData
        {
            get
            {
                return _SampleData;
            }
            set
            {
                _SampleData = value;
                OnPropertyChanged("SampleData");
                // SampleDataVisible has no setter of its own, so its change is announced here
                // whenever the list is replaced.
                OnPropertyChanged("SampleDataVisible");
                // BuildSample leaves every Output cell empty. The Sample character grid is rebuilt
                // only when the window opens.
                BuildSample();
            }
        }

        private System.Data.DataTable _SampleContents;
        public System.Data.DataTable SampleContents
        {
            get
            {
                return _SampleContents;
            }
            set
            {
                _SampleContents = value;
                OnPropertyChanged("SampleContents");
            }
        }

        /// <summary>
        /// Name of the second column. Apply reaches it by index 1, not by this name.
        /// </summary>
        private String FormatColumn = "Output";

        /// <summary>
        /// Replaces SampleContents with a new two-column table, one row per sample string in list
        /// order. A null list yields a table with columns but no rows.
        /// </summary>
        private void BuildSample()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Input");
            table.Columns.Add(FormatColumn);
            if (this.SampleData != null)
            {
                foreach (String s in this.SampleData)
                {
                    table.Rows.Add(new Object[] { s, "" });
                }
            }
            SampleContents = table;
        }
        #endregion              
    }
}
