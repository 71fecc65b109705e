/*
 * Backs a popup that edits implied-decimal settings, a total length and a decimal length, and
 * previews them on sample strings. Each length setter stores its value, raises a change
 * notification and reruns Apply, which writes TextManipulation.FormatImpliedDecimal output beside
 * every row of SampleContents. No preview appears until SampleData is assigned: its setter
 * rebuilds SampleContents as an Input/Output table, and Apply does nothing while the sample list
 * is null or empty. Saving publishes the settings with EditingGUID on ImpliedDecimalEvent and
 * closes the window. Opening the window resets FocusLength through a short background delay.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using Unity;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using PriraVik.Desktop.TranslationEditor.GUI.Events;
using System.ComponentModel;
using System.Threading;
using System.Data;
using PriraVik.DataHelper.Translation;
using Help = PriraVik.Client.Infrastructure.Help;

namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    public class ImpliedDecimalPopupViewModel : PopupViewModelBase, IImpliedDecimalPopupViewModel
    {
        #region Constructor and internal members

        /// <summary>
        /// Publishes the help-error message and the saved settings.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private RelayCommand _HelpCommand;
        /// <summary>
        /// Null means the field is empty. Apply treats null as 0, while the ImpliedDecimal getter
        /// leaves the matching settings field as ImpliedDecimalSettings constructs it.
        /// </summary>
        private int? _ImpliedDecimalLength;
        private int? _ImpliedDecimalDecimalLength;
        /// <summary>
        /// Backing value for FocusLength, which the view reads to move focus to the length input.
        /// </summary>
        private bool _FocusLength;
       
        /// <summary>
        /// Hands the view, the container and three fixed strings to PopupViewModelBase.
        /// </summary>
        public ImpliedDecimalPopupViewModel(IImpliedDecimalPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Implied Decimal", "Translation Mapper GUI", "ImpliedDecimalManipulationItem")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Subscribes to its own notifications so that a WindowState change, which is not set
            // in this class, can trigger the focus reset.
            this.PropertyChanged += new PropertyChangedEventHandler(ImpliedDecimalPopupViewModel_PropertyChanged);        
        }
        void ImpliedDecimalPopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change to Open runs the focus reset. Closing the window is ignored here.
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
                // Built on first access and reused afterwards, so bindings always get the same
                // command instance.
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
        /// Sets FocusLength to false, waits about 100 ms off the UI thread, then sets it back to
        /// true. The view therefore sees a fresh false-to-true change after the window has opened.
        /// </summary>
        private void FocusWorkaround()
        {
            FocusLength = false;
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += (s, args) =>
            {
                // The sleep runs on a thread-pool thread, so the UI stays responsive during the
                // delay.
                Thread.Sleep(100);
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                // RunWorkerCompleted runs through the SynchronizationContext captured when the
                // worker started. Started from the UI thread, this property change is raised on
                // the UI thread.
                FocusLength = true;
            };
            worker.RunWorkerAsync();
        }

        #endregion  

        #region Manipulations

        public int? ImpliedDecimalLength
        {
            get
            {
                return _ImpliedDecimalLength;
            }
            set
            {
                // Every assignment, even of the same value, notifies and reruns the preview.
                _ImpliedDecimalLength = value;
                OnPropertyChanged("ImpliedDecimalLength");
                Apply();
            }
        }
        public int? ImpliedDecimalDecimalLength
        {
            get
            {
                return _ImpliedDecimalDecimalLength;
            }
            set
            {
                _ImpliedDecimalDecimalLength = value;
                OnPropertyChanged("ImpliedDecimalDecimalLength");
                Apply();
            }
        }       
        public ImpliedDecimalSettings ImpliedDecimal
        {
            get
            {
                // Builds a new settings object on each read, so a caller gets a snapshot that
                // later edits do not change.
                ImpliedDecimalSettings settings = new ImpliedDecimalSettings();
                if (this.ImpliedDecimalDecimalLength.HasValue)
                    settings.DecimalLength = this.ImpliedDecimalDecimalLength.Value;
                if (this.ImpliedDecimalLength.HasValue)
                    settings.Length = this.ImpliedDecimalLength.Value;
                return settings;
            }
            set
            {
                // Each of these assignments runs Apply, and Apply is called once more below. The
                // first preview pass therefore pairs the new Length with the old DecimalLength,
                // and later passes fix it.
                this.ImpliedDecimalLength = value.Length;
                this.ImpliedDecimalDecimalLength = value.DecimalLength;
                Apply();
                OnPropertyChanged("ImpliedDecimal");
            }
        }
        public bool FocusLength
        {
            get
            {
                return _FocusLength;
            }
            set
            {
                _FocusLength = value;
                OnPropertyChanged("FocusLength");
            }
        }
        #endregion

        #region Save / Cancel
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
                        // FocusStart is not declared in this class, so it comes from
                        // PopupViewModelBase.
                        this.FocusStart = true;
                        ImpliedDecimalPayload payload = new ImpliedDecimalPayload();
                        payload.ID = this.EditingGUID;
                        // Reads the ImpliedDecimal getter, so a field left null is not set on the
                        // published settings.
                        payload.ImpliedDecimal = this.ImpliedDecimal;
                        _EventAggregator.GetEvent<ImpliedDecimalEvent>().Publish(payload);                        
                        // The window closes only after the event is published, so subscribers run
                        // before the popup closes.
                        this.WindowState = PopupWindowState.Closed;
                    },
                    (param) => { return true; });
                }
                return _SaveCommand;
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
                        // Closes without publishing. The entered values stay in this view model
                        // until Clear runs or ImpliedDecimal is set.
                        this.WindowState = PopupWindowState.Closed;
                    },
                    (param) => { return true; });
                }
                return _CancelCommand;
            }
        }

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
        /// <summary>
        /// Empties both lengths. Each setter reruns Apply, so the preview is recomputed with 0 and
        /// 0, then FocusLength moves focus back to the length input.
        /// </summary>
        private void Clear()
        {
            this.FocusStart = false;
            this.ImpliedDecimalDecimalLength = null;
            this.ImpliedDecimalLength= null;
            FocusLength = true;
        }

        #endregion

        #region GUID
        private string _EditingGUID;
        public string EditingGUID
        {
            get
            {
                return _EditingGUID;
            }
            set
            {
                _EditingGUID = value;
                OnPropertyChanged("EditingGUID");
            }
        }
        #endregion

        #region Sample

        private RelayCommand _TestCommand;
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
                        // column after SampleData is set without changing a length.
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
                // BuildSample leaves every Output cell empty and does not call Apply.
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

        private void Apply()
        {
            // Does nothing until SampleData has entries and the table exists.
            if (SampleDataVisible && SampleContents != null)
            {
                // Blanks every output first, so a row left over from an earlier pass never shows a
                // stale value.
                foreach (DataRow r in this.SampleContents.Rows)
                    r[1] = "";
                
                // Null lengths become 0. For example, Length null and DecimalLength 2 calls
                // FormatImpliedDecimal(data, 0, 2) for each row.
                Int32 Length = 0;
                Int32 DecimalLength = 0;
                if (this.ImpliedDecimalLength.HasValue)
                    Length = this.ImpliedDecimalLength.Value;
                if (this.ImpliedDecimalDecimalLength.HasValue)
                    DecimalLength = this.ImpliedDecimalDecimalLength.Value;

                foreach (DataRow r in this.SampleContents.Rows)
                {
                    try                
                    {
                        String data = r[0].ToString();
                        r[1] = TextManipulation.FormatImpliedDecimal(data, Length, DecimalLength);
                    }
                    catch (Exception ex)
                    {
                        // A failing row shows "Error: " and the exception message in its output
                        // cell, and the remaining rows are still formatted.
                        r[1] = "Error: " + ex.Message;
                    }
                }
            }

        }
        #endregion
    }
}
