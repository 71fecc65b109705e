/*
 * View model for a popup that edits one default value whose kind (text, yes/no or enum member)
 * follows from ObjectType. A caller sets ObjectType first, which picks the one visible editor and
 * fills the enum choices, then calls SetValue to load the current value. Save packs the ID, type
 * and typed value into an EditDefaultValuePayload, publishes it through the event aggregator and
 * closes the popup. When the window becomes active, and after Clear, a Focus flag is raised for
 * the matching editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using System.Windows;
using PriraVik.BusinessObjects.MasterData;
using Microsoft.Practices.Prism.Commands;
using PriraVik.Client.Infrastructure.Help;


namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    public class DefaultValuePopupViewModel : PopupViewModelBase,  IDefaultValuePopupViewModel, IViewModel
    {
             
        #region LocalVariables

        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;
        
        private RelayCommand _HelpCommand = null;

        private string _UniqueID = null;

        private Type _ObjectType;

        /// <summary>
        /// Members of the current enum type, rebuilt each time ObjectType is set to an enum; other
        /// types leave the previous list in place.
        /// </summary>
        private List<Object> _EnumValues;
        /// <summary>
        /// Fixed choices "Yes" and "No"; BoolValue turns the chosen string back into a bool.
        /// </summary>
        private List<string> _boolValues;
        private string _BoolStringValue;

        private string _TextValue = null;

        private object _EnumValue = null;

        private bool _TextVisible = false;
        private bool _BoolVisible = false;
        private bool _EnumVisble = false;

        private RelayCommand _ClearCommand = null;

        private bool _FocusText = false;
        private bool _FocusBool = false;
        private bool _FocusEnum = false;
        
        private RelayCommand _CancelCommand = null;
        private RelayCommand _SaveCommand = null;

        #endregion

        #region Constructors

        public DefaultValuePopupViewModel(
            IDefaultValuePopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Default Value", "Translation Mapper GUI", "DefaultValueManipulationItem", PopupWindowState.Cancel)
        {
            
            
            // Properties are set before the PropertyChanged handler is attached further down, so
            // none of these assignments runs the focus logic. Setting ObjectType to string also
            // makes TextVisible true, so the text editor shows by default.
            EnumValues = new List<object>();
            BoolValues = new List<string>();
            BoolValues.Add("Yes");
            BoolValues.Add("No");
            TextValue = "";
            EnumValue = null;
            ObjectType = typeof(System.String);
            UniqueID = "";

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Only WindowState changes matter to this handler; every other property change passes
            // through it without effect.
            PropertyChanged += new PropertyChangedEventHandler(ImpliedDecimalPopupViewModel_PropertyChanged);
        }

        #endregion

        #region Commands

        public ICommand HelpCommand
        {
            get
            {
                if (_HelpCommand == null)
                {
                    // Created once on first read and reused. Each run builds and loads a new help
                    // catalog and opens an entry by its fixed id; when Open returns false a "Help
                    // Error" message is published for the application to show.
                    _HelpCommand = new RelayCommand(
                        param =>
                        {
                            HelpFileCatalog cat = new HelpFileCatalog();
                            cat.Load();

                            if (!cat.Open("A82E0E84-F42F-4268-A66E-CF1864C172B9"))
                            {
                                Message statusMessage = new Message();
                                statusMessage.Title = "Help Error";
                                statusMessage.MessageContents = "The help file for Data Translations is currently not downloaded.  Please try again later.";
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(statusMessage);
                            }
                        },
                       param => true
                       );
                }
                return _HelpCommand;
            }
        }

        #endregion

        #region Help Code

        void ImpliedDecimalPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs the delayed focus step only when the popup turns Active, not when it is closed
            // or in any other state.
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Active)
            {
                FocusWorkaround();

                
            }
        }

        private void FocusWorkaround()
        {
            // Clears all three flags first so that, once the delay ends, at most one of them is
            // true.
            FocusBool = false;
            FocusText = false;
            FocusEnum = false;

            // The 100 ms sleep runs on a worker thread, so the UI thread stays free while the
            // popup finishes opening; the focus flag is set in the completion handler after that.
            BackgroundWorker bgWorker = new BackgroundWorker();
            bgWorker.WorkerReportsProgress = true;
            bgWorker.WorkerSupportsCancellation = false;
            bgWorker.DoWork += (s, args) =>
            {
                System.Threading.Thread.Sleep(100);
            };
            bgWorker.RunWorkerCompleted += (s, args) =>
            {

                // Runs on the UI thread after the 100 ms delay, so it sets only the focus flag
                // that matches the type in effect when the delay ends; a null ObjectType sets none.
                if (ObjectType == typeof(bool))
                {
                    FocusBool = true;
                }
                else if (ObjectType == typeof(string))
                {
                    FocusText = true;
                }
                else if (ObjectType != null && ObjectType.IsEnum)
                {
                    FocusEnum = true;
                }
            };
            bgWorker.RunWorkerAsync();
        }
        

        #endregion

        #region Properties

        public string UniqueID
        {
            get
            {
                return _UniqueID;
            }
            set
            {
                _UniqueID = value;
                OnPropertyChanged("UniqueID");
            }
        }

        public Type ObjectType
        {
            get
            {
                return _ObjectType;
            }
            set
            {
                // The setter hides all three editors and then shows exactly one. A null type and
                // any type that is not bool or an enum, such as int, get the text editor.
                _ObjectType = value;
                OnPropertyChanged("ObjectType");

                TextVisible = false;
                BoolVisible = false;
                EnumVisble = false;

                if (value == null)
                {
                    TextVisible = true;
                }
                else if (value == typeof(bool))
                {
                    BoolVisible = true;
                }
                else if (value.IsEnum)
                {
                    EnumVisble = true;
                    // Enum.GetValues yields boxed enum members; copying them into a new list and
                    // assigning it raises EnumValues changed, so the choices are refreshed.
                    List<object> tempList = new List<object>();
                    foreach (object var in Enum.GetValues(value))
                    {
                        tempList.Add(var);
                    }
                    EnumValues = tempList;
                }
                else
                {
                    TextVisible = true;
                }
            }
        }

        public List<object> EnumValues
        {
            get
            {
                return _EnumValues;
            }
            set
            {
                _EnumValues = value;
                OnPropertyChanged("EnumValues");
            }
        }

        /// <summary>
        /// Loads a value into the editor matching ObjectType, so ObjectType must be set before this
        /// is called.
        /// </summary>
        public void SetValue(object o)
        {
            if (ObjectType == typeof(string))
            {
                // A null value leaves the existing text untouched; a non-string value throws
                // InvalidCastException here.
                if (o != null) TextValue = (string)o;
            }
            else if (ObjectType == typeof(bool))
            {
                // Strings count as true only when they equal "true" ignoring case, so "True" gives
                // true and "yes" or "1" give false. A value that is neither string nor bool leaves
                // BoolValue unchanged.
                if (o is string)
                {
                    if (o.ToString().ToUpper() == "TRUE")
                        BoolValue = true;
                    else
                        BoolValue = false;
                }
                else if (o is bool)
                {
                    BoolValue = (bool)o;
                }
            }
            else if (ObjectType != null && ObjectType.IsEnum)
            {
                // Matches by member name after trimming, so " Red " selects the member named Red.
                // If no name matches, or the value is null (which compares against ""), EnumValue
                // keeps its previous value.
                string sValue = "";
                if (o != null) sValue = o.ToString().Trim();
                foreach (object var in Enum.GetValues(ObjectType))
                {
                    if (var.ToString() == sValue)
                    {
                        EnumValue = var;
                    } 
                }
            }
            else
            {
                // For a null value ToString throws; the empty catch swallows it and TextValue
                // stays as it was.
                try
                {
                    TextValue = o.ToString();
                }
                catch (Exception)
                { }
            }
        }

        public List<string> BoolValues
        {
            get
            {
                return _boolValues;
            }
            // This setter does not raise PropertyChanged, unlike the other properties.
            set
            {
                _boolValues = value;
            }
        }

        public string BoolStringValue
        {
            get
            {
                return _BoolStringValue;
            }
            set
            {
                _BoolStringValue = value;
                OnPropertyChanged("BoolStringValue");
            }
        }

        /// <summary>
        /// Computed from BoolStringValue with no field of its own; setting it raises
        /// BoolStringValue changed.
        /// </summary>
        public bool BoolValue
        {
            get
            {
                // Only null or "No" in any case reads as false, so any other string, including
                // "Yes" or an unexpected value, reads as true.
                if (BoolStringValue == null || BoolStringValue.ToUpper() == "NO")
                    return false;
                else
                    return true;
            }
            set
            {
                if (value)
                    BoolStringValue = "Yes";
                else
                    BoolStringValue = "No";
            }
        }

        public string TextValue
        {
            get
            {
                return _TextValue;
            }
            set
            {
                _TextValue = value;
                OnPropertyChanged("TextValue");
            }
        }

        public object EnumValue
        {
            get
            {
                return _EnumValue;
            }
            set
            {
                _EnumValue = value;
                OnPropertyChanged("EnumValue");
            }
        }

        /// <summary>
        /// One of three mutually exclusive visibility flags, all kept in step by the ObjectType
        /// setter.
        /// </summary>
        public bool EnumVisble
        {
            get
            {
                return _EnumVisble;
            }
            set
            {
                _EnumVisble = value;
                OnPropertyChanged("EnumVisble");
            }
        }

        public bool BoolVisible
        {
            get
            {
                return _BoolVisible;
            }
            set
            {
                _BoolVisible = value;
                OnPropertyChanged("BoolVisible");
            }
        }

        public bool TextVisible
        {
            get
            {
                return _TextVisible;
            }
            set
            {
                _TextVisible = value;
                OnPropertyChanged("TextVisible");
            }
        }

        #endregion

        #region Commands

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    // Created once and reused. It resets all three value holders whatever the
                    // type; BoolValue = false stores "No" and EnumValue becomes null, so a Save
                    // straight after Clear on an enum sends null.
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            BoolValue = false;
                            TextValue = "";
                            EnumValue = null;

                            // Unlike FocusWorkaround, the other flags are not cleared first, and
                            // types that show the text editor without being string (int, for
                            // example) raise no focus flag.
                            if (ObjectType == typeof(bool))
                            {
                                FocusBool = true;
                            }
                            else if (ObjectType == typeof(string))
                            {
                                FocusText = true;
                            }
                            else if (ObjectType != null && ObjectType.IsEnum)
                            {
                                FocusEnum = true;
                            }
                        },
                       param => true);
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Raises a change each time it is set, even to the same value, because the setter does not
        /// compare old and new values.
        /// </summary>
        public bool FocusEnum
        {
            get
            {
                return _FocusEnum;
            }
            set
            {
                _FocusEnum = value;
                OnPropertyChanged("FocusEnum");
            }
        }

        public bool FocusBool
        {
            get
            {
                return _FocusBool;
            }
            set
            {
                _FocusBool = value;
                OnPropertyChanged("FocusBool");
            }
        }

        public bool FocusText
        {
            get
            {
                return _FocusText;
            }
            set
            {
                _FocusText = value;
                OnPropertyChanged("FocusText");
            }
        }


        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Closes the popup without publishing anything, so edited values are
                    // discarded.
                    _CancelCommand = new RelayCommand(
                        param =>
                        {
                            WindowState = PopupWindowState.Closed;
                        },
                       param => true);
                }
                return _CancelCommand;
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        param =>
                        {
                            // ID comes straight from UniqueID, which the constructor sets to ""
                            // until a caller assigns one.
                            EditDefaultValuePayload pload = new EditDefaultValuePayload();
                            pload.ID = UniqueID;
                            pload.ObjectType = ObjectType;

                            // The payload Value carries a bool for bool types and the enum member
                            // for enums. Every other type, null included, gets the text, with null
                            // turned into "" first so the value sent is never null.
                            if (ObjectType == typeof(bool))
                            {
                                pload.Value = BoolValue;
                            }
                            else if (ObjectType != null && ObjectType.IsEnum)
                            {
                                pload.Value = EnumValue;
                            }
                            else
                            {
                                if (TextValue == null) TextValue = "";
                                pload.Value = TextValue;
                            }

                            _EventAggregator.GetEvent<SaveDefaultValueEvent>().Publish(pload);
                            // Save closes the popup as the Cancel command does; the published
                            // event is what tells the rest of the application that a value was saved.
                            WindowState = PopupWindowState.Closed;
                        },
                       param => true
                       
                       );
                }
                return _SaveCommand;
            }
        }
        #endregion

    }
}
