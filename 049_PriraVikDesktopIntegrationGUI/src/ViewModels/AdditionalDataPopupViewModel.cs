/*
 * Collects extra lookup values from the user in a pop-up and answers a waiting caller through the
 * event aggregator with either a Save or a Cancel payload tagged with UniqueID. The caller fills
 * Fields, and lists longer than 12 are split into two halves, presumably for two display columns,
 * while the Fields getter joins them back together. Opening the window moves focus to the first
 * field after a short delay. LookupCommand checks the required key fields, reformats each value,
 * publishes Save and hides the window. Hiding, closing or minimizing without a lookup publishes
 * Cancel. The _Answered flag, shared by both paths, stops both answers from going out for one
 * session.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows;
using System.ComponentModel;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.ViewModels;
using PriraVik.Client.Infrastructure.Views;
using PriraVik.Client.Infrastructure;
using Unity;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Resources;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Integration.GUI.Views;
using System.Windows.Input;
using System.Windows;
using PriraVik.Integration.Business;
using PriraVik.DataHelper;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects.ENUMS;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class AdditionalDataPopupViewModel : PopupViewModelBase, IAdditionalDataPopupViewModel, IDisposable
    {

        /// <summary>
        /// Text shown at the top of the pop-up. The constructor replaces this empty default with
        /// the lookup prompt.
        /// </summary>
        private string _Message = "";
        public string Message
        {
            get
            {
                return _Message;
            }
            set
            {
                _Message = value;
                OnPropertyChanged("Message");
            }

        }

        /// <summary>
        /// Used to publish the Save and Cancel answers and the entry-error message.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// The base receives the view, the container, three caption strings and Hidden, so the
        /// pop-up starts hidden. Both field lists start empty, so the Fields getter and
        /// ClearCommand can use them before a caller assigns anything.
        /// </summary>
        public AdditionalDataPopupViewModel(IAdditionalDataPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base((IView)view, container, "Link Query Information", "Link User Interface", "GUIWizardIntegrationInforamtion", PopupWindowState.Hidden)
        {
            Fields = new List<AdditionalField>();
            Fields1 = new List<AdditionalField>();
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            this._Message = "Please enter the information required to lookup your record.";

            // Watches WindowState so the first field can get focus each time the pop-up opens,
            // and so that closing it without a lookup answers the waiting caller with Cancel.
            PropertyChanged += new PropertyChangedEventHandler(AdditionalDataPopupViewModel_PropertyChanged);
           
        }

        /// <summary>
        /// The handler is removed with a new delegate instance, which works because delegates
        /// compare equal by target and method. Any exception during removal is ignored.
        /// </summary>
        public void Dispose()
        {
            try
            {
                PropertyChanged -= new PropertyChangedEventHandler(AdditionalDataPopupViewModel_PropertyChanged);
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Holds the second half of the fields when more than 12 are assigned through Fields.
        /// </summary>
        private List<AdditionalField> _Fields1;
        public List<AdditionalField> Fields1
        {
            get
            {
                return _Fields1;
            }
            set
            {
                _Fields1 = value;
                OnPropertyChanged("Fields1");
            }

        }

        private List<AdditionalField> _Fields;
        public List<AdditionalField> Fields
        {
            // Builds a new list on each call, with _Fields first and _Fields1 after it. Adding to
            // or removing from the returned list does not change the view model, but changes to
            // the items themselves do, because they are the same objects.
            get
            {
                List<AdditionalField> RetFields = new List<AdditionalField>();
                if (_Fields != null)
                {
                    RetFields.AddRange(_Fields);
                }
                if (_Fields1 != null)
                {
                    RetFields.AddRange(_Fields1);
                }
                return RetFields;
            }
            set
            {
                
                // Example: with 13 fields, SplitPoint is 6, so _Fields gets items 0 to 5 and
                // _Fields1 gets items 6 to 12, giving 6 and 7. With 12 or fewer fields, or with
                // null, the whole value goes to _Fields.
                if (value != null && value.Count > 12)
                {

                    int SplitPoint = value.Count / 2;
                    List<AdditionalField> Loaded = new List<AdditionalField>();
                    List<AdditionalField> Loaded1 = new List<AdditionalField>();
                    for (int i = 0; i < SplitPoint; i++)
                    {
                        Loaded.Add(value[i]);
                    }
                    for (int i = SplitPoint; i < value.Count; i++)
                    {
                        Loaded1.Add(value[i]);
                    }
                    _Fields = Loaded;
                    _Fields1 = Loaded1;
                }
                else
                {
                    _Fields = value;
                }
                OnPropertyChanged("Fields");
            }

        }

        void AdditionalDataPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // On opening, Focused on the first field is cleared and then set again later. The view
            // therefore sees a real change even if the flag was already true from an earlier
            // opening.
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Open)
            {
                if (Fields != null && Fields.Count > 0)
                    Fields[0].Focused = false;
                // The 200 ms sleep runs on a worker thread. The completion handler runs
                // afterwards, which is on the UI thread when the worker was started from it, so
                // the focus is set once the window has had time to show.
                BackgroundWorker work = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                work.DoWork += (s, args) =>
                {
                    System.Threading.Thread.Sleep(200);
                };
                work.RunWorkerCompleted += (s, args) =>
                {
                    if (Fields != null && Fields.Count > 0)
                        Fields[0].Focused = true;
                };
                work.RunWorkerAsync();

            }
            // Cancel's Hidden, the frame's X Closed and Minimized each answer Cancel once, unless
            // the lookup already answered.
            else if (e.PropertyName == "WindowState" && (this.WindowState == PopupWindowState.Hidden || this.WindowState == PopupWindowState.Closed || this.WindowState == PopupWindowState.Minimized) && !_Answered)
            {
                _Answered = true;
                _EventAggregator.GetEvent<AdditionalDataSelectionMadeEvent>().Publish(new AdditionalDataSelectionMadePayload { Fields = this.Fields, GUID = UniqueID, Status = Status.Cancel });
            }
        }

        /// <summary>
        /// Set before either answer is published, so a close that follows a lookup, or a second
        /// close, does not publish another Cancel.
        /// </summary>
        private bool _Answered;

        /// <summary>
        /// Only hides the window. The Cancel payload itself is published by the WindowState
        /// handler.
        /// </summary>
        private PriraVik.Client.Infrastructure.RelayCommand _CancelCommand;
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new PriraVik.Client.Infrastructure.RelayCommand(
                        param =>
                        {
                            this.WindowState = PopupWindowState.Hidden;
                        },
                        param =>
                        {
                            return true;
                        });
                }
                return _CancelCommand;
            }
        }

        private PriraVik.Client.Infrastructure.RelayCommand _ClearCommand;
        public System.Windows.Input.ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new PriraVik.Client.Infrastructure.RelayCommand(
                        param =>
                        {
                            // The first loop clears every item in the combined list, which already
                            // includes the Fields1 items. The second loop clears the Fields1 items
                            // again.
                            if (Fields != null)
                            {
                                foreach (AdditionalField Field in Fields)
                                {
                                    Field.Value = null;
                                }
                                foreach (AdditionalField Field in Fields1)
                                {
                                    Field.Value = null;
                                }
                            }

                        },
                        param =>
                        {
                            return true;
                        });
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Backs FocusLookupBeforeClose, which the view can bind to.
        /// </summary>
        private bool _FocusLookupBeforeClose;
        private PriraVik.Client.Infrastructure.RelayCommand _LookupCommand;
        public ICommand LookupCommand
        {
            get
            {
                if (_LookupCommand == null)
                {
                    _LookupCommand = new PriraVik.Client.Infrastructure.RelayCommand(
                        param =>
                        {
                            // Setting false and then true raises two notifications, so a binding
                            // sees the flag turn on even when it was already true.
                            FocusLookupBeforeClose = false;
                            FocusLookupBeforeClose = true;
                            // The 50 ms sleep runs on a worker thread, and the lookup itself runs
                            // in the completion handler, after the focus notification has been
                            // handled.
                            BackgroundWorker work = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                            work.DoWork += (s, args) =>
                            {
                                System.Threading.Thread.Sleep(50);
                            };
                            work.RunWorkerCompleted += (s, args) =>
                            {
                                AdditionalDataSelectionMadePayload change = new AdditionalDataSelectionMadePayload();
                                // The payload is a copy of the first half with the second
                                // half appended, so each field is in it once.
                                change.Fields = new List<AdditionalField>(this._Fields);
                                if (this.Fields1 != null)
                                    change.Fields.AddRange(this.Fields1);
                                change.GUID = UniqueID;
                                string Errors = "";
                                // Each field is first checked for a missing required value and
                                // then has its Value rewritten in place.
                                foreach (AdditionalField Field in change.Fields)
                                {
                                    // Fields marked IntegrationLookupKey must have a non-null,
                                    // non-empty value. Otherwise their Description is added as one
                                    // line of Errors.
                                    if (Field.IntegrationLookupKey)
                                    {
                                        if (Field.Value == null || Field.Value.ToString() == "")
                                        {
                                            Errors += Field.Description + System.Environment.NewLine;
                                        }
                                    }
                                    // Multi-line text becomes a quoted, comma-separated list. For
                                    // example, "a\r\nb'c" splits into "a" and "b'c", builds
                                    // "'a','b`c','", and then the trailing ",'" is trimmed to give
                                    // "'a','b`c'". Empty lines are dropped and single quotes
                                    // become backticks.
                                    if (Field.FieldType == AdditionalType.MultiLineText)
                                    {
                                        string fullString = "";
                                        string[] SplitString = Convert.ToString(Field.Value).Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                                        if (SplitString.Length > 0)
                                        {
                                            fullString += "'";
                                        }
                                        foreach (string val in SplitString)
                                        {
                                            fullString += val.Trim().Replace("'", "`") + "','";
                                        }
                                        if (fullString.EndsWith(",'"))
                                        {
                                            fullString = fullString.Substring(0, fullString.Length - 2);
                                        }
                                        Field.Value = fullString;
                                    }
                                    else
                                    {
                                        // Other types keep each trimmed line joined by "^". For
                                        // example, "x\ny" becomes "x^y", and an empty value stays
                                        // "".
                                        string fullString = "";
                                        string[] SplitString = Convert.ToString(Field.Value).Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                                        if (SplitString.Length > 0)
                                        {
                                            fullString = fullString ?? "";
                                        }
                                        foreach (string val in SplitString)
                                        {
                                            fullString += val.Trim() + "^";
                                        }
                                        if (fullString.EndsWith("^"))
                                        {
                                            fullString = fullString.Substring(0, fullString.Length - 1);
                                        }
                                        Field.Value = fullString;
                                    }
                                }
                                // On an entry error, a message is shown and the method returns.
                                // The window stays open and _Answered stays false, so the user can
                                // correct the fields or cancel.
                                if (Errors.Trim() != "")
                                {
                                    Errors = "The following required lookup fields need to be populated: " + System.Environment.NewLine + Errors;
                                    Message ErrorHapened = new Message { Title = "Entry Error", MessageContents = Errors };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(ErrorHapened);
                                    return;
                                }
                                try
                                {
                                    // The stored-entry service is resolved from the container and
                                    // given the _Fields list, not in batch mode. Any failure here
                                    // is ignored, and the lookup still answers.
                                    IStoredUserEntryItems SelectedDB = _Container.Resolve<IStoredUserEntryItems>();
                                    SelectedDB.Batch = false;
                                    SelectedDB.Fields = _Fields;
                                }
                                catch (System.Exception ex)
                                {
                                }
                                // _Answered is set before the Save payload is published and the
                                // window is hidden. The WindowState change that follows therefore
                                // does not also publish Cancel.
                                change.Status = Status.Save;
                                _Answered = true;
                                _EventAggregator.GetEvent<AdditionalDataSelectionMadeEvent>().Publish(change);
                                this.WindowState = PopupWindowState.Hidden;
                            };
                            work.RunWorkerAsync();
                        },
                        param =>
                        {
                            return true;
                        });
                }
                return _LookupCommand;
            }
        }

        /// <summary>
        /// Copied into every payload as GUID, so whoever is waiting can match the answer to its own
        /// request.
        /// </summary>
        private string _UniqueID;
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

        /// <summary>
        /// Raises a change notification on every set, even when the value is the same.
        /// </summary>
        public bool FocusLookupBeforeClose
        {
            get
            {
                return _FocusLookupBeforeClose;
            }
            set
            {
                _FocusLookupBeforeClose = value;
                OnPropertyChanged("FocusLookupBeforeClose");
            }

        }
    }
}
