/*
 * Drives the text replacement popup, where a rule matches input text by start, end or containment
 * and supplies a replacement value. The replacement is free text, or, when OutputFieldType is bool
 * or an enum with values, one entry of DefaultValues built from that type. Setting SampleData
 * builds a two-column preview table, and Apply fills its second column from the current rule;
 * several setters and TestCommand call Apply. CompareItem links the popup to its callers: reading
 * it takes a snapshot of the UI as a TextCompare, and writing it loads one back in. SaveCommand
 * publishes that snapshot together with ID, and CancelCommand only collapses the popup.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Help;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.TranslationEditor.GUI.Data;
using PriraVik.Desktop.TranslationEditor.GUI.Events;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Unity;

#endregion

namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    public class TextCompareViewModel : PopupViewModelBase, ITextCompareViewModel
    {
        #region Members

        private readonly IEventAggregator _EventAggregator;
        private readonly IUnityContainer _Container;
        private readonly ILogger _Logger;
        private readonly IUserSecurityPermissions _SecurityRegistry;
        private List<TextContainmentType> _TextTypes;
        private RelayCommand _HelpCommand;
        private string _SearchText;
        private string _ReplaceText;
        private TextContainmentType _CompareType;
        private List<String> _SampleData;
        private DataTable _SampleContents;
        private RelayCommand _TestCommand;
        private ObservableCollection<KeyValuePair<string, string>> _DefaultValues;
        private Type _OutputFieldType;
        private KeyValuePair<string, string> _SelectedDefaultValue;
        private string _ReplaceTextNewValue;
        private RelayCommand _ClearCommand;
        private RelayCommand _CancelCommand;
        private string _ID;
        private RelayCommand _SaveCommand;
        /// <summary>
        /// Name of the second preview column. Apply writes to that column by index 1 rather than by
        /// this name, so the column order in BuildSample matters.
        /// </summary>
        private string FormatColumn = "Output";
        #endregion Members

        #region Constructors

        /// <summary>
        /// ReplaceTextNewValue's setter and the TextTypes assignment both call Apply here, but with
        /// no sample data yet Apply does nothing.
        /// </summary>
        public TextCompareViewModel(ITextCompareView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Text Replacement", "Translation Mapper GUI", "ConcatenatedMappingsManipulationItem", PopupWindowState.Collapsed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            SearchText = "";
            ReplaceTextNewValue = "";

            // Setup 'Containment Type' list...
            var list = new List<TextContainmentType>();
            // Enum.GetValues returns the values sorted by their underlying value, so the list
            // follows that order.
            foreach (var t in Enum.GetValues(typeof(TextContainmentType)))
            {
                list.Add((TextContainmentType)t);
            }
            TextTypes = list;
        }

        #endregion Constructors

        #region Properties

        public List<TextContainmentType> TextTypes
        {
            get { return _TextTypes; }
            set
            {
                _TextTypes = value;
                OnPropertyChanged("TextTypes");
                Apply();
            }
        }

        public System.Windows.Input.ICommand HelpCommand
        {
            get
            {
                if (_HelpCommand == null)
                {
                    // Each run creates and loads a new catalog. When Open returns false, a
                    // DisplayMessageEvent with a help error is published, and the popup's own
                    // state is left unchanged.
                    _HelpCommand = new RelayCommand(param =>
                                                      {
                                                          var cat = new HelpFileCatalog();
                                                          cat.Load();
                                                          // Note: Hard-coded Help ID
                                                          if (!cat.Open("A82E0E84-F42F-4268-A66E-CF1864C172B9"))
                                                          {
                                                              var message = new Message() { Title = "Help Error",
                                                                                            MessageContents = "The help file for Data Translations is currently not downloaded.  Please try again later."};
                                                              _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                                          }
                                                      }, param => true);
                }

                return _HelpCommand;
            }
        }

        public TextContainmentType CompareType
        {
            get { return _CompareType; }
            set
            {
                _CompareType = value;
                OnPropertyChanged("CompareType");
                Apply();
            }
        }

        public bool SampleDataVisible
        {
            get
            {
                // True only for a non-null, non-empty list; Apply relies on this to skip work when
                // there is nothing to preview.
                if (_SampleData == null || _SampleData.Count == 0) return false;
                return true;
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
                OnPropertyChanged("SampleDataVisible");
                // The rebuilt table replaces the earlier results. This setter does not call Apply,
                // so new samples show a blank Output until TestCommand runs or another setter
                // calls Apply.
                BuildSample();
            }
        }

        /// <summary>
        /// Input based on actual input passed in AND run results.
        /// </summary>
        public DataTable SampleContents
        {
            get { return _SampleContents; }
            set
            {
                _SampleContents = value;
                OnPropertyChanged("SampleContents");
            }
        }

        public System.Windows.Input.ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    _TestCommand = new RelayCommand(param =>
                                                      {
                                                          Apply();
                                                      }, param => true);
                }

                return _TestCommand;
            }
        }

        /// <summary>
        /// Builds a new table with one row per sample string: Input holds the string and Output
        /// starts empty. A null list gives the two columns with no rows.
        /// </summary>
        private void BuildSample()
        {
            var table = new DataTable();
            table.Columns.Add("Input");
            table.Columns.Add(FormatColumn);

            if (SampleData != null)
            {
                foreach (var s in SampleData)
                {
                    table.Rows.Add(new[] { s, "" });
                }
            }

            SampleContents = table;
        }

        /// <summary>
        /// Recomputes every preview row from scratch. All outputs are blanked first, so a row that
        /// no longer matches ends up empty; then each row is tested. Example with Starts, search "
        /// ab " and replacement "X": search trims to "ab", source "abc" passes StartsWith and its
        /// Output becomes "X", while source "cab" stays blank. Any CompareType outside the three
        /// handled cases leaves every row blank.
        /// </summary>
        private void Apply()
        {
            if (SampleDataVisible && SampleContents != null)
            {
                // Clear Replacement Table...
                foreach (DataRow r in SampleContents.Rows) r[1] = "";

                // Rerun each time 'Apply' is pressed...
                foreach (DataRow row in SampleContents.Rows)
                {
                    try
                    {
                        // The search text is trimmed and lowercased and the source is lowercased
                        // too, so the matching ignores case: "ABC" with search "abc" matches.
                        var source = row[0].ToString().ToLower();
                        // CompareItem builds a new TextCompare on every read, so it is rebuilt
                        // once per row. A null SearchText makes Trim throw, and the catch turns
                        // that into error text. An empty search matches every row in all three
                        // modes, since every string starts with, ends with and contains "".
                        var search = CompareItem.SearchText.Trim().ToLower();
                        switch (CompareType)
                        {
                            case TextContainmentType.Ends:
                                if (source.EndsWith(search)) row[1] = CompareItem.ReplacementText;
                                break;
                            case TextContainmentType.Contains:
                                if (source.Contains(search)) row[1] = CompareItem.ReplacementText;
                                break;
                            case TextContainmentType.Starts:
                                if (source.StartsWith(search)) row[1] = CompareItem.ReplacementText;
                                break;
                        }
                    }
                    catch (Exception x)
                    {
                        // The failure is written into that row's Output cell and the loop
                        // continues, so the remaining rows are still evaluated.
                        row[1] = "Error: " + x.Message;
                    }
                }
            }
        }

        /// <summary>
        /// This setter does not call Apply, so the preview reflects new search text only after
        /// TestCommand runs or another setter calls Apply.
        /// </summary>
        public string SearchText
        {
            get { return _SearchText; }
            set
            {
                _SearchText = value;
                OnPropertyChanged("SearchText");
            }
        }

        /// <summary>
        /// Does nothing while OutputFieldType is null. For an enum, each value is keyed by its name
        /// and shown by its Description attribute text, falling back to the name when that text is
        /// missing or blank. For bool, it adds True/Yes and False/No. For any other type the list
        /// stays empty, which makes ReplaceValueString true.
        /// </summary>
        private void PopulateDefaultValuesList()
        {
            if (OutputFieldType != null)
            {
                // Extract values/descriptions...
                // Potentially two sets of values combined...
                var list = new List<KeyValuePair<string, string>>();
                if (OutputFieldType.IsEnum)
                {
                    foreach (var value in Enum.GetValues(OutputFieldType))
                    {
                        var text = value.ToString(); // Default to item name if not set...
                        FieldInfo fieldInfo = OutputFieldType.GetField(value.ToString());
                        foreach (var obj in fieldInfo.GetCustomAttributes(false))
                        {
                            if (obj is System.ComponentModel.DescriptionAttribute)
                            {
                                text = ((System.ComponentModel.DescriptionAttribute)obj).Description;
                            }
                        }
                        // Just in case attribute exists, but does not contain any text...
                        if (text == null || text.Trim() == "") text = value.ToString();
                        list.Add(new KeyValuePair<string, string>(value.ToString(), text));
                    }
                }
                else if (OutputFieldType == typeof(bool))
                {
                    list.Add(new KeyValuePair<string, string>("True", "Yes"));
                    list.Add(new KeyValuePair<string, string>("False", "No"));
                }

                // Sort alpha for display...
                list = list.OrderBy(k => k.Value).ToList();

                // Create definitions...
                if (DefaultValues == null) DefaultValues = new ObservableCollection<KeyValuePair<string, string>>();
                DefaultValues.Clear();
                foreach (var l in list) DefaultValues.Add(l);
            }
        }

        public ObservableCollection<KeyValuePair<string, string>> DefaultValues
        {
            get { return _DefaultValues; }
            set
            {
                _DefaultValues = value;
                OnPropertyChanged("DefaultValues");
                PopulateDefaultValuesList();
            }
        }

        /// <summary>
        /// Once OutputFieldType is set, this and ReplaceValueString are opposites: the list is used
        /// only for bool or enum types that produced at least one entry. An enum with no members
        /// therefore falls back to free text. While OutputFieldType is null, both are false.
        /// </summary>
        public bool ReplaceValueList
        {
            get
            {
                if (OutputFieldType == null) return false;
                if (OutputFieldType == typeof(bool) || OutputFieldType.IsEnum)
                {
                    if (DefaultValues.Count > 0) return true;
                }
                return false;
            }
        }

        public bool ReplaceValueString
        {
            get
            {
                if (OutputFieldType == null) return false;
                if (OutputFieldType == typeof(bool) || OutputFieldType.IsEnum)
                {
                    if (DefaultValues.Count > 0) return false;
                }
                return true;
            }
        }

        public Type OutputFieldType
        {
            get { return _OutputFieldType; }
            set
            {
                _OutputFieldType = value;
                OnPropertyChanged("OutputFieldType");
                // Setting the type rebuilds DefaultValues and decides between free text and the
                // list. It therefore has to be set before CompareItem is assigned, so that a
                // stored replacement is matched against the right list.
                PopulateDefaultValuesList();
            }
        }

        public KeyValuePair<string, string> SelectedDefaultValue
        {
            get { return _SelectedDefaultValue; }
            set
            {
                _SelectedDefaultValue = value;
                OnPropertyChanged("SelectedDefaultValue");
                Apply();
            }
        }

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

        public System.Windows.Input.ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                                                      {
                                                          // Resets the rule to a blank search, blank free
                                                          // text, the first list entry and Contains, the same
                                                          // defaults the CompareItem setter starts from.
                                                          // FocusStart is lowered before these changes and
                                                          // raised after them.
                                                          FocusStart = false;
                                                          SearchText = "";
                                                          ReplaceTextNewValue = "";
                                                          if (DefaultValues != null && DefaultValues.Count > 0)
                                                          {
                                                              SelectedDefaultValue = DefaultValues[0];
                                                          }
                                                          CompareType = TextContainmentType.Contains;
                                                          FocusStart = true;
                                                      }, param => true);
                }

                return _ClearCommand;
            }
        }

        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                                                      {
                                                          // Only collapses the popup: the fields keep their
                                                          // values and nothing is published.
                                                          WindowState = PopupWindowState.Collapsed;
                                                      }, param => true);
                }

                return _CancelCommand;
            }
        }

        /// <summary>
        /// Representing the Mapping ID to append to
        /// the replacement list...
        /// </summary>
        public string ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }

        /// <summary>
        /// Returns a snapshot of the current UI state...
        /// </summary>
        public TextCompare CompareItem
        {
            // Builds a new object on every read, so a returned item does not follow later UI
            // changes. When ReplaceValueString is false, which includes the case where
            // OutputFieldType is null, the replacement is the selected entry's Key, such as
            // "False" for the No entry, not its display text.
            get
            {
                var compare = new TextCompare();
                compare.ContainmentType = CompareType;
                compare.SearchText = SearchText;
                if (ReplaceValueString)
                {
                    compare.ReplacementText = ReplaceTextNewValue;
                }
                else
                {
                    compare.ReplacementText = SelectedDefaultValue.Key;
                }
                return compare;
            }
            set
            {
                // Every field is reset to its default first, so nothing carries over from an
                // earlier item; assigning null leaves only these defaults.
                CompareType = TextContainmentType.Contains;
                SearchText = "";
                ReplaceTextNewValue = "";
                if (DefaultValues != null && DefaultValues.Count > 0) SelectedDefaultValue = DefaultValues[0];

                if (value != null)
                {
                    // Many items require changes-listeners to be firing to fully execute
                    //   properly (e.g. printing of attribute values), therefore each
                    //   item is applied individually
                    CompareType = value.ContainmentType;
                    SearchText = value.SearchText;
                    if (ReplaceValueString)
                    {
                        ReplaceTextNewValue = value.ReplacementText;
                    }
                    else
                    {
                        // If no entry has the stored key, the first entry chosen by the reset
                        // above stays selected. Example: for bool, ReplacementText "True" selects
                        // the Yes entry.
                        if (DefaultValues != null && DefaultValues.Count(k => k.Key == value.ReplacementText) > 0)
                        {
                            SelectedDefaultValue = DefaultValues.FirstOrDefault(k => k.Key == value.ReplacementText);
                        }
                    }
                }
            }
        }

        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // Publishes the current snapshot with ID and collapses the popup. The fields
                    // are not cleared here; they keep their values until CompareItem is assigned
                    // or ClearCommand runs.
                    _SaveCommand = new RelayCommand(param =>
                                                      {
                                                          // On Save, publish update event...
                                                          var payload = new TextReplacePaylod();
                                                          payload.ID = ID;
                                                          payload.Compare = CompareItem;
                                                          _EventAggregator.GetEvent<SaveTextReplaceEvent>().Publish(payload);
                                                          WindowState = PopupWindowState.Collapsed;
                                                      }, param => true);
                }

                return _SaveCommand;
            }
        }

        #endregion
    }
}
