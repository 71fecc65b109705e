/*
 * Drives a popup where the user builds an ordered list of concatenation items, each either literal
 * text or a source mapping, and then publishes that list together with one translation for the
 * combined result. The Export flag picks the source of mappings: when it is true they come from
 * the Field list in ExportFields, and otherwise from the column names in Columns. Editing an item
 * goes through the Prism event aggregator, and the reply is matched back by ID. Edit requests are
 * published on EditDefaultValueEvent or EditDataTranslationEvent, and the answers arrive on
 * DefaultTextSaveEvent, SaveDefaultValueEvent or SaveDataTranslationEvent. Before the popup is
 * used, Columns or ExportFields, SetMappings and, optionally, Data should be set, because the
 * commands read them directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Data;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Help;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.TranslationEditor.GUI.Events;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using DataColumn = PriraVik.DataHelper.Translation.DataColumn;

namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    public class ConcatenationPopupViewModel : PopupViewModelBase, IConcatenationPopupViewModel
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        /// <summary>
        /// Holds the TranslationID that the newly created payload in EditTranslationCommand
        /// carries. SaveTranslation only accepts a saved payload with this same ID, so replies
        /// meant for a single item's translation don't replace the whole-result Translation.
        /// </summary>
        string _EditID = null;
        /// <summary>
        /// Created once per instance. SaveCommand sends it as the TranslationID of the published
        /// concatenation payload, and it stays the same across saves unless UniqueGUID is
        /// reassigned.
        /// </summary>
        private string _UniqueGUID = System.Guid.NewGuid().ToString();
        public string UniqueGUID
        {
            get { return _UniqueGUID; }
            set { _UniqueGUID = value; OnPropertyChanged("UniqueGUID"); }
        }

        //=================================================================================================
        RelayCommand _EditTranslationCommand;
        public ICommand EditTranslationCommand
        {
            get
            {
                // Opens the translation editor for the concatenated result as a whole rather than
                // for one item. If none exists yet, an empty ManipulateData is created first, and
                // the editor gets a string object type and no sample data.
                return _EditTranslationCommand ?? (_EditTranslationCommand = new RelayCommand(param =>
                   {
                       EditDataTranslationPayload pay = new EditDataTranslationPayload();
                       if (_Translation == null) _Translation = new ManipulateData();
                       pay.ObjectType = typeof(string);
                        pay.Translation = _Translation;
                        pay.SampleData = new List<string>();
                        _EditID = pay.TranslationID;
                        _EventAggregator.GetEvent<EditDataTranslationEvent>().Publish(pay);
                   }
                   , param => true
                   ));
            }
        }

        /// <summary>
        /// Runs on SaveDataTranslationEvent alongside TranslationEvent, so both handlers see every
        /// saved payload. Only the one whose ID matches _EditID updates Translation.
        /// </summary>
        private void SaveTranslation(EditDataTranslationPayload pay)
        {
            if (pay != null && pay.TranslationID == _EditID)
            {
                Translation = pay.Translation;
            }
        }

        private string _TextColumn = "~~ Text Value ~~";
        /// <summary>
        /// Sentinel shown as the first entry of Columnz to mean that no column is chosen.
        /// AddCommand refuses to add a column while SelectedColumn still equals it.
        /// </summary>
        private string _SelectColumn = "~~ Select Mapping ~~";

        private int _FixedWidthLength = 0;

        /// <summary>
        /// The base receives the view, the container, the title strings, a help key and the
        /// starting Closed state. Subscriptions are made here, so this instance reacts to save
        /// events for as long as the aggregator keeps its handlers.
        /// </summary>
        public ConcatenationPopupViewModel(IConcatenationPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Concatenated Mappings", "Translation Mapper GUI", "ConcatenatedMappingsManipulationItem", PopupWindowState.Closed)
        {
            ConcatentationItems = new ObservableCollection<ConcatenationItem>();
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Both collections must exist before any setter runs, because the Columns setter calls
            // Columnz.Clear() and the ExportFields setter adds into _ExportFieldz.
            Columnz = new ObservableCollection<string>();
            ExportFieldz = new ObservableCollection<Field>();
            _EventAggregator.GetEvent<DefaultTextSaveEvent>().Subscribe(StaticText);
            _EventAggregator.GetEvent<SaveDataTranslationEvent>().Subscribe(TranslationEvent);
            // Listens to its own property changes so that switching the window to Editing can
            // start the focus workaround.
            this.PropertyChanged += new PropertyChangedEventHandler(ImpliedDecimalPopupViewModel_PropertyChanged);

            // The false-then-true sequence runs the MappingSelected setter twice. Since Export is
            // still false, this ends with MappingFieldSelected true and MappingObjectSelected
            // false.
            MappingSelected = false;
            TextSelected = false;
            MappingSelected = true;

            _EventAggregator.GetEvent<SaveDefaultValueEvent>().Subscribe(EditDefaultItem);
            // SaveDataTranslationEvent is subscribed a second time here. TranslationEvent handles
            // replies for single items, and SaveTranslation handles the reply for the whole
            // result.
            _EventAggregator.GetEvent<SaveDataTranslationEvent>().Subscribe(SaveTranslation);
        }

        //=================================================================================================
        RelayCommand _HelpCommand;
        public ICommand HelpCommand
        {
            get
            {
                return _HelpCommand ?? (_HelpCommand = new RelayCommand(param =>
                   {
                       HelpFileCatalog catalog = new HelpFileCatalog();
                       catalog.Load();
                       // Looks up the help topic by its catalog key. If Open fails, the user sees
                       // a message through DisplayMessageEvent instead of an exception.
                       if (!catalog.Open("A82E0E84-F42F-4268-A66E-CF1864C172B9"))
                       {
                           Message m = new Message();
                           m.Title = "Help Error";
                           m.MessageContents = "The help file for Data Translations is currently not downloaded.  Please try again later.";
                           _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                       }

                   }
                   , param => true
                   ));
            }
        }

        /// <summary>
        /// Handles SaveDefaultValueEvent, the reply to the text edit started by EditItemCommand.
        /// The matching item is removed and reinserted at the same index so the collection raises
        /// change notifications for that slot. Only string values are applied, but the item is
        /// reinserted in every case where an ID matches.
        /// </summary>
        private void EditDefaultItem(EditDefaultValuePayload p)
        {
            if (p != null)
            {
                if (ConcatentationItems.Count(k => k.ID == p.ID) > 0)
                {
                    ConcatenationItem i = ConcatentationItems.FirstOrDefault(k => k.ID == p.ID);

                    int index = ConcatentationItems.IndexOf(i);
                    ConcatentationItems.Remove(i);
                    if (p.ObjectType == typeof(string))
                    {
                        i.TextValue = (string)p.Value;
                    }
                    ConcatentationItems.Insert(index, i);

                }
            }
        }

        /// <summary>
        /// Same remove-and-reinsert pattern as EditDefaultItem. It replaces the matching item's
        /// column manipulations with the translation from the payload and keeps the item's
        /// position, for example index 2 stays index 2.
        /// </summary>
        private void EditTranslation(EditDataTranslationPayload p)
        {
            if (p != null)
            {
                if (ConcatentationItems.Count(k => k.ID == p.TranslationID) > 0)
                {
                    ConcatenationItem i = ConcatentationItems.FirstOrDefault(k => k.ID == p.TranslationID);

                    int index = ConcatentationItems.IndexOf(i);
                    ConcatentationItems.Remove(i);

                    i.ColumnValue.Manipulations = p.Translation;

                    ConcatentationItems.Insert(index, i);

                }
            }
        }

        //=================================================================================================
        private void ImpliedDecimalPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to a change into Editing, not to any other WindowState value.
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Editing)
            {
                FocusWorkaround();
            }
        }

        /// <summary>
        /// Clears FocusStart, then waits 100 ms on a worker thread. Afterwards it sets
        /// ColumnValueHasFocus in RunWorkerCompleted, which is raised through the synchronization
        /// context captured by RunWorkerAsync. That lets the view finish opening before focus moves
        /// to the column input.
        /// </summary>
        void FocusWorkaround()
        {
            //so .net will report the focus changed on the control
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
                ColumnValueHasFocus = true;
            };
            worker.RunWorkerAsync();
        }

        RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                return _ClearCommand ?? (_ClearCommand = new RelayCommand(param =>
                {
                    Clear();
                }
                , param => true
                ));
            }
        }

        RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                return _CancelCommand ?? (_CancelCommand = new RelayCommand(param =>
                {
                    // Closes without publishing anything, so the items stay in this instance until
                    // SetMappings replaces them.
                    WindowState = PopupWindowState.Closed;
                }
                , param => true
                ));
            }
        }

        bool _ExportField = false;
        public bool ExportField
        {
            get { return _ExportField; }
            set
            {
                _ExportField = value;
            }
        }

        string _OutputFieldName = "";
        public string OutputFieldName
        {
            get { return _OutputFieldName; }
            set { _OutputFieldName = value; OnPropertyChanged("OutputFieldName");}
        }

        int? _OutputFieldLength = null;
        public int? OutputFieldLength
        {
            get { return _OutputFieldLength; }
            set { _OutputFieldLength = value; OnPropertyChanged("OutputFieldLength"); }
        }

        bool _Export = false;
        public bool Export
        {
            get { return _Export; }
            // Toggling MappingSelected recomputes which mapping input is shown, with object fields
            // when Export is true and columns when it is false. This also leaves MappingSelected
            // true whatever it was before.
            set { _Export = value; OnPropertyChanged("Export");
            MappingSelected = false;
            MappingSelected = true;
            }
        }


        bool _FocusObjectMapping = false;
        public bool FocusObjectMapping
        {
            get { return _FocusObjectMapping; }
            set { _FocusObjectMapping = value; OnPropertyChanged("FocusObjectMapping"); }
        }

        private ObservableCollection<Field> _ExportFieldz = null;
        public ObservableCollection<Field> ExportFieldz
        {
            get { return _ExportFieldz; }
            set { _ExportFieldz = value; OnPropertyChanged("ExportFieldz"); }
        }

        private List<Field> _ExportFields = null;
        public List<Field> ExportFields
        {
            get { return _ExportFields; }
            // Keeps the full list for UpdateImportFields and EditItemCommand, and rebuilds the
            // visible ExportFieldz from it. Any field whose Description starts with "**" is left
            // out, and a null value leaves ExportFieldz as it was.
            set { _ExportFields = value;
            OnPropertyChanged("ExportFields");
            if (value != null)
            {
                ExportFieldz = new ObservableCollection<Field>();
                foreach (Field s in value)
                {
                    if (s.Description.StartsWith("**"))
                    {
                        //hide  these
                    }
                    else
                    {
                        _ExportFieldz.Add(s);
                    }                    
                }
            }
            }
        }

        private Field _SelectedOutputField = null;
        public Field SelectedOutputField
        {
            get { return _SelectedOutputField; }
            set { _SelectedOutputField = value; OnPropertyChanged("SelectedOutputField"); }
        }






        RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                // Takes a snapshot of the items in their current order, attaches the whole-result
                // Translation, stamps the payload with _UniqueGUID, publishes it and closes the
                // window.
                return _SaveCommand ?? (_SaveCommand = new RelayCommand(param =>
                {
                    EditDataConcatenationPayload pay = new EditDataConcatenationPayload();
                    pay.Mappings = ConcatentationItems.ToList();
                    pay.Translation = Translation; 
                    //add a blank item if there are no items
                    if (ConcatentationItems == null || ConcatentationItems.Count < 1)
                    {
                        pay.Mappings = new List<ConcatenationItem>();
                        pay.Mappings.Add(new ConcatenationItem() { ItemType = ConcatendatedItemType.TextValue, TextValue = "" });
                    }
                    pay.TranslationID = _UniqueGUID;
                    _EventAggregator.GetEvent<SaveDataConcatenationEvent>().Publish(pay);
                    WindowState = PopupWindowState.Closed;
                }
                , param => true
                ));
            }
        }

        private ObservableCollection<string> _Columnz = null;
        public ObservableCollection<string> Columnz
        {
            get { return _Columnz; }
            set { _Columnz = value; OnPropertyChanged("Columnz"); }
        }

        private List<string> _Columns = null;
        public List<string> Columns
        {
            get { return _Columns; }
            // Rebuilds Columnz as the sentinel followed by the names in sorted order, and resets
            // the selection to the sentinel. For example, ["b","a"] gives [sentinel,"a","b"]. The
            // caller's list is sorted in place, and a null value throws at Sort.
            set { _Columns = value; OnPropertyChanged("Columns");
            Columnz.Clear();
            Columnz.Add(_SelectColumn);
            value.Sort();
            foreach (string s in value)
            {
                Columnz.Add(s);
            }
            SelectedColumn = _SelectColumn;
            }
        }

       /// <summary>
       /// Resets the entry fields and moves focus to the input of the active mode: the column input
       /// when mapping is selected, otherwise the text box when text is selected.
       /// </summary>
       private void Clear()
        {
            ColumnSelected = _SelectColumn;
            TextValue = "";
            OutputFieldLength = null;
            OutputFieldName = null;

            if (MappingSelected) ColumnValueHasFocus = true;
            else if (TextSelected) TextValueHasFocus = true;
        }

        string _ColumnSelected = null;
        public string ColumnSelected
        {
            get { return _ColumnSelected; }
            set { _ColumnSelected = value; OnPropertyChanged("ColumnSelected"); }
        }

        private string _TextValue = null;
        public string TextValue
        {
            get { return _TextValue; }
            set { _TextValue = value; OnPropertyChanged("TextValue"); }
        }


        private bool _MappingSelected = false;
        public bool MappingSelected
        {
            get { return _MappingSelected; }
            // Derives the two sub-flags. Both are false when mapping is off. When mapping is on,
            // exactly one is true: the object flag if Export is set, otherwise the field flag.
            set { _MappingSelected = value; OnPropertyChanged("MappingSelected");
            if (value == false)
            {
                MappingFieldSelected = false;
                MappingObjectSelected = false;
            }
            else
            {
                if (Export)
                {
                    MappingFieldSelected = false;
                    MappingObjectSelected = true;
                }
                else
                {
                    MappingFieldSelected = true;
                    MappingObjectSelected = false;
                }
            }
            }
        }

        private bool _FocusObjectSource = false;
        public bool FocusObjectSource
        {
            get { return _FocusObjectSource; }
            set { _FocusObjectSource = value; OnPropertyChanged("FocusObjectSource"); }
        }

        private bool _MappingFieldSelected = false;
        public bool MappingFieldSelected
        {
            get { return _MappingFieldSelected; }
            set { _MappingFieldSelected = value; OnPropertyChanged("MappingFieldSelected"); }
        }

        private bool _MappingObjectSelected = false;
        public bool MappingObjectSelected
        {
            get { return _MappingObjectSelected; }
            set { _MappingObjectSelected = value; OnPropertyChanged("MappingObjectSelected"); }
        }
      /// <summary>
      /// AddCommand checks this first. When it is true, a text item is added no matter what mapping
      /// is selected.
      /// </summary>
      private bool _TextSelected = false;
      public bool TextSelected
        {
          get { return _TextSelected; }
          set { _TextSelected = value; OnPropertyChanged("TextSelected"); }
        }

      /// <summary>
      /// Source rows for the sample values that EditItemCommand sends to the translation editor. A
      /// null table means no row samples are sent.
      /// </summary>
      private System.Data.DataTable _Data = null;
      public System.Data.DataTable Data
      {
          get { return _Data; }
          set { _Data = value; OnPropertyChanged("Data"); }
      }

      /// <summary>
      /// Handles DefaultTextSaveEvent by changing the matching item's TextValue in place, without
      /// reinserting it. A payload with no matching ID is ignored.
      /// </summary>
      private void StaticText(DefaultTextSavePayload pay)
      {
          if (pay != null && ConcatentationItems.Count(k=>k.ID == pay.ID) > 0)
          {              
              ConcatenationItem p = ConcatentationItems.FirstOrDefault(k=>k.ID == pay.ID);
              p.TextValue = pay.Text;      
          }
      }

      /// <summary>
      /// Handles SaveDataTranslationEvent for single items: the item whose ID equals the payload's
      /// TranslationID gets the new manipulations. The whole-result reply is handled by
      /// SaveTranslation instead.
      /// </summary>
      private void TranslationEvent(EditDataTranslationPayload p)
      {
          if (p != null && ConcatentationItems.Count(k => k.ID == p.TranslationID) > 0)
          {
              ConcatenationItem c = ConcatentationItems.FirstOrDefault(k => k.ID == p.TranslationID);
              c.ColumnValue.Manipulations = p.Translation;
          }
      }




        private string _QuickSearch = null;
        public string QuickSearch
        {
            get { return _QuickSearch; }
            // Each change re-filters the visible list right away.
            set { _QuickSearch = value; OnPropertyChanged("QuickSearch");
            UpdateImportFields();
            }
        }

        /// <summary>
        /// Splits the lowercased search into space-separated terms, and keeps an entry only if
        /// every term occurs in its text. When the text contains "⇒", only the segment right after
        /// the first arrow is matched. For example, "cust name" gives the terms ["cust","name"],
        /// and "Order ⇒ Customer Name" matches on " Customer Name", so the entry is kept.
        /// </summary>
        private void UpdateImportFields()
        {
            // Assigning through the property runs UpdateImportFields once more with "". That
            // nested call filters with no terms, and then this outer call goes on with the same
            // empty search.
            if (QuickSearch == null) QuickSearch = "";
            string[] searchStrings = QuickSearch.Trim().ToLower().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            if (Export)
            {
                ObservableCollection<Field> items = new ObservableCollection<Field>();
                foreach (Field s in _ExportFields)
                {
                    string d = s.Description.Trim();
                    if (d.Contains("⇒")) d = d.Split('⇒')[1];
                    // An empty search adds every export field, including the "**" ones. A
                    // non-empty search hides any field whose Description contains "**" anywhere.
                    if (searchStrings.Length == 0 || QuickSearch == "")items.Add(s);
                    else if (searchStrings.All(s1 => d.ToLower().Contains(s1)))
                    {
                        if (s.Description.Contains("**"))
                        {
                            //hide  these
                        }
                        else
                        {
                            items.Add(s);
                        }                        
                    }
                }
                ExportFieldz = items;
            }
            else
            {
                ObservableCollection<string> stings = new ObservableCollection<string>();
                foreach (string s in _Columns)
                {
                    string d = s.Trim();
                    if (d.Contains("⇒")) d = d.Split('⇒')[1];
                    if (searchStrings.Length == 0 || QuickSearch == "") stings.Add(s);
                    else if (searchStrings.All(s1 => d.ToLower().Contains(s1)))
                    {
                        stings.Add(s);
                    }
                }
                // The filtered list is built from _Columns without the sentinel, so after a search
                // Columnz[0] is the first matching column.
                Columnz = stings;
            }
        }








     /// <summary>
     /// The ordered list being built. Its order is what SaveCommand publishes, and the up, down,
     /// add and delete commands change it.
     /// </summary>
     private ObservableCollection<ConcatenationItem> _ConcatentationItems = null;
      public ObservableCollection<ConcatenationItem> ConcatentationItems
      {
          get { return _ConcatentationItems; }
          set { _ConcatentationItems = value; OnPropertyChanged("ConcatentationItems"); }
      }



        /// <summary>
        /// Manipulations applied to the concatenated result as a whole. EditTranslationCommand
        /// edits it, SaveTranslation sets it, and SaveCommand sends it.
        /// </summary>
        private ManipulateData _Translation = null;
        public ManipulateData Translation
        {
            get { return _Translation; }
            set { _Translation = value; OnPropertyChanged("Translation"); }
        }


        RelayCommand _EditItemCommand;
        public ICommand EditItemCommand
        {
            get
            {
                return _EditItemCommand ?? (_EditItemCommand = new RelayCommand(param =>
                {
                    if (param != null && param is ConcatenationItem)
                    {
                        ConcatenationItem foo = (ConcatenationItem)param;

                        // Text items are edited as a string default value, and the reply comes
                        // back through SaveDefaultValueEvent to EditDefaultItem. Column items go
                        // to the translation editor with the item's ID as TranslationID, and that
                        // reply comes back through SaveDataTranslationEvent to TranslationEvent.
                        if (foo.ItemType == ConcatendatedItemType.TextValue)
                        {
                            EditDefaultValuePayload pay = new EditDefaultValuePayload();
                            pay.ID = foo.ID;
                            pay.ObjectType = typeof(string);
                            pay.Value = foo.TextValue;
                            _EventAggregator.GetEvent<EditDefaultValueEvent>().Publish(pay);
                        }
                        else
                        {
                            EditDataTranslationPayload payload = new EditDataTranslationPayload();
                            payload.TranslationID = foo.ID;
                            if (foo.ColumnValue != null) payload.Translation = foo.ColumnValue.Manipulations;
                            // Uses one sample per row of the item's source column when Data has
                            // that column. Null cells are skipped, while DBNull cells become ""
                            // through ToString.
                            if (Data != null && Data.Columns.Contains(foo.ColumnValue.SourceColumnName))
                            {
                                List<string> samples = new List<string>();
                                foreach (DataRow r in Data.Rows)
                                {
                                    if (r[foo.ColumnValue.SourceColumnName] != null)
                                    {
                                        samples.Add(r[foo.ColumnValue.SourceColumnName].ToString());
                                    }
                                }
                                payload.SampleData = samples;
                            }
                            if (Export)
                            {
                                //add sample data from the selected enum
                                if (ExportFields.Count(k => k.FieldPath == foo.ColumnValue.SourceColumnName) > 0)
                                {
                                    Field f = ExportFields.FirstOrDefault(k => k.FieldPath == foo.ColumnValue.SourceColumnName);
                                    payload.ObjectType = f.FieldType;
                                    if (f.FieldType.IsEnum)
                                    {
                                        List<string> vals = new List<string>();
                                        foreach (object o in Enum.GetValues(f.FieldType))
                                        {

                                            vals.Add(o.ToString());
                                        }
                                        vals.Sort();
                                        payload.SampleData = vals;

                                    }
                                    else if (f.FieldType == typeof(bool))
                                    {
                                        payload.SampleData.Add("true");
                                        payload.SampleData.Add("false");
                                    }
                                }
                            }
                            _EventAggregator.GetEvent<EditDataTranslationEvent>().Publish(payload);
                        }
                    }
                }
                    , param => true
                    ));
            }
        }


        RelayCommand _DeleteItemCommand;
        public ICommand DeleteItemCommand
        {
            get
            {
                return _DeleteItemCommand ?? (_DeleteItemCommand = new RelayCommand(param =>
                {
                    if (param != null && param is ConcatenationItem)
                    {
                        ConcatenationItem foo = (ConcatenationItem)param;
                        // Removing an item that isn't in the list changes nothing.
                        ConcatentationItems.Remove(foo);
                    }
                }
                    , param => true
                    ));
            }
        }



        RelayCommand _ItemUpCommand;
        public ICommand ItemUpCommand
        {
            get
            {
                return _ItemUpCommand ?? (_ItemUpCommand = new RelayCommand(param =>
                {
                    // Moves SelectedItem one place earlier and keeps it selected, so [A,B,C] with
                    // C selected becomes [A,C,B]. Index 0, or -1 when the item isn't in the list,
                    // leaves the order as it is. Any exception is swallowed.
                    try
                    {
                        if (SelectedItem != null)
                        {
                            int index = ConcatentationItems.IndexOf(SelectedItem);
                            if (index > 0)
                            {
                                ConcatenationItem temp = ConcatentationItems[index];
                                ConcatentationItems.RemoveAt(index);
                                ConcatentationItems.Insert(index -1 , temp);
                                SelectedItem = temp;
                            }
                            
                        }
                    }
                    catch (Exception) { } 
                }
                    , param => true
                    ));
            }
        }

    /// <summary>
    /// AddCommand sets this false and then true so the bound view sees a change and puts focus back
    /// on the text box.
    /// </summary>
    private bool _TextValueHasFocus = false;
    public bool TextValueHasFocus
        {
            get { return _TextValueHasFocus; }
            set { _TextValueHasFocus = value; OnPropertyChanged("TextValueHasFocus"); }
        }

        private bool _ColumnValueHasFocus = false;
  public bool ColumnValueHasFocus
        {
            get { return _ColumnValueHasFocus; }
            set { _ColumnValueHasFocus = value; }
        }








     /// <summary>
     /// Replaces the current items with the entries of p, in the same order. A null p leaves the
     /// list empty, and the collection is created first if it is null.
     /// </summary>
     public void SetMappings(List<ConcatenationItem> p)
      {
          if (ConcatentationItems == null) ConcatentationItems = new ObservableCollection<ConcatenationItem>();
          ConcatentationItems.Clear();
          if (p == null) return;
          foreach (ConcatenationItem c in p)
          {
              ConcatentationItems.Add(c);
          }
      }

     /// <summary>
     /// Finds the enum member's field by its ToString name and returns the Description of a
     /// DescriptionAttribute whose type matches exactly. Otherwise it returns "". A combined flags
     /// value such as "A, B" has no single field, so it gives "".
     /// </summary>
     private string GetEnumName(object value)
     {
         string ret = "";
         if (value != null)
         {
             Type type = typeof(DescriptionAttribute);
             var memInfo = value.GetType().GetField(value.ToString());
             if (memInfo != null)
             {
                 object[] attributes = memInfo.GetCustomAttributes(false);

                 foreach (object attr in attributes)
                 {
                     if (attr.GetType() == type)
                     {
                         return ((DescriptionAttribute)attr).Description;
                     }
                 }
             }
         }
         return ret;
     }

        RelayCommand _AddCommand;
        public ICommand AddCommand
        {
            get
            {
                return _AddCommand ?? (_AddCommand = new RelayCommand(param =>
                {
                    try
                    {
                        // Exactly one of three branches runs: a text item; an export field item
                        // when Export is on and a field is selected; or a column item, which also
                        // covers the case of Export on with no field selected.
                        if (TextSelected)
                        {
                            TextValueHasFocus = false;
                            ConcatenationItem i = new ConcatenationItem();
                            i.ColumnValue = new DataColumn() { SourceColumnName = "",Manipulations = new ManipulateData() };
                            i.ItemType = ConcatendatedItemType.TextValue;
                            i.TextValue = TextValue;
                            ConcatentationItems.Add(i);

                            TextValueHasFocus = true;
                        }
                        else
                        {
                            if (Export && SelectedOutputField != null )
                            {
                                FocusObjectMapping = false;
                                ConcatenationItem i = new ConcatenationItem();
                                DataColumn c = new DataColumn() { SourceColumnName = SelectedOutputField.FieldPath, Manipulations = new ManipulateData() };
                                // For an enum field, a TranslateCollectionValue translation is
                                // added that maps each member name to its Description with "®"
                                // removed. For example, Active described as "ACT®" maps "Active"
                                // to "ACT". Members without a Description are skipped.
                                if (SelectedOutputField.FieldType.IsEnum)
                                {
                                    //add an Enum Translation
                                    TranslationItem bar = new TranslationItem();
                                    bar.ManipulationType = Manipulations.TranslateCollectionValue;
                                    List<ConversionItem> vals = new List<ConversionItem>();
                                    foreach (object o in Enum.GetValues(SelectedOutputField.FieldType))
                                    {
                                        string GUID = GetEnumName(o);
                                        if (GUID != null && GUID != "")
                                        {
                                            GUID = GUID.Replace("®","");
                                            vals.Add(new ConversionItem(o.ToString(), GUID));
                                        }
                                    }
                                    bar.SetObject(vals);
                                    c.Manipulations.TranslationItems.Add(bar);
                                }
                                i.ColumnValue = c;
                                i.ItemType = ConcatendatedItemType.Column;
                                i.TextValue = "";
                                ConcatentationItems.Add(i);
                                SelectedOutputField = null;
                                FocusObjectMapping = true;
                            }
                            else
                            {
                                // Returning here also skips the TextValue and selection resets at
                                // the end of the command.
                                if (_SelectedColumn == _SelectColumn) return;//don't add blanks
                                // Setting the column focus false and then true lets the view see a
                                // change and return focus to the column input after the add.
                                ColumnValueHasFocus = false;
                                ConcatenationItem i = new ConcatenationItem();
                                DataColumn c = new DataColumn() { SourceColumnName = SelectedColumn, Manipulations = new ManipulateData() };
                                i.ColumnValue = c;
                                i.ItemType = ConcatendatedItemType.Column;
                                i.TextValue = "";
                                ConcatentationItems.Add(i);
                                SelectedColumn = _SelectColumn;
                                ColumnValueHasFocus = true;
                            }
                        }//else
                        TextValue = "";
                        // Columnz[0] is the sentinel only while Columnz was last built by the
                        // Columns setter. After a QuickSearch filter it is the first matching
                        // column. Any exception in the command is swallowed.
                        if (Columnz != null && Columnz.Count > 0) SelectedColumn = Columnz[0];
                    }//try
                    catch (Exception) { }
                }
                , param => true
                ));
            }
        }


        /// <summary>
        /// The item that ItemUpCommand and ItemDownCommand move. Each move reassigns it so the
        /// moved item stays selected.
        /// </summary>
        ConcatenationItem _SelectedItem = null;
        public ConcatenationItem SelectedItem
        {
            get { return _SelectedItem; }
            set { _SelectedItem = value; OnPropertyChanged("SelectedItem"); }
        }

        /// <summary>
        /// AddCommand reads the backing field and compares it with the sentinel, then resets it
        /// after a column is added.
        /// </summary>
        string _SelectedColumn = null;
        public string SelectedColumn
        {
            get { return _SelectedColumn; }
            set { _SelectedColumn = value; OnPropertyChanged("SelectedColumn"); }
        }


        RelayCommand _ItemDownCommand;
        public ICommand ItemDownCommand
        {
            get
            {
                // Moves SelectedItem one place later and keeps it selected, so [A,B,C] with A
                // selected becomes [B,A,C]. The last item stays where it is, and exceptions are
                // swallowed.
                return _ItemDownCommand ?? (_ItemDownCommand = new RelayCommand(param =>
                {
                    try
                    {
                        if (SelectedItem != null)
                        {
                            ConcatenationItem foo = (ConcatenationItem)param;
                            int index = ConcatentationItems.IndexOf(SelectedItem);
                            if (index < ConcatentationItems.Count - 1)
                            {
                                ConcatenationItem temp = ConcatentationItems[index];
                                ConcatentationItems.RemoveAt(index);
                                ConcatentationItems.Insert(index + 1, temp);
                                SelectedItem = temp;
                            }
                        }
                    }
                    catch (Exception) { }
                }
                    , param => true
                    ));
            }
        }




    }//class
}//namespace
