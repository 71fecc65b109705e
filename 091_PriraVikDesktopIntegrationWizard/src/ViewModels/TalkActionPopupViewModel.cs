/*
 * Edits a single spoken message in a popup and stores it as an action sub-item. Text is the only
 * edited state. TalkCommand publishes it on TalkEvent straight away, while SaveCommand wraps it in
 * a SayText through Item and builds a WizardEventSubItem named from it. It then inserts or updates
 * through the resolved provider depending on DatabaseID, publishes LogicItemSavedEvent and
 * minimizes. Setting Item with a SayText loads its Message back into Text.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Utilities;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Unity;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
using System.Windows;
#endregion

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels
{
    public class TalkActionPopupViewModel : PopupViewModelBase, ITalkActionPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        #region Constructor
        public TalkActionPopupViewModel(ITalkActionPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container,"Say Message", "Link Screen Events", "CustomActionSayMessage", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Subscribes to its own property changes so that WindowState turning Topmost can be
            // handled in the method below.
            PropertyChanged += new PropertyChangedEventHandler(TalkActionPopupViewModel_PropertyChanged);
        }

        /// <summary>
        /// When the window becomes Topmost, FocusStart goes false, a BackgroundWorker waits 100 ms
        /// off the UI thread, and its completion sets FocusStart back to true, so each opening
        /// gives a fresh false-to-true change.
        /// </summary>
        private void TalkActionPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Topmost)
            {
                FocusStart = false;

                var bgWorker = new BackgroundWorker();
                bgWorker.WorkerReportsProgress = true;
                bgWorker.WorkerSupportsCancellation = false;
                bgWorker.DoWork += (s, args) =>
                {
                    System.Threading.Thread.Sleep(100);
                };

                // RunWorkerCompleted is raised through the synchronization context captured by
                // RunWorkerAsync, so when the worker is started from the UI thread, FocusStart is
                // set on that thread.
                bgWorker.RunWorkerCompleted += (s, args) =>
                {
                    FocusStart = true;
                };

                bgWorker.RunWorkerAsync();
            }
        }
        #endregion

        #region Public Properties
        private string _Text;
        public string Text
        {
            get { return _Text; }
            set
            {
                _Text = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Only publishes this instance on OpenPopupWindow; no state of this class changes here.
        /// </summary>
        public void Show()
        {
            if (this != null)
            {

                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);

            }
        }
        #endregion

        #region Commands

        private RelayCommand _TalkCommand;
        public ICommand TalkCommand
        {
            get
            {
                if (_TalkCommand == null)
                {
                    _TalkCommand = new RelayCommand(
                        param =>
                        {
                            // Null, empty or whitespace-only Text is ignored and nothing is
                            // published; otherwise the untrimmed Text is sent.
                            if (Text != null && Text.Trim() != "")
                            {
                                _EventAggregator.GetEvent<TalkEvent>().Publish(this.Text);
                            }
                        },
                        param => true
                    );
                }
                return _TalkCommand;
            }
        }

        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                // A blank message stops the save before the provider is resolved.
                                // FocusStart is toggled around publishing the error.
                                if (Text == null || Text.Trim() == "")
                                {
                                    FocusStart = false;
                                    Message m = new Message();
                                    m.Title = "Message Error";
                                    m.MessageContents = "Message must be populated.";
                                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(m);
                                    FocusStart = true;
                                    return;
                                }
                                var dataProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                                var itemToSave = DatabaseItem;

                                // Insert runs until an ID is known. The returned ID is stored, so
                                // later saves from this popup update the same record.
                                if (DatabaseID.HasValue)
                                {
                                    dataProvider.Update(itemToSave);
                                }
                                else
                                {
                                    DatabaseID = dataProvider.Insert(itemToSave);
                                }
                                // Reached only after the insert or update has returned. Any
                                // exception goes to the catch, which reports it and leaves the
                                // window open with DatabaseID unchanged.
                                _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);

                                WindowState = PopupWindowState.Minimized;
                            }
                            catch (Exception ex)
                            {
                                Message m = new Message();
                                m.Title = "Database Error";
                                m.MessageContents = "Error saving logic item: " + ex.Message;
                                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(m);
                            }
                        },
                        param => true
                    );
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Built fresh on each read. A null DatabaseID or EventParentID is written as -500, and the
        /// name comes from Name; for example, Text Hello gives Say Text: Hello.
        /// </summary>
        private WizardEventSubItem DatabaseItem
        {
            get
            {
                WizardEventSubItem thisItem = new WizardEventSubItem();
                if (DatabaseID.HasValue)
                    thisItem.DatabaseID = DatabaseID.Value;
                else
                    thisItem.DatabaseID = -500;

                if (EventParentID.HasValue)
                    thisItem.EventID = EventParentID.Value;
                else
                    thisItem.EventID = -500;
                thisItem.Item = Item;
                thisItem.Name = Name;

                thisItem.JoinType = SubItemJoinType.Action;
                thisItem.ItemType = SubItemType.Action;
                return thisItem;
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
                        param =>
                        {
                            // Only minimizes; Text is neither saved nor cleared.
                            WindowState = PopupWindowState.Minimized;
                        },
                        param => true
                    );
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
                        param =>
                        {
                            // Empties Text while FocusStart is dropped and then raised again.
                            // DatabaseID is kept, so a later save still updates the same record.
                            FocusStart = false;
                            this.Text = "";
                            FocusStart = true;
                        },
                        param => true
                    );
                }
                return _ClearCommand;
            }
        }
        /// <summary>
        /// Unlike Text, these setters raise no change notification, so bindings to them are not
        /// refreshed when they change.
        /// </summary>
        private int? _DatabaseID;
        public int? DatabaseID
        {
            get { return _DatabaseID; }
            set
            {
                _DatabaseID = value;
            }
        }

        private int? _EventParentID;
        public int? EventParentID
        {
            get { return _EventParentID; }
            set
            {
                _EventParentID = value;
            }
        }
        #endregion

        #region ISubItemControl
        public object Item
        {
            get
            {
                // Returns a new SayText on every read, holding Text as it is at that moment.
                SayText si = new SayText();
                si.Message = this.Text;
                return si;
            }
            set
            {
                // Null or any value that is not a SayText is ignored, and Text keeps its current
                // value.
                if (value != null && value is SayText)
                {
                    this.Text = ((SayText)value).Message;
                }
            }
        }

        public Type ItemType
        {
            get
            {
                return typeof(SayText);
            }
        }

        /// <summary>
        /// Derived from Text on each read. The setter discards its value, so Name can only change
        /// through Text.
        /// </summary>
        public string Name
        {
            get
            {
                return "Say Text: " + Text;
            }
            set
            { }
        }

        public SubItemType SubItemType
        {
            get
            {
                return SubItemType.Action;
            }
        }

        /// <summary>
        /// Always empty; the blank-Text check in SaveCommand is the validation done on save.
        /// </summary>
        public string ValidationErrors
        {
            get
            {
                return "";
            }
        }
        #endregion
    }
}
