/*
 * Edits a date translation made of an input format string and an output format string, and
 * previews it on sample input strings before it is saved. Setting SampleData rebuilds
 * SampleContents, a two-column DataTable whose Output cells start empty. Apply fills each Output
 * cell with the result of TextManipulation.FormatDate, or with an error text. It runs whenever
 * either format changes, whenever the whole mapping is assigned, or when TestCommand fires. Apply
 * does nothing until sample rows exist, and rebuilding the table does not call it, so the preview
 * fills only on the next format change or test. SaveCommand publishes the current formats with
 * EditingGUID on the event aggregator and then closes the popup.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Help;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.TranslationEditor.GUI.Events;
using PriraVik.Desktop.TranslationEditor.GUI.Models;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Input;
using System.Data;

namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    public class DateFormattingPopupViewModel : PopupViewModelBase, IDateFormattingPopupViewModel
    {
        //services
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        //Properties
        string _InputFormat;
        string _OutputFormat;

        //Commands
        RelayCommand _HelpCommand;
        RelayCommand _TestCommand;
        RelayCommand _SaveCommand;
        RelayCommand _CancelCommand;
        RelayCommand _ClearCommand;

        //Values
        string _EditingGUID;

        public DateFormattingPopupViewModel(IDateFormattingPopupView view
                                            , IEventAggregator eventaggregator
                                            , IUnityContainer container
                                            , ILogger logger
                                            , IUserSecurityPermissions securityRegistry
                                            )
            : base(view, container, "Format Date", "Translation Mapper GUI", "TextManipulationFormatDate", PopupWindowState.Closed)
        {
            // Going through the SampleData setter builds an empty two-column SampleContents table
            // right away, so Apply has a table to work on once rows are supplied.
            DateFormats = DateTypes.GetTypes();
            SampleData = new List<string>();

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // These starting values match what Clear restores: an empty input format and
            // "MM/dd/yyyy" as the output format.
            _OutputFormat = "MM/dd/yyyy";
            _InputFormat = "";

            //Events
            this.PropertyChanged += ImpliedDecimalPopupViewModel_PropertyChanged;
        }
        
        /// <summary>
        /// Filled once in the constructor from DateTypes.GetTypes; nothing in this class changes it
        /// afterwards.
        /// </summary>
        public List<DateFormatType> DateFormats {get;set;}

        /// <summary>
        /// Reacts only to the WindowState notification, and only when the popup has just become
        /// Open, by restarting the focus cycle.
        /// </summary>
        void ImpliedDecimalPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == PopupWindowState.Open)
                {
                    FocusWorkaround();
                }
            }
        }

        /// <summary>
        /// Drops FocusStart to false now and raises it back to true when the background worker
        /// completes after a 100 ms sleep, so bindings on FocusStart see a fresh false-to-true
        /// change each time the popup opens. When the worker is started from a thread with a
        /// synchronization context, the completion handler runs back on that thread.
        /// </summary>
        void FocusWorkaround()
        {
            this.FocusStart = false;

            var bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;

            bw.DoWork += (s, args) =>
            {
                Thread.Sleep(100);
            };
            bw.RunWorkerCompleted += (s, args) =>
            {
                this.FocusStart = true;
            };
            bw.RunWorkerAsync();
            
        }

        /// <summary>
        /// Gets or sets the input format string
        /// </summary>
        public string InputFormat
        {
            get
            {
                return _InputFormat;
            }
            set
            {
                _InputFormat = value;
                base.OnPropertyChanged("InputFormat");
                // Every change reruns the preview, so each edit to the input format updates the
                // Output column immediately.
                Apply();
            }
        }


        /// <summary>
        /// Gets the HelpCommand.
        /// </summary>
        public ICommand HelpCommand
        {
            get
            {
                // The command is created on first access, and the same instance is returned
                // afterwards.
                if (_HelpCommand == null)
                {
                    _HelpCommand = new RelayCommand(
                        param => {
                            var helpfilecatalog = new HelpFileCatalog();
                            // The catalog is loaded anew on each execution; if the topic cannot be
                            // opened, a DisplayMessageEvent shows the user an error message.
                            helpfilecatalog.Load();
                            if (!helpfilecatalog.Open("A82E0E84-F42F-4268-A66E-CF1864C172B9"))
                            {
                                var msg = new Message() { Title = "Help Error", MessageContents = "The help file for Data Translations is currently not downloaded.  Please try again later." };
                                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            }
                            }, (param) => true);
                }
                return _HelpCommand;
            }
        }

        /// <summary>
        /// Gets or sets the output format string
        /// </summary>
        public string OutputFormat
        {
            get
            {
                return _OutputFormat;
            }
            set
            {
                _OutputFormat = value;
                base.OnPropertyChanged("OutputFormat");
                Apply();
            }
        }



        /// <summary>
        /// Gets the TestCommand.
        /// </summary>
        public ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    _TestCommand = new RelayCommand(
                        param => {
                            // Reruns the preview with the current formats, which is the way to
                            // fill Output after SampleData has been replaced, since rebuilding the
                            // table leaves those cells empty.
                            Apply();
                        }, (param) => true);
                }
                return _TestCommand;
            }
        }

        public DateTranslationMapping DateFormating
        {
            get
            {
                // A new DateTranslationMapping is built on every read, so a caller that changes
                // the returned object does not change this view model's fields.
                var ret = new DateTranslationMapping();
                ret.InputFormat = _InputFormat;
                ret.OutputFormat = _OutputFormat;
                return ret;
            }
            set
            {
                // The value must not be null. The backing fields are written directly, so the
                // InputFormat and OutputFormat setters are not used here; their change
                // notifications are raised below. Apply below still refreshes the preview.
                _InputFormat = value.InputFormat;
                _OutputFormat = value.OutputFormat;                

                base.OnPropertyChanged("InputFormat");
                base.OnPropertyChanged("OutputFormat");
                this.FocusStart = true;
                Apply();
            }
        }


        #region Commands

        /// <summary>
        /// Gets the SaveCommand.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        param => {
                            // The payload pairs EditingGUID with a fresh mapping read from
                            // DateFormating, and the popup is closed after publishing.
                            FormatDatePayload p = new FormatDatePayload();
                            p.ID = this.EditingGUID;
                            p.DateFormat = this.DateFormating;
                            this._EventAggregator.GetEvent<FormatDateSaveEvent>().Publish(p);
                            WindowState = PopupWindowState.Closed;
                        }, (param) => true);
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Gets the CancelCommand.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        param => {
                            WindowState = PopupWindowState.Closed;
                        }, (param) => true);
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Gets the ClearCommand.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        param => {
                            Clear();
                        }, (param) => true);
                }
                return _ClearCommand;
            }
        }


        /// <summary>
        /// FocusStart is cleared first and set last around the reset. Each of the two property
        /// setters calls Apply, so the preview is recomputed twice: first with an empty input
        /// format and the old output format, then with both defaults.
        /// </summary>
        void Clear()
        {
            this.FocusStart = false;
            InputFormat = "";
            OutputFormat = "MM/dd/yyyy";
            this.FocusStart = true;
        }
        #endregion

        /// <summary>
        /// Gets or sets a value representing the origional guid of the date formatting biengin edited
        /// </summary>
        public string EditingGUID
        {
            get
            {
                return this._EditingGUID;
            }
            set
            {
                this._EditingGUID = value;
                base.OnPropertyChanged("EditingGUID");
            }
        }

        #region Sample Data

        /// <summary>
        /// Gets a value indicating whether we are able to preview Sample data
        /// </summary>
        public bool SampleDataVisible
        {
            get
            {
                // False when there is no sample list or when it is empty, such as the empty list
                // set in the constructor; Apply checks this before touching any row.
                if (_SampleData == null || _SampleData.Count == 0)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Gets or sets the current output sample data
        /// </summary>
        public List<string> SampleData
        {
            get
            {
                return _SampleData;
            }
            set
            {
                _SampleData = value;
                base.OnPropertyChanged("SampleData");
                base.OnPropertyChanged("SampleDataVisible");
                // A new list rebuilds SampleContents from scratch, so any previous Output values
                // are discarded.
                BuildSample();
            }
        }

        /// <summary>
        /// Gets the sample contents to display in a gird
        /// </summary>
        public DataTable SampleContents
        {
            get
            {
                return _SampleContents;
            }
            set
            {
                _SampleContents = value;
                base.OnPropertyChanged("SampleContents");
            }
        }


        /// <summary>
        /// Name of the second column; Apply addresses the columns by index 0 and 1, not by this
        /// name.
        /// </summary>
        string FormatColumn = "Output";

        DataTable _SampleContents;

        List<string> _SampleData;

        /// <summary>
        /// Builds a fresh table with one row per sample string and an empty Output cell; a null
        /// SampleData yields a table with both columns but no rows. Assigning it through
        /// SampleContents raises the change notification for the grid.
        /// </summary>
        private void BuildSample()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Input");
            dt.Columns.Add(FormatColumn);
            if (SampleData != null)
            {
                foreach (string s in SampleData)
                {
                    dt.Rows.Add(new object[] { s, "" });
                }
            }
            SampleContents = dt;
        }

        /// <summary>
        /// Runs only when samples exist and the table is present. Each row's Input text is
        /// formatted from InputFormat to OutputFormat. A failure in one row is caught and written
        /// into that row as "Error: " followed by the exception message, so the remaining rows are
        /// still processed.
        /// </summary>
        private void Apply()
        {
            if (SampleDataVisible && SampleContents != null)
            {
                //Clear results highlight
                foreach (DataRow dr in SampleContents.Rows)
                    dr[1] = "";

                //process results
                foreach (DataRow dr in SampleContents.Rows)
                {
                    try
                    {
                        string input = dr[0].ToString();
                        dr[1] = TextManipulation.FormatDate(input, InputFormat, OutputFormat);
                    }
                    catch (Exception e)
                    {
                        dr[1] = "Error: " + e.Message;
                    }
                }
            }
        }

        #endregion

    }
}
