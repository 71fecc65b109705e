/*
 * Backs a popup where the user sets how a text value is split and previews the result on sample
 * inputs before saving. Changing the split string, the index or the return-everything flag reruns
 * two previews. Apply fills the Output column of the SampleContents table built from SampleData,
 * and TestSample fills Output on each DisplayItem in SampleItems. Both previews call
 * TextManipulation.Split with the current settings. Save publishes the settings with EditingGUID
 * through the event aggregator and collapses the popup; Cancel only collapses it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows.Input;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.TranslationEditor.GUI.Events;

using System.Collections.ObjectModel;
using System.Data;

namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    public class TextSplitPopupViewModel : PopupViewModelBase, ITextSplitPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// The base receives the title and key strings and starts the popup collapsed; the handler
        /// subscribed here reacts each time the popup is shown.
        /// </summary>
        public TextSplitPopupViewModel(ITextSplitPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Split Text", "Translation Mapper GUI", "SplitTextItemManipulation", PopupWindowState.Collapsed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            this.PropertyChanged += new PropertyChangedEventHandler(ImpliedDecimalPopupViewModel_PropertyChanged);
        }

        /// <summary>
        /// Runs on every property change of this view model but acts only when WindowState becomes
        /// Visible, so the focus toggle runs again on each opening.
        /// </summary>
        void ImpliedDecimalPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Visible)
            {
                FocusWorkaround();
            }
        }

        /// <summary>
        /// Sets FocusStart to false, then back to true about 100 ms later, so a binding on
        /// FocusStart sees a fresh false-to-true change. The sleep happens on a worker thread.
        /// RunWorkerCompleted is raised through the synchronization context captured when the
        /// worker started, which is the UI thread's context when started from there.
        /// </summary>
        private void FocusWorkaround()
        {
            FocusStart = false;

            BackgroundWorker newThreadWorker = new BackgroundWorker();
            newThreadWorker.WorkerReportsProgress = true;
            newThreadWorker.WorkerSupportsCancellation = false;
            newThreadWorker.DoWork += new DoWorkEventHandler((s, args) =>
            {
                System.Threading.Thread.Sleep(100);
            });
            newThreadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
            {
                FocusStart = true;
            });
            newThreadWorker.RunWorkerAsync();
        }

        #region Commands

        /// <summary>
        /// Created on first read and then reused, and it can always run. It loads the help catalog
        /// and opens a fixed topic key; when Open returns false, a DisplayMessageEvent tells the
        /// user the help file is not downloaded.
        /// </summary>
        private RelayCommand _HelpCommand;
        public ICommand HelpCommand
        {
            get
            {
                if (_HelpCommand == null)
                {
                    _HelpCommand = new RelayCommand(
                        (param) =>
                        {
                            PriraVik.Client.Infrastructure.Help.HelpFileCatalog helpcatalog = new Client.Infrastructure.Help.HelpFileCatalog();
                            helpcatalog.Load();
                            if (!helpcatalog.Open("A82E0E84-F42F-4268-A66E-CF1864C172B9"))
                            {
                                Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message()
                                {
                                    Title = "Help Error",
                                    MessageContents = "The help file for Data Translations is currently not downloaded.  Please try again later.",
                                };
                                _EventAggregator.GetEvent<Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                            }
                        },
                            (param) => true);
                }
                return _HelpCommand;
            }
        }

        /// <summary>
        /// Publishes EditingGUID with the settings read from SplitString, then collapses the popup.
        /// That getter builds a new SplitSettings on each read, so later edits in the popup do not
        /// alter the object already sent.
        /// </summary>
        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        (param) =>
                        {
                            TextSplitPayload payload = new TextSplitPayload();
                            payload.ID = this.EditingGUID;
                            payload.Split = this.SplitString;
                            _EventAggregator.GetEvent<TextSplitSaveEvent>().Publish(payload);

                            this.WindowState = PopupWindowState.Collapsed;
                        },
                            (param) => true);
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Collapses the popup without publishing, so no subscriber receives the edited settings.
        /// </summary>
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
                            this.WindowState = PopupWindowState.Collapsed;
                        },
                            (param) => true);
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Resets all three settings through Clear.
        /// </summary>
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
                            this.Clear();
                        },
                            (param) => true);
                }
                return _ClearCommand;
            }
        }

        #endregion

        #region Bound Properties

        /// <summary>
        /// Each of the three settings setters reruns both previews, Apply for the table and
        /// TestSample for the item list.
        /// </summary>
        private bool _ReturnEverythingAfterSplit;
        public bool ReturnEverythingAfterSplit
        {
            get { return _ReturnEverythingAfterSplit; }
            set
            {
                _ReturnEverythingAfterSplit = value;
                this.OnPropertyChanged("ReturnEverythingAfterSplit");

                this.Apply();
                this.TestSample();
            }
        }

        private string _SplitStringChar;
        public string SplitStringChar
        {
            get { return _SplitStringChar; }
            set
            {
                _SplitStringChar = value;
                this.OnPropertyChanged("SplitStringChar");

                this.Apply();
                this.TestSample();
            }
        }



        /// <summary>
        /// Null means no index is chosen; TestSample then blanks every output, and SplitString
        /// leaves Index unassigned.
        /// </summary>
        private int? _SplitStringIndex;
        public int? SplitStringIndex
        {
            get { return _SplitStringIndex; }
            set
            {
                _SplitStringIndex = value;
                this.OnPropertyChanged("SplitStringIndex");

                this.Apply();
                this.TestSample();
            }
        }
        #endregion

        /// <summary>
        /// Every read builds a new SplitSettings from the three bound properties. The setter copies
        /// a settings object back through those property setters, each of which reruns both
        /// previews, and then runs Apply once more. The value must not be null, or reading
        /// value.Index throws.
        /// </summary>
        public DataHelper.Translation.SplitSettings SplitString
        {
            get
            {
                DataHelper.Translation.SplitSettings split = new DataHelper.Translation.SplitSettings();
                if (this.SplitStringIndex != null)
                    split.Index = (int)this.SplitStringIndex;
                split.SplitValue = this.SplitStringChar;
                split.ReturnEverythingafterIndex = this.ReturnEverythingAfterSplit;
                return split;
            }
            set
            {
                this.SplitStringIndex = value.Index;
                this.SplitStringChar = value.SplitValue;
                this.ReturnEverythingAfterSplit = value.ReturnEverythingafterIndex;
                this.OnPropertyChanged("SplitString");
                this.Apply();
            }
        }

        /// <summary>
        /// Empties the split string and index and unchecks the flag. FocusStart goes false and back
        /// to true around the first two resets. With the string empty and the index null,
        /// TestSample sets every item's Output to empty.
        /// </summary>
        private void Clear()
        {
            this.FocusStart = false;
            this.SplitStringChar = "";
            this.SplitStringIndex = null;
            this.FocusStart = true;
            this.ReturnEverythingAfterSplit = false;
        }

        #region Immediate Results
        /// <summary>
        /// Name of the table's second column; Apply writes that column by position 1, not by this
        /// name.
        /// </summary>
        string FormatColumn = "Output";

        private string _EditingGUID;
        public string EditingGUID
        {
            get { return _EditingGUID; }
            set
            {
                _EditingGUID = value;
                this.OnPropertyChanged("EditingGUID");
            }
        }


        public bool SampleDataVisible
        {
            get
            {
                if (this._SampleData == null || this._SampleData.Count == 0) return false;
                else return true;
            }
        }

        private List<string> _SampleData;
        /// <summary>
        /// Replacing the inputs rebuilds SampleContents and raises SampleDataVisible, which depends
        /// on this list. SampleItems is not refilled here; that happens only when SampleItems
        /// itself is assigned.
        /// </summary>
        public List<string> SampleData
        {
            get { return _SampleData; }
            set
            {
                _SampleData = value;
                this.OnPropertyChanged("SampleData");
                this.OnPropertyChanged("SampleDataVisible");

                BuildSample();
            }
        }

        private DataTable _SampleContents;
        public DataTable SampleContents
        {
            get { return _SampleContents; }
            set { 
                _SampleContents = value;
                this.OnPropertyChanged("SampleContents");
            }
        }

        /// <summary>
        /// Builds a fresh two-column table with one row per input and an empty output, which stays
        /// empty until a settings change runs Apply. A null SampleData gives a table with columns
        /// but no rows.
        /// </summary>
        private void BuildSample()
        {
            DataTable samplecontents = new DataTable();
            samplecontents.Columns.Add("Input");
            samplecontents.Columns.Add(FormatColumn);
            if (this.SampleData != null)
            {
                foreach (string inputdata in this.SampleData)
                {
                    samplecontents.Rows.Add(new string[] { inputdata, "" });
                }
            }

            SampleContents = samplecontents;
        }

        /// <summary>
        /// Blanks every output first, then splits each row's input with the current settings,
        /// reading SplitString anew for each argument. An exception from Split is caught per row
        /// and shown there as "Error: " plus its message, so the remaining rows are still
        /// processed.
        /// </summary>
        private void Apply()
        {
            if (this.SampleDataVisible && SampleContents != null)
            {
                foreach (DataRow row in SampleContents.Rows)
                    row[1] = "";

                foreach (DataRow row in SampleContents.Rows)
                {
                    try
                    {
                        string data = row[0].ToString();
                        if (data == null) data = "";
                        row[1] = DataHelper.Translation.TextManipulation.Split(data, this.SplitString.SplitValue, this.SplitString.Index, this.SplitString.ReturnEverythingafterIndex);
                    }
                    catch (Exception ex)
                    {
                        row[1] = "Error: " + ex.Message;
                    }

                }
            }

        }

        #endregion

        /// <summary>
        /// Assigning a collection replaces its contents with one DisplayItem per SampleData entry
        /// through PopulateSampleItems. Assigning null ends with a new collection that is filled
        /// the same way.
        /// </summary>
        private ObservableCollection<DisplayItem> _SampleItems;
        public ObservableCollection<DisplayItem> SampleItems
        {
            get { return _SampleItems; }
            set { 
                _SampleItems = value;
                this.OnPropertyChanged("SampleItems");

                PopulateSampleItems();
            }
        }

        /// <summary>
        /// Computes only when an index is set and the split string is non-empty; otherwise every
        /// Output becomes empty. Unlike Apply, it does not catch exceptions from Split, so they
        /// reach the setter that called it.
        /// </summary>
        private void TestSample()
        {
            if(this.SampleItems != null)
            {
                foreach(DisplayItem i in SampleItems)
                {
                    if(this.SplitStringIndex != null && this.SplitStringChar != null && this.SplitStringChar != "")
                    {
                        int idx = SplitStringIndex.Value;
                        string splitval = SplitStringChar;
                        if(i.Input == null) i.Input = "";
                        i.Output = PriraVik.DataHelper.Translation.TextManipulation.Split(i.Input,splitval, idx, ReturnEverythingAfterSplit);
                    }
                    else
                    {
                        i.Output = "";
                    }
                }
            }
        }

        /// <summary>
        /// Each item starts with an empty Output, and a null sample becomes an empty Input. Outputs
        /// are filled only when a later settings change runs TestSample.
        /// </summary>
        private void PopulateSampleItems()
        {
             if(this.SampleItems == null) this.SampleItems = new ObservableCollection<DisplayItem>();
             SampleItems.Clear();

             if(this._SampleData != null)
             {
                 foreach(string sample in _SampleData)
                 {
                     DisplayItem newitem = new DisplayItem();
                     newitem.Input = sample;
                     newitem.Output = "";
                     if(newitem.Input == null) newitem.Input = "";
                     SampleItems.Add(newitem);
                 }
             }
        }
    }

    /// <summary>
    /// Row model for the sample list. Each set raises PropertyChanged, so bound views see updates
    /// as TestSample writes Output. Both values start as empty strings.
    /// </summary>
    public class DisplayItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this,new PropertyChangedEventArgs(propertyName));
        }

        #region Properties
        private string _Output;
        public string Output
        {
            get { return _Output; }
            set { 
                _Output = value;
                OnPropertyChanged("Output");
            }
        }
        private string _Input;
        public string Input
        {
            get { return _Input; }
            set { 
                _Input = value;
                OnPropertyChanged("Input");
            }
        }

        #endregion

        public DisplayItem()
        {
            Input = "";
            Output = "";
        }
    }
}
