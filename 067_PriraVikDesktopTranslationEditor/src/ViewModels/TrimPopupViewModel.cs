/*
 * Backs a popup where the user picks one trim mode for a value and previews it on sample inputs
 * before saving. SampleData builds a table whose inputs are wrapped in backticks so spaces at
 * either end stay visible. Apply strips those backticks, trims by the selected Trim and writes the
 * rewrapped result to the Output column. Setting Trim and running the Test command both rerun
 * Apply. Save publishes ID and Trim through the event aggregator and collapses the popup; Cancel
 * only collapses it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows.Input;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.TranslationEditor.GUI.Events;
using System.Data;

namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    public class TrimPopupViewModel : PopupViewModelBase, ITrimPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Fills Trims with the four modes in the order TRIM, TRIMSTART, TRIMEND, UNTOUCHED.
        /// </summary>
        public TrimPopupViewModel(ITrimPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Trim Text", "Translation Mapper GUI", "TrimTextOptions", PopupWindowState.Collapsed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            List<PriraVik.DataHelper.Translation.TrimType> values = new List<DataHelper.Translation.TrimType>();
            values.Add(DataHelper.Translation.TrimType.TRIM);
            values.Add(DataHelper.Translation.TrimType.TRIMSTART);
            values.Add(DataHelper.Translation.TrimType.TRIMEND);
            values.Add(DataHelper.Translation.TrimType.UNTOUCHED);
            this.Trims = values;
        }

        private List<PriraVik.DataHelper.Translation.TrimType> _Cases;
        /// <summary>
        /// Holds the choices offered for Trim; the constructor sets it once.
        /// </summary>
        public List<PriraVik.DataHelper.Translation.TrimType> Trims
        {
            get { return _Cases; }
            set
            {
                _Cases = value;
                this.OnPropertyChanged("Cases");
            }
        }

        /// <summary>
        /// Created once and can always run. It opens a fixed help topic key and publishes a
        /// DisplayMessageEvent when the catalog cannot open it.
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
                                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                            }
                        },
                            (param) => true);
                }
                return _HelpCommand;
            }
        }

        #region Immediate Results
        /// <summary>
        /// Second column name; Apply writes that column by position 1.
        /// </summary>
        string FormatColumn = "Output";


        /// <summary>
        /// True only when SampleData has entries; Apply does nothing otherwise.
        /// </summary>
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
        /// Replacing the inputs rebuilds the table and raises SampleDataVisible, but outputs stay
        /// empty until Trim changes or Test runs.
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
            set
            {
                _SampleContents = value;
                this.OnPropertyChanged("SampleContents");
            }
        }

        /// <summary>
        /// Stores each input wrapped in backticks so whitespace at its ends shows in the table; for
        /// example "  ab " becomes "`  ab `". A null SampleData yields a table with no rows.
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
                    samplecontents.Rows.Add(new string[] { "`" + inputdata + "`", "" });
                }
            }

            SampleContents = samplecontents;
        }

        /// <summary>
        /// Blanks every output, then for each row removes one leading and one trailing backtick,
        /// trims by the current mode and wraps the result again. Tracing "`  ab `": the stripped
        /// value is "  ab ", so TRIM gives "`ab`", TRIMSTART "`ab `", TRIMEND "`  ab`" and
        /// UNTOUCHED "`  ab `". A Trim outside these four cases leaves the output empty, and an
        /// exception shows in its row as "Error: " plus its message.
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
                        // Only one backtick is removed at each end, so a sample that itself begins
                        // or ends with a backtick keeps that character.
                        if (data.StartsWith("`")) data = data.Substring(1);
                        if (data.EndsWith("`")) data = data.Substring(0, data.Length-1);
                        if (data == null) data = "";
                        switch (Trim)
                        {
                            case DataHelper.Translation.TrimType.UNTOUCHED:
                                row[1] = "`" + data + "`";
                                break;
                            case DataHelper.Translation.TrimType.TRIM:
                                row[1] = "`" + data.Trim()+ "`";
                                break;
                            case DataHelper.Translation.TrimType.TRIMEND:
                                row[1] = "`" + data.TrimEnd()+ "`";
                                break;
                            case DataHelper.Translation.TrimType.TRIMSTART:
                                row[1] = "`" + data.TrimStart()+ "`";
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        row[1] = "Error: " + ex.Message;
                    }

                }
            }

        }

        /// <summary>
        /// Reruns the preview on demand, for example after SampleData was replaced, since
        /// rebuilding the table does not apply the trim.
        /// </summary>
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
                            Apply();
                        },
                            (param) => true);
                }
                return _TestCommand;
            }
        }

        /// <summary>
        /// Resets the selection to TRIM; the Trim setter then reruns the preview.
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
                            this.Trim = DataHelper.Translation.TrimType.TRIM;
                        },
                            (param) => true);
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Identifies the item being edited and is sent unchanged with the save event.
        /// </summary>
        private string _ID;
        public string ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
                this.OnPropertyChanged("ID");
            }
        }

        /// <summary>
        /// Every change reruns Apply, so the preview follows the selection.
        /// </summary>
        private DataHelper.Translation.TrimType _Trim;
        public DataHelper.Translation.TrimType Trim
        {
            get
            {
                return _Trim;
            }
            set
            {
                _Trim = value;
                this.OnPropertyChanged("Trim");
                this.Apply();
            }
        }

        #endregion

        /// <summary>
        /// Publishes ID and the selected trim mode on SaveTrimEvent, then collapses the popup.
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
                            SaveTrimPayload message = new SaveTrimPayload();
                            message.ID = ID;
                            message.Trim = Trim;
                            this._EventAggregator.GetEvent<SaveTrimEvent>().Publish(message);
                            this.WindowState = PopupWindowState.Collapsed;
                        },
                            (param) => true);
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Collapses the popup without publishing, so the selection is not sent to subscribers.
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
    }
}
