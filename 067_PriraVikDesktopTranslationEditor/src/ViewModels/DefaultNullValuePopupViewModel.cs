/*
 * Lets the user choose the value that replaces NULLs in an output field. The value is either free
 * text or, for a bool or enum field, one entry from a list of key and display-text pairs. Setting
 * OutputFieldType rebuilds DefaultValues, and the type together with whether that list has entries
 * decides which of ReplaceValueString and ReplaceValueList is true. SetValue loads an existing
 * value into whichever mode applies, so OutputFieldType has to be set first. SaveCommand publishes
 * the GUID with either the text or the selected pair's key, then closes the popup.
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
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Input;

namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    public class DefaultNullValuePopupViewModel : PopupViewModelBase, IDefaultNullValuePopupViewModel
    {
        //services
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        //Commands
        RelayCommand _HelpCommand;
        RelayCommand _SaveCommand;
        RelayCommand _CancelCommand;
        RelayCommand _ClearCommand;



        public DefaultNullValuePopupViewModel(IDefaultNullValuePopupView view
                                            , IEventAggregator eventaggregator
                                            , IUnityContainer container
                                            , ILogger logger
                                            , IUserSecurityPermissions securityRegistry
                                            )
            : base(view, container, "Replace NULL values", "Translation Mapper GUI", "ReplaceNullValues", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            //Events
            this.PropertyChanged += DefaultNullValuePopupViewModel_PropertyChanged;
        }

        /// <summary>
        /// Gets the HelpCommand.
        /// </summary>
        public ICommand HelpCommand
        {
            get
            {
                // Built once on first access. Each execution loads the help catalog and, if the
                // topic cannot be opened, publishes a DisplayMessageEvent with an error message
                // instead.
                if (_HelpCommand == null)
                {
                    _HelpCommand = new RelayCommand(
                        param => {
                            var helpfilecatalog = new HelpFileCatalog();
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
        /// Only a WindowState change to Open matters here. FocusStart is dropped to false at once
        /// and set back to true when the worker finishes its 100 ms sleep, giving bindings a fresh
        /// false-to-true change each time the popup is shown.
        /// </summary>
        void DefaultNullValuePopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == PopupWindowState.Open)
                {
                    //Focus Workaround
                    var bw = new BackgroundWorker();
                    bw.WorkerReportsProgress = true;
                    bw.WorkerSupportsCancellation = false;
                    this.FocusStart = false;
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
                        param =>
                        {
                            // ReplaceValueString decides what is sent: the free text in string
                            // mode, otherwise the key of the selected pair, such as "False" when
                            // the user picked "No" for a bool field.
                            SaveNullReplacPayload p = new SaveNullReplacPayload();
                            p.GUID = GUID;
                            if (ReplaceValueString)
                                p.ReplaceValue = ReplaceTextNewValue;
                            else
                                p.ReplaceValue = SelectedDefaultValue.Key;
                            this._EventAggregator.GetEvent<SaveNullReplaceEvent>().Publish(p);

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


        // This is done to setup focus correctly on the data
        public void SetValue(string s)
        {
            // Null clears only the free text and leaves any list selection as it was. In string
            // mode the value becomes the text; in list mode it selects the pair whose key equals
            // s, and a key not in the list leaves the selection unchanged. The mode comes from
            // OutputFieldType and DefaultValues, so those must be set before this is called.
            if (s == null)
            {
                ReplaceTextNewValue = "";
            }
            else
            {
                if (ReplaceValueString)
                    ReplaceTextNewValue = s;
                else
                {
                    // Keys are compared exactly and case-sensitively, so "true" does not match the
                    // bool key "True".
                    if (_DefaultValues != null && _DefaultValues.Count(k => k.Key == s) > 0)
                    {
                        SelectedDefaultValue = _DefaultValues.Where(k => k.Key == s).FirstOrDefault();
                    }
                }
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
                            // Clear empties the text and, when the list has entries, resets the
                            // selection to its first pair. Because the list is sorted by display
                            // text, for a bool field that pair is ("False", "No").
                            ReplaceTextNewValue = "";
                            if (_DefaultValues != null && _DefaultValues.Count > 0)
                                SelectedDefaultValue = _DefaultValues[0];

                            //Work around to make things blink when we clear
                            var bw = new BackgroundWorker();
                            // Same false-then-true FocusStart cycle as when the popup opens, but
                            // with a 50 ms delay.
                            bw.WorkerReportsProgress = true;
                            bw.WorkerSupportsCancellation = false;
                            this.FocusStart = false;
                            bw.DoWork += (s, args) =>
                            {
                                Thread.Sleep(50);
                            };
                            bw.RunWorkerCompleted += (s,args) => 
                            { 
                                this.FocusStart = true;
                            };
                            bw.RunWorkerAsync();
                        }, (param) => true);
                }
                return _ClearCommand;
            }
        }

        #endregion


        /// <summary>
        /// Does nothing while OutputFieldType is null, so DefaultValues keeps its previous contents
        /// then. For an enum, each member gives a pair keyed by its name, with its
        /// DescriptionAttribute text as the display text, falling back to the name when the
        /// description is missing or blank. For bool the pairs are True/Yes and False/No, and any
        /// other type gives an empty list.
        /// </summary>
        private void PopulateDefaultValuesList()
        {
            if (OutputFieldType != null)
            {
                List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>();

                if (OutputFieldType.IsEnum)
                {
                    foreach (object o in Enum.GetValues(OutputFieldType))
                    {
                        string val = o.ToString();
                        FieldInfo field = OutputFieldType.GetField(o.ToString());
                        foreach (object attr in field.GetCustomAttributes(false))
                        {
                            if (attr is DescriptionAttribute)
                            {
                                val = ((DescriptionAttribute)attr).Description;
                            }
                        }
                        if (val == null || val.Trim() == "")
                            val = o.ToString();

                        values.Add(new KeyValuePair<string, string>(o.ToString(), val));
                    }

                }
                else if (OutputFieldType == typeof(System.Boolean))
                {
                    values.Add(new KeyValuePair<string, string>("True", "Yes"));
                    values.Add(new KeyValuePair<string, string>("False", "No"));
                }

                // Sorting is by display text, not key, so for bool "No" comes before "Yes" and
                // False becomes the first entry.
                values = values.OrderBy(k => k.Value).ToList();

                // Assigning through the DefaultValues setter runs this method again from inside
                // itself. That nested call fills the new collection, and this outer call then
                // clears and refills it with the same pairs.
                if (DefaultValues == null)
                    DefaultValues = new ObservableCollection<KeyValuePair<string, string>>();
                // The collection is cleared and refilled in place, so a view bound to the same
                // ObservableCollection sees the changes through its collection notifications.
                DefaultValues.Clear();
                foreach (var val in values)
                    DefaultValues.Add(val);
            }
        }

        ObservableCollection<KeyValuePair<string, string>> _DefaultValues;

        /// <summary>
        /// Gets or sets a list of values to choose from
        /// </summary>
        public ObservableCollection<KeyValuePair<string, string>> DefaultValues
        {
            get { return _DefaultValues; }
            // Once a type is set, any assigned collection is immediately cleared and refilled from
            // OutputFieldType, so its previous items are not kept.
            set
            {
                _DefaultValues = value;
                base.OnPropertyChanged("DefaultValues");
                PopulateDefaultValuesList();
            }
        }


        /// <summary>
        /// Gets a value indicating if we are putting values replace with a value from the list (bool, Enum)
        /// </summary>
        public bool ReplaceValueList
        {
            // True only for a bool or enum field whose list has entries; an enum with no members
            // therefore falls back to free text. This and ReplaceValueString are both false when
            // no type is set.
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

        /// <summary>
        /// Gets a value indicating if we are putting values replace with a free-form text
        /// </summary>
        public bool ReplaceValueString
        {
            // The complement of ReplaceValueList whenever OutputFieldType is set. Every type other
            // than bool or enum uses free text, and so does a bool or enum whose list is empty.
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
        /// Gets or sets the type of the output field
        /// </summary>
        public Type OutputFieldType
        {
            get { return _OutputFieldType; }
            set
            {
                _OutputFieldType = value;
                base.OnPropertyChanged("OutputFieldType");
                // Changing the type rebuilds the list, which can switch the popup between list
                // mode and free-text mode.
                PopulateDefaultValuesList();
            }
        }

        /// <summary>
        /// Holds default(KeyValuePair), whose Key and Value are null, until a selection is made.
        /// </summary>
        KeyValuePair<string, string> _SelectedDefaultValue;

        /// <summary>
        /// Gets or sets the selected default value
        /// </summary>
        public KeyValuePair<string, string> SelectedDefaultValue
        {
            get { return _SelectedDefaultValue; }
            set
            {
                _SelectedDefaultValue = value;
                base.OnPropertyChanged("SelectedDefaultValue");
            }
        }

        string _ReplaceTextNewValue;

        /// <summary>
        /// Gets or sets the replacement text string
        /// </summary>
        public string ReplaceTextNewValue
        {
            get { return _ReplaceTextNewValue; }
            set
            {
                _ReplaceTextNewValue = value;
                base.OnPropertyChanged("ReplaceTextNewValue");
            }
        }


        string _GUID;

        /// <summary>
        /// Gets or sets the guid of the nul replacment biengin edited.
        /// </summary>
        public string GUID
        {
            // Unlike the other properties, GUID raises no change notification; it is read only
            // when SaveCommand builds its payload.
            get
            {
                return this._GUID;
            }

            set
            {
                this._GUID = value;
            }
        }

    }
}
