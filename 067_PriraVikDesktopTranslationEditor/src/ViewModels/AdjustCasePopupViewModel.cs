/*
 * Lets the user pick a text case conversion, previews it on sample strings and publishes the
 * choice. Assigning SampleData rebuilds SampleContents as a two-column table whose output cells
 * are blank. Assigning Case then runs Apply, which fills the second column for each row through
 * TextManipulation. Save publishes a SaveCaseEvent carrying ID and Case and hides the popup, while
 * Cancel only hides it. The SampleData setter does not call Apply, so the preview outputs stay
 * blank until Case is assigned after the sample data.
 */
namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    #region Using Directives

    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    using System.Collections.Generic;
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

    public class AdjustCasePopupViewModel : PopupViewModelBase, IAdjustCasePopupViewModel
    {
        #region Private Class Fields

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private RelayCommand _HelpCommand;
        private List<string> _SampleData;
        private DataTable _SampleContents;
        private List<CaseTypes> _Cases;
        private string _ID;
        private CaseTypes _Case;
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        /// <summary>
        /// Header of the second SampleContents column; Apply writes to that column by index 1, not
        /// by this name.
        /// </summary>
        private string FormatColumn = "Output";

        #endregion

        #region Constructor and Overrides

        /// <summary>
        /// The base receives the popup title, a module label, a key string and the starting state,
        /// so the popup begins hidden.
        /// </summary>
        public AdjustCasePopupViewModel(IAdjustCasePopupView view, IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Modify Text Case", "Translation Mapper GUI", "ModifyTextCase", 
                PriraVik.Client.Infrastructure.PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Cases is fixed to these three values in this order, and Apply's switch has a branch
            // for each of them.
            var ignore = new List<CaseTypes>();
            ignore.Add(CaseTypes.Lowercase);
            ignore.Add(CaseTypes.Proper);
            ignore.Add(CaseTypes.Uppercase);
            Cases = ignore;
        }

        #endregion

        #region Public Properties

        public bool SampleDataVisible
        {
            get
            {
                // False for both a null and an empty list; Apply checks this before touching any
                // row.
                if (_SampleData == null || _SampleData.Count == 0)
                    return false;
                else
                    return true;
            }
        }

        public ICommand HelpCommand
        {
            get
            {
                if (_HelpCommand == null)
                {
                    // Built once on first read and reused, and it can always execute. Each run
                    // loads a new HelpFileCatalog and, when Open returns false for the key,
                    // publishes a DisplayMessageEvent so the user sees a message.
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

        public List<string> SampleData
        {
            get { return _SampleData; }
            set { _SampleData = value; OnPropertyChanged("SampleData"); 
                OnPropertyChanged("SampleDataVisible"); BuildSample(); }
        }

        public DataTable SampleContents
        {
            get { return _SampleContents; }
            set { _SampleContents = value; OnPropertyChanged("SampleContents"); }
        }

        /// <summary>
        /// Always replaces the table rather than editing it: one row per sample string with a blank
        /// output cell, or only the two columns when SampleData is null. Assigning SampleContents
        /// raises its change notification, so a bound grid picks up the new table.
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

        private void Apply()
        {
            // Runs only when there is at least one sample string and a table to write into.
            if (this.SampleDataVisible && this.SampleContents != null)
            {
                // Blanking every output first means a Case outside the three switch branches
                // leaves empty cells rather than the result of an earlier conversion.
                foreach (DataRow r in this.SampleContents.Rows)
                    r[1] = "";

                foreach (DataRow r in this.SampleContents.Rows)
                {
                    // Each row is converted on its own: an exception writes "Error: " plus its
                    // message into that row's output and the loop continues, so one failing input
                    // does not stop the rest.
                    try
                    {
                        string originalText = r[0].ToString();
                        switch (this.Case)
                        {
                            case CaseTypes.Lowercase:
                                r[1] = TextManipulation.ToLower(originalText);
                                break;
                            case CaseTypes.Uppercase:
                                r[1] = TextManipulation.ToUpper(originalText);
                                break;
                            case CaseTypes.Proper:
                                r[1] = TextManipulation.ToProper(originalText);
                                break;
                        }
                    }
                    catch (Exception exc)
                    {
                        r[1] = "Error: " + exc.Message;
                    }
                }
            }
        }

        public List<CaseTypes> Cases
        {
            get { return _Cases; }
            set { _Cases = value; OnPropertyChanged("Cases"); }
        }

        public string ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        public CaseTypes Case
        {
            get { return _Case; }
            // Notifies first, then reruns the preview, so every selection change is reflected in
            // SampleContents.
            set { _Case = value; OnPropertyChanged("Case"); Apply(); }
        }

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // Publishes the selected case together with the ID it belongs to, then hides
                    // the popup; storing the value is left to whatever subscribes to
                    // SaveCaseEvent. ID is sent as it stands, even when it was never set.
                    _SaveCommand = new RelayCommand(
                        (param) =>
                        {                           
                            SaveCasePayload payload = new SaveCasePayload();
                            payload.ID = this.ID;
                            payload.Case = this.Case;

                            _EventAggregator.GetEvent<SaveCaseEvent>().Publish(payload);
                            this.WindowState = PopupWindowState.Hidden;
                        },
                        (param) => true);
                }
                return _SaveCommand;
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
                            // Hides the popup without publishing anything.
                            this.WindowState = PopupWindowState.Hidden;
                        },
                        (param) => true);
                }
                return _CancelCommand;
            }
        }

        #endregion
    }
}
