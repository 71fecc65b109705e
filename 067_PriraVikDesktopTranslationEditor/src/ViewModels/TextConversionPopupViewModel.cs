/*
 * Backs a popup window, hidden at first, where the user builds a table of old-value to new-value
 * text replacement rules, tries them on sample input and saves them. The rules live in the
 * two-column TextReplacement DataTable. TextConversion converts that table to and from a list of
 * ConversionItem, and Apply runs every sample value through TextManipulation.ReplaceText with that
 * list, writing the results into SampleContents. Setting OutputFieldType drives
 * PopulateDefaultValuesList, which fills DefaultValues and decides whether new values are picked
 * from a list or typed. Setting SampleData drives BuildSample, which fills UniqueOptions, and
 * saving publishes the rules with EditingGUID through the event aggregator.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Help;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.TranslationEditor.GUI.Events;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Input;

namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    /// <summary>
    /// The base class gets the view, the container, two title strings, a key string and the
    /// starting window state; every rule row uses column 0 for the old value and column 1 for the
    /// new value.
    /// </summary>
    public class TextConversionPopupViewModel : PopupViewModelBase, ITextConversionPopupViewModel
    {
        /// <summary>
        /// Used to publish save payloads, error and help messages, and the closing notice sent from
        /// the constructor.
        /// </summary>
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public TextConversionPopupViewModel(ITextConversionPopupView view
            , IEventAggregator eventaggregator
            , IUnityContainer container
            , ILogger logger
            , IUserSecurityPermissions securityRegistry
            )
            : base(view,
                  container,
                  "Value Conversion",
                  "Translation Mapper GUI",
                  "ItemManipulationValueConversion",
                  PopupWindowState.Hide
            )
        {
            // UniqueOptions must exist before BuildSample or the add and delete commands use it;
            // assigning an empty collection here sets ShowOldValueTextBox to true.
            UniqueOptions = new ObservableCollection<string>();
            // Setting this runs PopulateDefaultValuesList right away. That creates the empty rule
            // table and a DefaultValues collection with no entries for string output, so
            // ReplaceValueList and ReplaceValueString can read DefaultValues.Count without a null
            // check.
            OutputFieldType = typeof(string);
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // The table was already created by the OutputFieldType setter above, so this call does
            // nothing unless that path changes.
            InitilizeTextReplacement();
            EditingGUID = "";
            // Listens to this object's own property changes so that each time WindowState becomes
            // Show, the delayed focus and default-selection step runs.
            PropertyChanged += new PropertyChangedEventHandler(ImpliedDecimalPopupViewModel_PropertyChanged);
            // Published once, at construction, with the string "Manip" as its payload.
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Manip");
        }

        ObservableCollection<string> _UniqueOptions;
        /// <summary>
        /// Pick list of sample values that have no rule yet. The setter moves the CollectionChanged
        /// handler from the old collection to the new one, so ShowOldValueTextBox keeps following
        /// the count of whichever collection is current. Empty means true, any entries means false.
        /// </summary>
        public ObservableCollection<string> UniqueOptions
        {
            get { return _UniqueOptions; }
            set
            {
                if (_UniqueOptions != null)
                    _UniqueOptions.CollectionChanged -= UniqueOptions_CollectionChanged;
                _UniqueOptions = value;
                OnPropertyChanged("UniqueOptions");
                if (value == null || value.Count == 0)
                {
                    ShowOldValueTextBox = true;
                }
                else
                {
                    ShowOldValueTextBox = false;
                }

                _UniqueOptions.CollectionChanged += UniqueOptions_CollectionChanged;
            }
        }

        /// <summary>
        /// Keeps ShowOldValueTextBox in step when items are added or removed later. A Clear
        /// followed by an Add, as in BuildSample, briefly sets it true and then false.
        /// </summary>
        private void UniqueOptions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (UniqueOptions == null || UniqueOptions.Count == 0)
            {
                ShowOldValueTextBox = true;
            }
            else
            {
                ShowOldValueTextBox = false;
            }
        }

        bool _ShowOldValueTextBox = true;
        public bool ShowOldValueTextBox
        {
            get
            {
                return _ShowOldValueTextBox;
            }
            set
            {
                _ShowOldValueTextBox = value;
                OnPropertyChanged("ShowOldValueTextBox");
            }
        }

        /// <summary>
        /// Reacts only to a change of WindowState to Show. Other property changes, including a
        /// change to Hide, are ignored.
        /// </summary>
        void ImpliedDecimalPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Show)
            {
                FocusWorkaround();
            }
        }
        #region Available to merge
        ICommand _HelpCommand;
        public ICommand HelpCommand
        {
            get
            {
                if (_HelpCommand == null)
                {
                    // Loads the help catalog each time the command runs and opens the entry with
                    // the given id. When Open reports false, a message is shown instead of a help
                    // page.
                    _HelpCommand = new RelayCommand(param =>
                    {
                        HelpFileCatalog cat = new HelpFileCatalog();
                        cat.Load();
                        bool result = cat.Open("A82E0E84-F42F-4268-A66E-CF1864C172B9");  // Data Translations
                        if (result == false)
                        {
                            Message message = new Message();
                            message.Title = "Help Error";
                            message.MessageContents = "The help file for Data Translations is currently not downloaded.  Please try again later.";
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }


                    }, param => true);
                }
                return _HelpCommand;
            }
        }
        /// <summary>
        /// Sets FocusStart to false, waits about 100 ms on a worker thread, then sets it back to
        /// true. RunWorkerCompleted runs on the thread that started the worker, which is the UI
        /// thread when this comes from a property change, so the view sees a false-to-true change
        /// after it has loaded. The first default value is selected at the same moment, if any
        /// exist.
        /// </summary>
        private void FocusWorkaround()
        {

            FocusStart = false;
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;
            bw.DoWork += (s, args) =>
            {
                Thread.Sleep(100);
            };
            bw.RunWorkerCompleted += (s, args) =>
            {
                FocusStart = true;
                if (DefaultValues != null && DefaultValues.Count > 0)
                {
                    SelectedDefaultValue = DefaultValues[0];
                }
            };
            bw.RunWorkerAsync();

        }

        DataTable _TextReplacement;
        /// <summary>
        /// Grid source for the rules. Replacing the whole table, as Clear does, raises
        /// TextReplacement so bindings pick up the new instance.
        /// </summary>
        public DataTable TextReplacement
        {
            get
            {
                return _TextReplacement;
            }
            set
            {
                _TextReplacement = value;
                OnPropertyChanged("TextReplacement");
            }
        }

        /// <summary>
        /// Creates the two-column table only when none exists, so calling it again keeps the
        /// current rules. Clear first sets the table to null to get a fresh, empty one.
        /// </summary>
        public void InitilizeTextReplacement()
        {
            if (TextReplacement == null)
            {
                TextReplacement = new DataTable();
                TextReplacement.Columns.Add("OldValue");
                TextReplacement.Columns.Add("NewValue");
                OnPropertyChanged("TextReplacement");
            }
        }


        RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // Sends the rules as they are at save time, read through the TextConversion
                    // getter, so rows with a blank old value are left out. The window is then
                    // hidden, and the popup keeps its rules for the next edit.
                    _SaveCommand = new RelayCommand(param =>
                    {
                        TextReplacementPayload payload = new TextReplacementPayload();
                        payload.ID = EditingGUID;

                        payload.TextReplacement = TextConversion;
                        _EventAggregator.GetEvent<Events.TextReplacementSaveEvent>().Publish(payload);

                        WindowState = PopupWindowState.Hide;
                    }, param => true);
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Reading builds a new list on each call. A cell that is null or DBNull gives an empty
        /// string, because DBNull.ToString() returns "", and any row with an empty old value is
        /// dropped. For example, rows ("Y","True") and (DBNull,"x") give a single item, Y to True.
        /// Writing a null or empty list keeps the existing rows. Writing a non-empty list replaces
        /// every row, and either way Apply then refreshes the sample output.
        /// </summary>
        public List<ConversionItem> TextConversion
        {
            get
            {
                List<ConversionItem> ret = new List<ConversionItem>();
                foreach (DataRow d in TextReplacement.Rows)
                {
                    string oldvalue = "";
                    string newvalue = "";
                    if (d[0] != null)
                        oldvalue = d[0].ToString();
                    if (d[1] != null)
                        newvalue = d[1].ToString();
                    if (oldvalue != "")
                        ret.Add(new ConversionItem(oldvalue, newvalue));
                }
                return ret;
            }
            set
            {
                InitilizeTextReplacement();

                if (value != null && value.Count > 0)
                {

                    ClearRows();

                    foreach (ConversionItem c in value)
                    {
                        TextReplacement.Rows.Add(new string[] { c.Key, c.Value });
                    }

                }
                Apply();
            }
        }

        RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Only hides the window. Rule rows stay as they are.
                    _CancelCommand = new RelayCommand(param =>
                    {
                        WindowState = PopupWindowState.Hide;

                    }, param => true);
                }
                return _CancelCommand;
            }
        }
        RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    // Empties the rule table and the entry fields. UniqueOptions is not rebuilt,
                    // so old values that were used earlier stay off the pick list.
                    _ClearCommand = new RelayCommand(param =>
                    {
                        Clear();

                    }, param => true);
                }
                return _ClearCommand;
            }
        }

        RelayCommand _DeleteReplacementCommand;
        public ICommand DeleteReplacementCommand
        {
            get
            {
                if (_DeleteReplacementCommand == null)
                {
                    // Expects the grid row as a DataRowView; any other parameter only clears the
                    // entry fields. If the removed old value is one of the sample values and is
                    // not on the pick list, it is appended to the end of the list, outside the
                    // sorted order, so it can be mapped again. Exceptions are caught and dropped,
                    // so a failed removal leaves the window as it was.
                    _DeleteReplacementCommand = new RelayCommand(param =>
                    {
                        try
                        {


                            // Focus is set false here and true at the end so the view sees a
                            // change and can put focus back on the replace input.
                            ReplaceTextHasFocus = false;
                            if (param is DataRowView)
                            {
                                DataRow d = ((DataRowView)param).Row;
                                if (d[0] != null)
                                {
                                    string oldvalue = d[0].ToString();
                                    if (SampleData != null && SampleData.Contains(oldvalue) && !UniqueOptions.Contains(oldvalue))
                                    {
                                        UniqueOptions.Add(oldvalue);
                                    }
                                }

                                TextReplacement.Rows.Remove(d);
                            }
                            ReplaceTextNewValue = "";
                            ReplaceTextOldValue = "";
                            ReplaceTextHasFocus = true;
                        }
                        catch (Exception ex)
                        {

                        }
                    }, param => true);
                }
                return _DeleteReplacementCommand;
            }
        }

        /// <summary>
        /// FocusStart is dropped while the table is replaced and the fields are blanked, then
        /// raised again in the same call with no delay.
        /// </summary>
        private void Clear()
        {
            FocusStart = false;

            TextReplacement = null;
            InitilizeTextReplacement();
            ReplaceTextNewValue = "";
            ReplaceTextOldValue = "";


            FocusStart = true;
        }


        string _EditingGUID;
        /// <summary>
        /// Identifies the item being edited and goes out as the payload ID on save. The constructor
        /// sets it to an empty string.
        /// </summary>
        public string EditingGUID
        {
            get { return _EditingGUID; }
            set
            {
                _EditingGUID = value;
                OnPropertyChanged("EditingGUID");
            }
        }

        bool _RemovalTextHasFocus;
        public bool RemovalTextHasFocus
        {
            get { return _RemovalTextHasFocus; }
            set
            {
                _RemovalTextHasFocus = value;
                OnPropertyChanged("RemovalTextHasFocus");
            }
        }
        bool _ReplaceTextHasFocus = false;
        public bool ReplaceTextHasFocus
        {
            get { return _ReplaceTextHasFocus; }
            set
            {
                _ReplaceTextHasFocus = value;
                OnPropertyChanged("ReplaceTextHasFocus");
            }
        }
        private string _ReplaceTextOldValue;
        /// <summary>
        /// This and ReplaceTextOldValueListItem exclude each other. Setting one to non-blank text
        /// blanks the other, while setting one to blank leaves the other alone. That is also why
        /// they don't set each other back and forth forever. For example, typing "Y" here sets the
        /// list item to "", and that blank value stops the chain.
        /// </summary>
        public string ReplaceTextOldValue
        {
            get { return _ReplaceTextOldValue; }
            set
            {
                _ReplaceTextOldValue = value;
                OnPropertyChanged("ReplaceTextOldValue");
                if (value != null && value.Trim() != "")
                {

                    ReplaceTextOldValueListItem = "";
                }
            }
        }
        private string _ReplaceTextOldValueListItem;
        public string ReplaceTextOldValueListItem
        {
            get { return _ReplaceTextOldValueListItem; }
            set
            {
                _ReplaceTextOldValueListItem = value;
                OnPropertyChanged("ReplaceTextOldValueListItem");
                if (value != null && value.Trim() != "")
                {
                    ReplaceTextOldValue = "";
                }
            }
        }
        private string _ReplaceTextNewValue;
        /// <summary>
        /// Every change reruns Apply. The preview uses only the saved rule rows, but because the
        /// add command clears this field right after adding a row, the preview shows the new rule
        /// at once.
        /// </summary>
        public string ReplaceTextNewValue
        {
            get { return _ReplaceTextNewValue; }
            set
            {
                _ReplaceTextNewValue = value;
                OnPropertyChanged("ReplaceTextNewValue");
                Apply();
            }
        }
        /// <summary>
        /// True only when the output type is bool or an enum and at least one default value exists,
        /// so the new value must come from the DefaultValues list. ReplaceValueString is its exact
        /// opposite when a type is set, and both are false when OutputFieldType is null. An enum
        /// with no members therefore gets a typed value.
        /// </summary>
        public bool ReplaceValueList
        {
            get
            {
                if (OutputFieldType == null)
                    return false;
                else
                {
                    if (OutputFieldType == typeof(bool) || OutputFieldType.IsEnum)
                    {
                        if (DefaultValues.Count > 0)
                            return true;
                    }
                    return false;
                }
            }
        }
        public bool ReplaceValueString
        {
            get
            {
                if (OutputFieldType == null)
                    return false;
                else
                {
                    if (OutputFieldType == typeof(bool) || OutputFieldType.IsEnum)
                    {
                        if (DefaultValues.Count > 0)
                            return false;
                    }
                    return true;
                }
            }
        }


        Type _OutputFieldType;
        /// <summary>
        /// Each assignment rebuilds DefaultValues and raises change notices for ReplaceValueList
        /// and ReplaceValueString.
        /// </summary>
        public Type OutputFieldType
        {
            get { return _OutputFieldType; }
            set
            {
                _OutputFieldType = value;
                OnPropertyChanged("OutputFieldType");
                PopulateDefaultValuesList();
            }
        }


        bool _TextBoxOutput;
        public bool TextBoxOutput
        {
            get { return _TextBoxOutput; }
            set
            {
                _TextBoxOutput = value;
                OnPropertyChanged("TextBoxOutput");

            }
        }

        /// <summary>
        /// Expected first line of an imported CSV (compared trimmed and ignoring case) and the
        /// first line written on export.
        /// </summary>
        private string header = "\"OldValue\",\"NewValue\"";

        /// <summary>
        /// Removes every row but keeps the columns and the table instance, unlike Clear, which
        /// replaces the table.
        /// </summary>
        public void ClearRows()
        {

            if (TextReplacement != null)
            {
                TextReplacement.Clear();
            }
        }

        /// <summary>
        /// Enum types give one entry per member: the key is the member name, and the value is its
        /// DescriptionAttribute text, or the name when that text is blank. Bool gives True to Yes
        /// and False to No, and also seeds the common yes/no spellings as rules when the table is
        /// empty. Other types give no entries. Entries are sorted by display text, so for bool
        /// "False/No" comes before "True/Yes". When OutputFieldType is null, DefaultValues is left
        /// as it is, but the list and string notices are still raised.
        /// </summary>
        private void PopulateDefaultValuesList()
        {
            if (TextReplacement == null)
                InitilizeTextReplacement();
            // Rules are seeded only while the rule table is empty, so rules the user entered
            // or loaded are never overwritten when the output type changes.
            bool seedRules = TextReplacement.Rows.Count == 0;
            if (OutputFieldType != null)
            {
                List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>();
                if (OutputFieldType.IsEnum)
                {
                    foreach (object o in Enum.GetValues(OutputFieldType))
                    {
                        string v = o.ToString();
                        // Looks up the field by member name to read its attributes. If several
                        // DescriptionAttributes were present, the last one found would win.
                        FieldInfo fi = OutputFieldType.GetField(o.ToString());
                        foreach (Object attr in fi.GetCustomAttributes(false))
                        {
                            if ((attr) is DescriptionAttribute)
                            {
                                v = ((DescriptionAttribute)attr).Description;
                            }
                        }
                        if (v == null || v.Trim() == "")
                            v = o.ToString();
                        values.Add(new KeyValuePair<string, string>(o.ToString(), v));
                    }
                }
                else if (OutputFieldType == typeof(bool))
                {
                    if (seedRules)
                    {
                        TextReplacement.Rows.Add(new string[] { "Yes", "True" });
                        TextReplacement.Rows.Add(new string[] { "Y", "True" });
                        TextReplacement.Rows.Add(new string[] { "T", "True" });
                        TextReplacement.Rows.Add(new string[] { "1", "True" });
                        TextReplacement.Rows.Add(new string[] { "No", "False" });
                        TextReplacement.Rows.Add(new string[] { "N", "False" });
                        TextReplacement.Rows.Add(new string[] { "F", "False" });
                        TextReplacement.Rows.Add(new string[] { "No", "False" });
                    }

                    values.Add(new KeyValuePair<string, string>("True", "Yes"));
                    values.Add(new KeyValuePair<string, string>("False", "No"));
                }
                values = values.OrderBy(k => k.Value).ToList<KeyValuePair<string, string>>();

                // Assigning through the property re-enters this method once. The inner call finds
                // the new collection, fills it and returns, and the outer call then clears and
                // fills it again, leaving one copy of the entries.
                if (DefaultValues == null)
                    DefaultValues = new ObservableCollection<KeyValuePair<string, string>>();
                // Refilled in place so views bound to the same collection instance see the change.
                DefaultValues.Clear();
                foreach (KeyValuePair<string, string> k in values)
                    DefaultValues.Add(k);
            }
            FireDefaultMappingSelectedEvents();
        }
        RelayCommand _ImportCommand;
        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                {
                    // Rows read from the file are added after the existing rules and don't replace
                    // them. An empty file adds nothing and shows no error. A header mismatch stops
                    // the reading before any row and shows one error message.
                    _ImportCommand = new RelayCommand(param =>
                    {
                        Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                        dlg.Filter = "CSV files (*.CSV)|*.csv|All files (*.*)|*.*";
                        dlg.Title = "Save XML mapping export";
                        Nullable<bool> result = dlg.ShowDialog();
                        string errormessage = "";
                        if (result == true && File.Exists(dlg.FileName))
                        {
                            using (StreamReader sr = new StreamReader(dlg.FileName))
                            {
                                bool headerok = true;
                                if (!sr.EndOfStream)
                                {
                                    string fileHeader = sr.ReadLine();
                                    if (fileHeader.Trim().ToUpper() != header.Trim().ToUpper()) //make sure that the file matches expectations
                                    {
                                        headerok = false;
                                        errormessage = "The file is missing the expected file header of: " + header + System.Environment.NewLine + "The file must be in the format of \"OldValue\",\"NewValue\"";
                                    }
                                }
                                while (!sr.EndOfStream & headerok)
                                {
                                    try
                                    {
                                        // Removes the first and last character, meaning the outer
                                        // quotes, and then splits on the quote-comma-quote between
                                        // the fields. For example, the line "Y","True" becomes
                                        // Y","True and then the fields Y and True. A line without
                                        // exactly two fields is skipped, and a line too short to
                                        // trim, such as a blank one, throws and is skipped by the
                                        // catch.
                                        string line = sr.ReadLine().Trim();
                                        line = line.Substring(1);
                                        line = line.Substring(0, line.Length - 1);
                                        string[] fields = line.Split(new string[] { "\",\"" }, StringSplitOptions.None);
                                        if (fields.Length == 2)
                                        {
                                            TextReplacement.Rows.Add(fields);
                                        }

                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                                if (errormessage.Length > 0)
                                {
                                    Message m = new Message();
                                    m.Title = "File Import Error";
                                    m.MessageContents = errormessage;
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                }
                            }


                        }

                    }, param => true);
                }
                return _ImportCommand;
            }
        }

        RelayCommand _ExportCommand;
        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    // Writes the same quoted two-column format that the import command reads back,
                    // header first and then one line per rule row in table order. The text is
                    // built even if the dialog is cancelled, but it is written only when the
                    // dialog returns true.
                    _ExportCommand = new RelayCommand(param =>
                    {
                        Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                        dlg.Filter = "CSV files (*.CSV)|*.csv|All files (*.*)|*.*";
                        dlg.Title = "Save XML mapping export";
                        Nullable<bool> result = dlg.ShowDialog();
                        string export = "";
                        string q = "\"";
                        string comma = ",";

                        export += header + Environment.NewLine;
                        foreach (DataRow d in TextReplacement.Rows)
                        {
                            string colItem = "";

                            colItem = q + d[0] + q + comma + q + d[1] + q;

                            export += colItem + Environment.NewLine;
                        }

                        if (result == true)
                        {
                            File.WriteAllText(dlg.FileName, export);
                            // After the file is written and its access adjusted, it is opened in
                            // Notepad. If that launch fails, the error is ignored and the file
                            // stays saved.
                            FileIOSecurity.AdjustReadWriteFile(dlg.FileName);
                            //Open in notepad
                            try
                            {
                                System.Diagnostics.ProcessStartInfo startInfo = new ProcessStartInfo();
                                startInfo.FileName = "notepad.exe";
                                startInfo.Arguments = dlg.FileName;
                                Process.Start(startInfo);
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                    }, param => true);
                }
                return _ExportCommand;
            }
        }

        RelayCommand _AddReplacementCommand;
        public ICommand AddReplacementCommand
        {
            get
            {
                if (_AddReplacementCommand == null)
                {
                    // A value picked from the list is used before a typed one, and a blank result
                    // stops with an entry error message. In list mode the stored new value is the
                    // default's key, so for bool output the rule gets "True" or "False", not "Yes"
                    // or "No". The used old value is then removed from the pick list so it can't
                    // be mapped twice.
                    _AddReplacementCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            FocusStart = false;
                            string workingOldValue = "";
                            if (ReplaceTextOldValueListItem != null && ReplaceTextOldValueListItem.Trim() != "")
                                workingOldValue = ReplaceTextOldValueListItem;
                            else
                                workingOldValue = ReplaceTextOldValue;

                            if (workingOldValue == null || workingOldValue.Trim() == "")
                            {
                                Message m = new Message();
                                m.Title = "Entry Error";
                                m.MessageContents = "The search value cannot be empty.  Please select a replacement value and try again.";
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                return;
                            }
                            if (ReplaceValueList)
                            {
                                TextReplacement.Rows.Add(new string[] { workingOldValue, SelectedDefaultValue.Key });

                            }
                            else
                            {
                                TextReplacement.Rows.Add(new string[] { workingOldValue, ReplaceTextNewValue });

                            }

                            UniqueOptions.Remove(workingOldValue);
                            // Clearing the new value also runs Apply, so the preview now includes
                            // the row just added.
                            ReplaceTextNewValue = "";
                            ReplaceTextOldValue = "";
                            ReplaceTextOldValueListItem = "";

                            FocusStart = false;
                            // Same delayed FocusStart step as FocusWorkaround. When it completes,
                            // both old-value fields are left blank for the next entry.
                            BackgroundWorker bw = new BackgroundWorker();
                            bw.WorkerReportsProgress = true;
                            bw.WorkerSupportsCancellation = false;
                            bw.DoWork += (s, args) =>
                            {
                                Thread.Sleep(100);
                            };
                            bw.RunWorkerCompleted += (s, args) =>
                            {
                                FocusStart = true;

                                if (UniqueOptions.Count > 0)
                                    ReplaceTextOldValue = UniqueOptions[0];
                                ReplaceTextOldValue = "";
                                ReplaceTextOldValueListItem = "";
                            };
                            bw.RunWorkerAsync();



                        }
                        catch (Exception ex)
                        {

                        }
                    }, param => true);
                }
                return _AddReplacementCommand;
            }
        }
        /// <summary>
        /// ReplaceValueList and ReplaceValueString are computed with no field behind them, so their
        /// change notices are raised by hand whenever DefaultValues may have changed.
        /// </summary>
        private void FireDefaultMappingSelectedEvents()
        {
            OnPropertyChanged("ReplaceValueList");
            OnPropertyChanged("ReplaceValueString");
        }


        ObservableCollection<KeyValuePair<string, string>> _DefaultValues;
        /// <summary>
        /// Setting this runs PopulateDefaultValuesList, which clears the assigned collection and
        /// refills it from OutputFieldType, so any entries it held before are replaced.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, string>> DefaultValues
        {
            get
            { return _DefaultValues; }
            set
            {
                _DefaultValues = value;
                OnPropertyChanged("DefaultValues");
                PopulateDefaultValuesList();
            }
        }

        KeyValuePair<string, string> _SelectedDefaultValue;
        /// <summary>
        /// The new value taken from the list in list mode. It is a struct, so when nothing is
        /// selected it holds a pair with a null key.
        /// </summary>
        public KeyValuePair<string, string> SelectedDefaultValue
        {
            get
            {
                return _SelectedDefaultValue;
            }
            set
            {
                _SelectedDefaultValue = value;
                OnPropertyChanged("SelectedDefaultValue");
            }
        }


        /// <summary>
        /// False for both a null list and an empty one. Apply does nothing while this is false.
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
        List<string> _SampleData;
        /// <summary>
        /// Each assignment rebuilds the sample grid and the pick list from the new values.
        /// </summary>
        public List<string> SampleData
        {
            get { return _SampleData; }
            set
            {
                _SampleData = value;
                OnPropertyChanged("SampleData");
                OnPropertyChanged("SampleDataVisible");
                BuildSample();
            }
        }
        DataTable _SampleContents;
        public DataTable SampleContents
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

        string FormatColumn = "Output";
        /// <summary>
        /// Makes one grid row per sample value, keeping duplicates, with an empty output. The pick
        /// list gets a blank first entry and then the distinct values in sorted order. For example,
        /// ["b","a","b"] gives three grid rows and the pick list "", "a", "b". Because the blank
        /// entry is always there, ShowOldValueTextBox ends up false, and the old value is set to
        /// that blank entry. Outputs stay empty until Apply runs.
        /// </summary>
        private void BuildSample()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Input");
            dt.Columns.Add(FormatColumn);

            List<string> uniqueOptions = new List<string>();
            if (SampleData != null)
            {
                foreach (string s in SampleData)
                {
                    dt.Rows.Add(new string[] { s, "" });
                    if (!uniqueOptions.Contains(s))
                    {
                        uniqueOptions.Add(s);
                    }
                }
            }
            uniqueOptions.Sort();

            UniqueOptions.Clear();
            UniqueOptions.Add("");
            foreach (string s in uniqueOptions)
                UniqueOptions.Add(s);
            SampleContents = dt;
            if (UniqueOptions != null && UniqueOptions.Count > 0)
                ReplaceTextOldValue = UniqueOptions[0];
        }

        /// <summary>
        /// All outputs are blanked first, so a row whose conversion fails never shows a result from
        /// an earlier run. Each row calls the TextConversion getter again, which reads the current
        /// table each time. An exception writes "Error: " plus its message into that row only, and
        /// the remaining rows are still processed.
        /// </summary>
        private void Apply()
        {
            if (SampleDataVisible && SampleContents != null)
            {
                foreach (DataRow s2 in SampleContents.Rows)
                    s2[1] = "";

                foreach (DataRow s in SampleContents.Rows)
                {
                    try
                    {
                        string val = s[0].ToString();
                        s[1] = TextManipulation.ReplaceText(val, TextConversion);
                    }
                    catch (Exception ex)
                    {
                        s[1] = "Error: " + ex.Message;
                    }
                }
            }
        }

        RelayCommand _TestCommand;
        public ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    // Reruns the preview on request, for example after rules are imported, because
                    // importing does not refresh the sample output on its own.
                    _TestCommand = new RelayCommand(param =>
                    {
                        Apply();

                    }, param => true);
                }
                return _TestCommand;
            }
        }



        #endregion
    }
}
