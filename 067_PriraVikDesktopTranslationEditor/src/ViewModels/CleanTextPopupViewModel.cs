/*
 * View model for a popup where a user sets up one text-cleaning rule, previews it on sample
 * strings, then saves it as an event. Choosing a CleanType through ReplacementCase shows either
 * the removal-list inputs or the regular-expression input, and reruns the preview. Strings
 * assigned to SampleData become a two-column DataTable in BuildSample, and Apply fills the output
 * column by passing each input to TextManipulation.Clean with the current settings. Changes to
 * RegEx, ReplacementCase and the ItemsToRemove collection refresh the preview on their own; a
 * change to Replacement alone waits for TestCommand. SaveCommand publishes a CleanTextPayload and
 * hides the popup, while CancelCommand only hides it.
 */
using PriraVik.Desktop.TranslationEditor.GUI.Events;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.DataHelper.Translation;
using PriraVik.Client.Infrastructure.Help;
using System.Collections.ObjectModel;

namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    public class CleanTextPopupViewModel : PopupViewModelBase, ICleanTextPopupViewModel
    {
        #region Private Member Variables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private RelayCommand _HelpCommand;
        private RelayCommand _AddRemovalCommand;
        private string _RemovalText;
        private bool _RemovalTextHasFocus;
        private RelayCommand _DeleteRemovalCommand;
        private List<string> _SampleData;
        /// <summary>
        /// Header of the preview's second column. Apply writes results by index 1, so this column
        /// must stay second, after "Input".
        /// </summary>
        private string FormatColumn = "Output";
        private DataTable _SampleContents;
        private string _RegEx;
        /// <summary>
        /// Holds the strings that RemoveSpecificText takes out. The setter hooks its
        /// CollectionChanged event to Apply, so each add, remove or clear recomputes the preview.
        /// </summary>
        private ObservableCollection<string> _ItemsToRemove;
        private string _Replacement;
        private bool _RegExVis;
        private bool _RemovalVisible;
        private List<CleanType> _Cases;
        private string _ID;
        private CleanType _Case;
        private bool _RegExFocus = false;
        private RelayCommand _SaveCommand;
        private RelayCommand _TestCommand;
        private RelayCommand _ClearCommand;
        private RelayCommand _CancelCommand;

        #endregion
        #region Constructors

        public CleanTextPopupViewModel(ICleanTextPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Clean Text", "Translation Mapper GUI", "CleanAndReplaceText", PopupWindowState.Hide)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Offers every CleanType value as a choice, in the order Enum.GetValues returns them,
            // which is sorted by underlying value.
            List<CleanType> l = new List<CleanType>();
            foreach(var ct in Enum.GetValues(typeof(CleanType)))
            {
                l.Add((CleanType)ct);
            }

            this.Cases = l;
 

            // Assigning through the setter rather than the field attaches the CollectionChanged
            // handler from the start.
            if (this.ItemsToRemove == null) { this.ItemsToRemove = new ObservableCollection<string>(); }
        }

        #endregion

        public System.Windows.Input.ICommand HelpCommand
        {
            get
            {
                if (this._HelpCommand == null)
                    this._HelpCommand = new RelayCommand(param =>
                    {
                        // Loads the help catalog and opens a topic by a fixed identifier. When
                        // Open returns false, a DisplayMessageEvent tells the user the help file
                        // is not available.
                        HelpFileCatalog hfc = new HelpFileCatalog();
                        hfc.Load();
                        if(!hfc.Open("A82E0E84-F42F-4268-A66E-CF1864C172B9"))
                        {
                            Message m = new Message()
                            {
                                Title = "Help Error",
                                MessageContents = "The help file for Data Translations is currently not downloaded.  Please try again later."
                            };

                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);

                        }
                    }
                    , param => true);
                return this._HelpCommand;
            }
        }

        public ICommand AddRemovalCommand
        {
            get
            {
                if (this._AddRemovalCommand == null)
                    this._AddRemovalCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Focus drops to false and then returns to true, so the bound view
                            // sees a change to true after every add and can put the cursor back in
                            // the entry box.
                            RemovalTextHasFocus = false;
                            // Adds the current text as it is, with no check for empty, null or
                            // duplicate entries. The Add raises CollectionChanged, which reruns
                            // Apply. Any exception here is caught and ignored.
                            ItemsToRemove.Add(RemovalText);
                            RemovalText = "";
                            RemovalTextHasFocus = true;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    , param => true);
                return this._AddRemovalCommand;
            }
        }

        public string RemovalText
        {
            get
            {
                return this._RemovalText;
            }

            set
            {
                this._RemovalText = value;
                OnPropertyChanged("RemovalText");
            }
        }

        public bool RemovalTextHasFocus
        {
            get
            {
                return this._RemovalTextHasFocus;
            }

            set
            {
                this._RemovalTextHasFocus = value;
                OnPropertyChanged("RemovalTextHasFocus");
            }

        }
        public ICommand DeleteRemovalCommand
        {
            get
            {
                if (this._DeleteRemovalCommand == null)
                    this._DeleteRemovalCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // The parameter is the list entry to delete; a null parameter does
                            // nothing. Remove takes out only the first equal string, and a
                            // non-string parameter throws an InvalidCastException, which the empty
                            // catch swallows.
                            if (param != null)
                            {
                                RemovalTextHasFocus = false;
                                ItemsToRemove.Remove((string)param);
                                RemovalText = "";
                                RemovalTextHasFocus = true;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    , param => true);
                return this._DeleteRemovalCommand;
            }
        }

        public bool SampleDataVisible
        {
            get
            {
                // False for both a null list and an empty list; Apply uses this to skip the
                // preview.
                if (_SampleData == null || _SampleData.Count == 0)
                    return false;
                else return true;
            }
        }

        public List<string> SampleData
        {
            get
            {
                return this._SampleData;
            }

            set
            {
                this._SampleData = value;
                OnPropertyChanged("SampleData");
                OnPropertyChanged("SampleDataVisible");
                // Rebuilds the table with blank outputs only. Results appear after the next Apply,
                // triggered by one of the watched settings or TestCommand.
                BuildSample();
            }
        }

        public DataTable SampleContents
        {

            get
            {
                return this._SampleContents;
            }

            set
            {
                this._SampleContents = value;
                OnPropertyChanged("SampleContents");
            }
        }

        /// <summary>
        /// Makes one row per sample string, with the input in column 0 and an empty output. For
        /// example, ["a b", "c"] gives rows ("a b", "") and ("c", ""). A null list gives a table
        /// with headers and no rows.
        /// </summary>
        private void BuildSample()
        {
            DataTable d = new DataTable();
            d.Columns.Add("Input");
            d.Columns.Add(FormatColumn);
            if (SampleData != null)
            {
                foreach(var s in SampleData)
                {
                    d.Rows.Add(new string[] { s, "" });
                }
            }
            SampleContents = d;

        }

        private void Apply()
        {
            // Does nothing when there are no samples or no table.
            if(this.SampleDataVisible && SampleContents != null)
            {
                foreach (DataRow dr in SampleContents.Rows)
                    dr[1] = "";

                CleanString cs = new CleanString();
                cs.CleaningType = this.ReplacementCase;
                cs.ReplacementValue = Replacement;
                cs.RegEx = RegEx;
                // ToList copies the current entries into the CleanString, so later edits to the
                // collection do not change this run.
                cs.TextToRemove = this.ItemsToRemove.ToList<string>();
                foreach (DataRow dr in SampleContents.Rows)
                {
                    // Each row has its own try block. An exception from Clean for one input
                    // becomes "Error: " plus the message in that row's output, and the other rows
                    // still get processed.
                    try
                    {
                        var value = dr[0].ToString();
                        dr[1] = TextManipulation.Clean(value, cs);
                    }
                    catch (Exception ex)
                    {
                        dr[1] = "Error: " + ex.Message;
                    }
                }
            }
        }

        public string RegEx
        {

            get
            {
                return this._RegEx;
            }

            set
            {
                this._RegEx = value;
                OnPropertyChanged("RegEx");
                // Setting the pattern reruns the preview right away, even while the pattern is
                // only partly typed; per-row error text covers inputs that fail.
                Apply();
            }
        }
        public ObservableCollection<string> ItemsToRemove
        {

            get
            {
                return this._ItemsToRemove;
            }

            set
            {
                // Detaches the handler from the old collection, so that collection no longer
                // triggers Apply once it is replaced. The setter raises no property change, so
                // bindings are not told about the new collection object.
                if (_ItemsToRemove != null)
                {
                    _ItemsToRemove.CollectionChanged -= value_CollectionChanged;
                }

                this._ItemsToRemove = value;
                
                if (value != null)
                {
                    value.CollectionChanged += value_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Handles every change to ItemsToRemove, including the reset raised by Clear.
        /// </summary>
        void value_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            Apply();
        }

        public void SetList(List<string> s)
        {
            // Callers may use this before any list exists; the guard creates one with the handler
            // attached.
            if (this.ItemsToRemove == null) { this.ItemsToRemove = new ObservableCollection<string>(); }

            // Clear raises one notification and each Add raises another, so loading n entries runs
            // Apply n + 1 times. Sort orders the caller's own list in place, using the default
            // string comparer. A null argument throws at Sort, after the entries have already been
            // cleared.
            ItemsToRemove.Clear();
                s.Sort();
                foreach (var t in s) this.ItemsToRemove.Add(t);
        }


        public string Replacement
        {

            get
            {
                return this._Replacement;
            }

            set
            {
                this._Replacement = value;
                OnPropertyChanged("Replacement");
            }
        }

        public bool RegExVis
        {

            get
            {
                return this._RegExVis;
            }

            set
            {
                this._RegExVis = value;
                OnPropertyChanged("RegExVis");
            }
        }

        public bool RemovalVisible
        {

            get
            {
                return this._RemovalVisible;
            }

            set
            {
                this._RemovalVisible = value;
                OnPropertyChanged("RemovalVisible");
            }
        }

        public List<CleanType> Cases
        {

            get
            {
                return this._Cases;
            }

            set
            {
                this._Cases = value;
                OnPropertyChanged("Cases");
            }
        }

        public string ID
        {

            get
            {
                return this._ID;
            }

            set
            {
                this._ID = value;
                OnPropertyChanged("ID");
            }
        }

        public CleanType ReplacementCase
        {

            get
            {
                return this._Case;
            }

            set
            {
                // Both panels are hidden first, so only the panel for the new case shows. Cases
                // other than the two below leave both panels hidden.
                RegExVis = false;
                RemovalVisible = false;
                this._Case = value;
                OnPropertyChanged("ReplacementCase");
                // Setting the focus flag along with visibility lets the view move the cursor into
                // the input that has just appeared.
                switch (_Case)
                {
                    case CleanType.RemoveSpecificText:
                        RemovalVisible = true;
                        RemovalTextHasFocus = true;
                        break;
                    case CleanType.UseRegularExpression:
                        RegExVis = true;
                        RegExFocus = true;
                        break;
                }
                // Reruns the preview with the new cleaning type, using whatever RegEx, Replacement
                // and removal list are already set.
                Apply();
            }
        }

        public bool RegExFocus
        {
            set
            {
                this._RegExFocus = value;
                OnPropertyChanged("RegExFocus");
            }

            get
            {
                return this._RegExFocus;
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                if (this._SaveCommand == null)
                    this._SaveCommand = new RelayCommand(param =>
                    {
                        #region SaveCommand code here
                        // The payload carries the current settings. ID is passed through unchanged
                        // from whatever the caller set, and RemovalItems is a copy of the list
                        // taken when Save runs.
                        CleanTextPayload p = new CleanTextPayload();
                        p.CleaningType = this.ReplacementCase;
                        p.ID = this.ID;
                        p.Replacement = this.Replacement;
                        p.RegEx = this.RegEx;
                        p.RemovalItems = this.ItemsToRemove.ToList<string>();

                        _EventAggregator.GetEvent<CleanTextEvent>().Publish(p);
                        // Hides the popup only after Publish returns.
                        WindowState = PopupWindowState.Hide;
                        #endregion
                    }
                    , param => true);
                return this._SaveCommand;
            }
        }

        public ICommand TestCommand
        {
            get
            {
                if (this._TestCommand == null)
                    this._TestCommand = new RelayCommand(param =>
                    {
                        #region TestCommand code here
                        // The only way to refresh the preview after editing Replacement, because
                        // that setter does not call Apply.
                        Apply();
                        #endregion
                    }
                    , param => true);
                return this._TestCommand;
            }
        }
        public ICommand ClearCommand
        {
            get
            {
                if (this._ClearCommand == null)
                    this._ClearCommand = new RelayCommand(param =>
                    {
                        #region ClearCommand code here
                        // FocusStart comes from the base class. It is set false before the reset
                        // and true after it, so the view gets a fresh change to true once the
                        // fields are cleared.
                        FocusStart = false;
                        // Each reset below runs its own setter logic. Clearing RegEx and the case
                        // each rerun Apply, and setting the case to None hides both input panels.
                        // The final Clear raises CollectionChanged, which reruns Apply once more.
                        RegEx = "";
                        ReplacementCase = CleanType.None;
                        Replacement = "";
                        if (this.ItemsToRemove == null) { this.ItemsToRemove = new ObservableCollection<string>(); }
                        this.ItemsToRemove.Clear();
                        FocusStart = true;
                        #endregion
                    }, param => true);
                return this._ClearCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (this._CancelCommand == null)
                    this._CancelCommand = new RelayCommand(param =>
                    {
                        #region CancelCommand code here
                        // Hides the popup without publishing anything. The edited values stay in
                        // this view model's fields.
                        WindowState = PopupWindowState.Hide;
                        #endregion
                    }
                    , param => true);
                return this._CancelCommand;
            }
        }

    }
}
